using UnityEngine;

public class DistanceObjectHandler : MonoBehaviour
{
    public Camera mainCamera; // دوربین اصلی
    public Transform targetObject; // آبجکت مورد نظر
                                   
    void Update()
    {
        RaycastHit hit;


        // The ray starts at the camera but points along this object's forward, up to 400 units.
        if (Physics.Raycast(mainCamera.transform.position, transform.TransformDirection(Vector3.forward), out hit, 400))
        {
            // مقدار فاصله را به متر بدست می آورد که دوربین تا یک جسم فاصله دارد
            float distance = Vector3.Distance(mainCamera.transform.position, hit.point);

            if (hit.collider.tag == "Ground")
            {
                Debug.Log(hit.collider.name + " => " + distance);
            }
        }

        //خط کشیدن توسط ری کست

        Debug.DrawRay(mainCamera.transform.position, transform.TransformDirection(Vector3.forward * 400), Color.green);
    }
}
