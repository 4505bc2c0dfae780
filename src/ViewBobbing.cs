/*
 * Each frame the transform eases toward its starting local position plus a sine offset on the up
 * axis. The offset runs only while the movement axes are not zero. ADS_Active and ADS_DeActive
 * switch the height, and the first instance to wake becomes the static instance.
 */
using UnityEngine;

/// <summary>
/// Bobs its transform up and down while the movement axes are not zero; smaller while aiming.
/// </summary>
public class ViewBobbing : MonoBehaviour
{
    public static ViewBobbing instance { get; private set; }
    public float bobAmount = 0.05f;
    public float adsBobAmount = 0.005f;
    public float bobSpeed = 10f;
    public float smooth = 10f;
    float amount;
    float timer;
    Vector3 rest;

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
        amount = bobAmount;
    }
    void Start()
    {
        rest = transform.localPosition;
    }
    void Update()
    {
        bool moving = Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0;
        // The phase grows by deltaTime times bobSpeed while moving and resets to 0 when still, so
        // sin(0) brings the target back to rest.
        timer = moving ? timer + Time.deltaTime * bobSpeed : 0;
        // Example: after about 0.157 s of moving at bobSpeed 10, the phase is about 1.57, the sine
        // is about 1 and the target sits 0.05 up.
        transform.localPosition = Vector3.Lerp(transform.localPosition, rest + Vector3.up * Mathf.Sin(timer) * amount, Time.deltaTime * smooth);
    }
    public void ADS_Active()
    {
        amount = adsBobAmount;
    }
    public void ADS_DeActive()
    {
        amount = bobAmount;
    }
}
