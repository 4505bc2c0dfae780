/*
 * Handles firing, fire-mode switching and aiming down sights for a held gun, all in LateUpdate and
 * only while pickUpGun is set. B switches between barrage, which fires while the button is held,
 * and single mode, which fires once per click. The right mouse button toggles aiming through the
 * bobbing, sway and follower singletons, and moves the active gun child toward the ADS or default
 * position. fireTimer limits the rate of Fire, and each shot applies recoil through
 * proceduralRecoil.
 */
using UnityEngine;

public class WeaponHandler : MonoBehaviour
{


    public int bulletsLeft;
    public float range=100f;
    public int bulletsPerMag=30;
    /// <summary>
    /// Seconds since the last Fire call. It starts at 0, so the first shot after pick-up waits
    /// fireRate seconds.
    /// </summary>
    float fireTimer;
    public float fireRate=0.1f;
    public Transform shootPointer;
    public bool activeBarrage = true;
    public bool activeSingleShot;
    public Vector3 ADS;
    public Vector3 ADS_Rotation;

    public Vector3 DefaultGunPosiotion;
    public GameObject GunPosition;
    public Quaternion defaultGunRotationAiming;
    public float aimSpeed;
    
    public bool ActiveADS;
    public bool isAiming;
    public bool pickUpGun;

    public ProceduralRecoil proceduralRecoil;



    public void PickUpGun()
	{
        pickUpGun = true;
	}
    public void DeActivePickUpGun()
	{
        pickUpGun = false;
	}
    public bool StatusADS()
	{

        return ActiveADS;
    }
	private void Start()
	{
        // Barrage is the starting mode even if activeBarrage was unset in the Inspector.
        activeBarrage = true;
    }
    private void LateUpdate()
    {
        if (pickUpGun == true)
        {
            
            if (Input.GetKeyDown(KeyCode.B))
            {
                // If both mode flags are false, B changes nothing and no fire input is read.
                if (activeBarrage)
                {
                    activeSingleShot = true;
                    activeBarrage = false;

                }
                else if (activeSingleShot)
                {
                    activeSingleShot = false;
                    activeBarrage = true;
                }
            }
            if (activeBarrage)
            {

                if (Input.GetMouseButton(0))
                {
                    Fire();
                }
            }
            else if (activeSingleShot)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Fire();
                }
            }

            if (Input.GetMouseButtonDown(1))
            {
                ViewBobbing.instance.enabled = false;
                Test_WepeanSway.instance.Active_ADS();
                Test_PositionFollower.instance.ActiveComponnet();

                ViewBobbing.instance.ADS_Active();
                WeaponSway.instance.ADS_Active();

                isAiming = true;

                Debug.Log("Try aiming");
            }
            if (Input.GetMouseButtonUp(1))
            {
                ViewBobbing.instance.enabled = true;
               
                Test_WepeanSway.instance.DeActive_ADS();
                Test_PositionFollower.instance.DeActiveComponnet();
                

                ViewBobbing.instance.ADS_DeActive();
                WeaponSway.instance.ADS_DeActive();

                isAiming = false;
                Debug.Log("Try not aiming");
            }
            if (isAiming)
            {

                if (GunHandler.instance._activePrimaryGun)
                {

                    transform.localRotation = defaultGunRotationAiming;
                    // Child 0 is moved when the primary gun is active and child 1 for the
                    // secondary. The factor deltaTime times aimSpeed eases it toward ADS.
                    GunPosition.transform.GetChild(0).localPosition = Vector3.Lerp(GunPosition.transform.GetChild(0).localPosition, ADS, Time.deltaTime * aimSpeed);

                }
                else if (GunHandler.instance._activeSecondlyGun)
                {

                    transform.localRotation = defaultGunRotationAiming;
                    GunPosition.transform.GetChild(1).localPosition = Vector3.Lerp(GunPosition.transform.GetChild(1).localPosition, ADS, Time.deltaTime * aimSpeed);
                }
            }
            if (isAiming == false)
            {

                if (GunHandler.instance._activePrimaryGun)
                {

                    // Returning uses a fixed rate of 5 rather than aimSpeed; at 60 fps each frame
                    // closes about 8% of the gap.
                    GunPosition.transform.GetChild(0).localPosition = Vector3.Lerp(GunPosition.transform.GetChild(0).localPosition, DefaultGunPosiotion, Time.deltaTime * 5);
                }
                else if (GunHandler.instance._activeSecondlyGun)
                {

                    GunPosition.transform.GetChild(1).localPosition = Vector3.Lerp(GunPosition.transform.GetChild(1).localPosition, DefaultGunPosiotion, Time.deltaTime * 5);
                }


            }



            // The timer stops counting at fireRate and advances only while the gun is held. It
            // runs after any Fire call this frame, so a fresh shot's timer already gains this
            // frame's delta time.
            if (fireTimer < fireRate)
            {
                fireTimer += Time.deltaTime;
            }
        }
    }
    void Fire()
	{
        // Calls within the cooldown are ignored; with fireRate 0.1, a held trigger fires about ten
        // times a second.
        if (fireTimer<fireRate)
		{
            return;
		}
        Debug.Log("fIRE-D"); 
        // Every shot uses a bullet and kicks, whether or not the ray hits within range.
        if(bulletsPerMag>0)
		{
            if(Physics.Raycast(shootPointer.position, shootPointer.transform.forward, out RaycastHit hit, range))
            {
                Debug.Log(hit.transform.name + " fOUND! ");
            }
            bulletsPerMag--;
            proceduralRecoil.recoil();
        
		}
		else
		{
            Debug.Log("YOU DONT HAVE ENOUGH BULLETS");
            // An empty magazine refills to 30 on a trigger pull instead of firing, and the
            // cooldown still restarts.
            bulletsPerMag = 30;

        }

        fireTimer = 0f;

    }
}
