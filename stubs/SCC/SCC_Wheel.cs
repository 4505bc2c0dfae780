// Plain stand-in of the car asset's wheel (SCC_Wheel) written for this project; not the real package.
using UnityEngine;

public class SCC_Wheel : MonoBehaviour
{
    public WheelCollider WheelCollider => GetComponent<WheelCollider>();
}
