/*
 * Enables or disables the CarController on the same GameObject, which each call needs to find
 * there.
 */
using UnityEngine;

public class VehiclesHandler : MonoBehaviour
{
    public void ActiveCar()
    {
        GetComponent<CarController>().enabled = true;
    }
    public void DeActiveCar()
    {
        GetComponent<CarController>().enabled = false;
    }
}
