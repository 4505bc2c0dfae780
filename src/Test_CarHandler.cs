/*
 * Moves this object as a simple arcade car from the Vertical and Horizontal axes while Active.
 * PickUpAndDown parents the Player-tagged object to the car or releases it.
 */
using UnityEngine;
using static Cinemachine.CinemachineFreeLook;

public class Test_CarHandler : MonoBehaviour
{
    public float MoveSpeed = 50;
    public float MaxSpeed = 15;
    public float Drag = 0.98f;
    public float SteerAngle = 20;
    public float Traction = 1;
    /// <summary>
    /// A velocity kept across frames; each frame, drag, the MaxSpeed clamp and traction reshape it.
    /// </summary>
    Vector3 MoveForce;
    public bool Active = false;
    private void Update()
    {
        if (Active)
        {
            
            MoveForce += transform.forward * MoveSpeed * Input.GetAxis("Vertical") * Time.deltaTime;
            transform.position += MoveForce * Time.deltaTime;

            float steerInput = Input.GetAxis("Horizontal");
            // Turning scales with the current speed, so a car standing still does not rotate.
            transform.Rotate(Vector3.up * steerInput * MoveForce.magnitude * SteerAngle * Time.deltaTime);

            MoveForce *= Drag;
            MoveForce = Vector3.ClampMagnitude(MoveForce, MaxSpeed);

            Debug.DrawRay(transform.position, MoveForce.normalized * 3);
            Debug.DrawRay(transform.position, transform.forward * 3, Color.blue);

            // Bends the velocity direction toward the car's forward by Traction times delta time
            // while keeping its length, so a higher Traction means less sliding.
            MoveForce = Vector3.Lerp(MoveForce.normalized, transform.forward, Traction * Time.deltaTime) * MoveForce.magnitude;
        }


    }
    /// <summary>
    /// toggles the car between picked up and dropped
    /// </summary>
    public void PickUpAndDown()
    {
        if (Active == false)
        {
            GameObject.FindGameObjectWithTag("Player").transform.SetParent(this.gameObject.transform);
            // The player is moved onto the car only when getting in; getting out leaves the player
            // where the car is.
            GameObject.FindGameObjectWithTag("Player").transform.position = this.gameObject.transform.position;
            Active = true;
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player").transform.SetParent(null);
            Active = false;
        }
    }
}
