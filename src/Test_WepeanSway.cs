/*
 * Each frame the transform eases toward a point offset from its starting local position against
 * the mouse axes. Active_ADS and DeActive_ADS switch the offset scale, and the first instance to
 * wake becomes the static instance.
 */
using UnityEngine;

/// <summary>
/// Shifts its transform against the mouse axes; less while aiming.
/// </summary>
public class Test_WepeanSway : MonoBehaviour
{
    public static Test_WepeanSway instance { get; private set; }
    public float swayAmount = 0.02f;
    public float adsSwayAmount = 0.005f;
    public float smooth = 6f;
    float amount;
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
        // Set here so the normal scale holds before any aim call.
        amount = swayAmount;
    }
    void Start()
    {
        rest = transform.localPosition;
    }
    void Update()
    {
        // Example: Mouse X of 1 at amount 0.02 puts the target 0.02 to the left of rest. At about
        // 60 frames a second with smooth 6, each frame covers about a tenth of the gap.
        Vector3 target = rest - new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0) * amount;
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime * smooth);
    }
    public void Active_ADS()
    {
        amount = adsSwayAmount;
    }
    public void DeActive_ADS()
    {
        amount = swayAmount;
    }
}
