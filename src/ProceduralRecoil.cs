using UnityEngine;

/// <summary>
/// Kicks its transform back on each shot and eases it back to rest.
/// </summary>
public class ProceduralRecoil : MonoBehaviour
{
    public float kickBack = 0.1f;
    public float returnSpeed = 10f;
    Vector3 rest;

    void Start()
    {
        rest = transform.localPosition;
    }
    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, rest, Time.deltaTime * returnSpeed);
    }
    public void recoil()
    {
        transform.localPosition -= Vector3.forward * kickBack;
    }
}
