/*
 * Each frame the transform turns toward a rotation built from the mouse axes and scaled by amount.
 * ADS_Active and ADS_DeActive switch the scale, and the first instance to wake becomes the static
 * instance.
 */
using UnityEngine;

/// <summary>
/// Turns its transform with the mouse axes; less while aiming.
/// </summary>
public class WeaponSway : MonoBehaviour
{
    public static WeaponSway instance { get; private set; }
    public float swayAmount = 4f;
    public float adsSwayAmount = 1f;
    public float smooth = 8f;
    float amount;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        amount = swayAmount;
    }
    void Update()
    {
        // Example: Mouse Y of 1 at amount 4 aims for a pitch of -4 degrees. With both axes at zero
        // the target is no rotation, so the transform settles back.
        Quaternion target = Quaternion.Euler(-Input.GetAxis("Mouse Y") * amount, Input.GetAxis("Mouse X") * amount, 0);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * smooth);
    }
    public void ADS_Active()
    {
        amount = adsSwayAmount;
    }
    public void ADS_DeActive()
    {
        amount = swayAmount;
    }
}
