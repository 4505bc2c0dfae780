/*
 * Drives third-person aiming, shooting checks, and getting into or out of vehicles, all from a ray
 * through the screen centre. Each frame GetInCar runs first, so a frame that enters a car already
 * skips the aiming block. On foot, aim input switches to the aim virtual camera and aim
 * sensitivity and turns the character toward the aim point. Shoot input checks whether the aimed
 * object has a BulletTarget and then clears the input.
 */
using UnityEngine;
using StarterAssets;

public class ThirdPersonShooterController : MonoBehaviour
{
    [SerializeField] private Cinemachine.CinemachineVirtualCamera aimVirtualCamera;
    private StarterAssetsInputs starterAssetsInputs;
    [SerializeField] private float normalSetSensivity;
    [SerializeField] private float aimSetSensivity;
    [SerializeField] private LayerMask aimColliderLayerMask;
    [SerializeField] private Transform debugTransform;
    [SerializeField]
    public GameObject playerVehicle;
    public GameObject player;
    ThirdPersonController thirdPersonController;

    /// <summary>
    /// True while the player is in a car; only GetInCar sets and clears it.
    /// </summary>
    public bool Vehicles;

    void Start()
    {
        thirdPersonController = player.GetComponent<ThirdPersonController>();
        starterAssetsInputs = player.GetComponent<StarterAssetsInputs>();
    }

    // Update is called once per frame
    void Update()
    {
        GetInCar();
        if (Vehicles == false)
        {
            Vector2 screenCenterPoint = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Ray ray = Camera.main.ScreenPointToRay(screenCenterPoint);
            // When the ray hits nothing, aiming turns toward the ray's far end.
            Vector3 mouseWorldPosition = ray.GetPoint(999f);
            Transform hitObj = null;
            // This ray is limited to aimColliderLayerMask and 999 units; on a miss, hitObj stays
            // null, so shooting logs nothing.
            if (Physics.Raycast(ray, out RaycastHit raycastHit, 999f, aimColliderLayerMask))
            {
                debugTransform.position = raycastHit.point;
                mouseWorldPosition = raycastHit.point;
                hitObj = raycastHit.transform;
            }

            if (starterAssetsInputs.aim)
            {
                aimVirtualCamera.gameObject.SetActive(true);

                thirdPersonController.SetSensivity(aimSetSensivity);
                thirdPersonController.SetRotation(false);

                Vector3 worldAimPosition = mouseWorldPosition;
                // The aim point is flattened to the character's height, so the character turns
                // only around the vertical axis.
                worldAimPosition.y = transform.position.y;
                Vector3 aimDirection = (worldAimPosition - transform.position).normalized;

                // A factor of deltaTime times 20 closes about a third of the gap each frame at 60
                // fps.
                transform.forward = Vector3.Lerp(transform.forward, aimDirection, Time.deltaTime * 20f);
            }
            else
            {
                aimVirtualCamera.gameObject.SetActive(false);

                thirdPersonController.SetSensivity(normalSetSensivity);
                thirdPersonController.SetRotation(true);
            }


            if (starterAssetsInputs.shoot)
            {
                if (hitObj != null)
                {
                    if (hitObj.GetComponent<BulletTarget>() != null)
                    {

                        Debug.Log("Hit");
                    }
                    else
                    {
                        Debug.Log("not Hit");
                    }
                }
                // Clearing the flag means each shoot input is handled once.
                starterAssetsInputs.shoot = false;
            }
        }

    }
    private void GetInCar()
    {
        if (Vehicles == false)
        {
            Vector2 screenCenterPoint = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Ray ray = Camera.main.ScreenPointToRay(screenCenterPoint);

            // Unlike the aim ray, this one checks every layer within 10 units for a collider
            // tagged Car.
            if (Physics.Raycast(ray, out RaycastHit raycastHit,10))
            {
                Debug.Log(raycastHit.collider.tag);
                if (raycastHit.collider.CompareTag("Car"))
                {
                    if (Input.GetKeyDown(KeyCode.F))
                    {
                        
                       

                        Vehicles = true;
                        
                        // The hit car needs a VehiclesHandler, and its object is kept so the exit
                        // path can deactivate it.
                        raycastHit.collider.gameObject.GetComponent<VehiclesHandler>().ActiveCar();
                        playerVehicle = raycastHit.collider.gameObject;
                        Debug.Log("F");

                    }
               
                }



            }
            else
            {

                Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.TransformDirection(Vector3.forward * 10), Color.green);

            }

        }
        else
        {
            Debug.Log("drop car1");

            if (Input.GetKeyDown(KeyCode.F)&&Vehicles==true)
            {
                Debug.Log("drop car2");
                playerVehicle.GetComponent<VehiclesHandler>().DeActiveCar();

                // The player is placed 5 units along world X from the car, at the car's height.
                player.transform.position = new Vector3(playerVehicle.transform.position.x + 5, playerVehicle.transform.position.y, playerVehicle.transform.position.z);

                playerVehicle = null;
         Vehicles = false;
            }
        }
    }
}
