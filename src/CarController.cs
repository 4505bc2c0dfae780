using UnityEngine;

public class CarController : MonoBehaviour
{
    [Header("Car Settings")]
    public float maxSpeed = 20f;       // سرعت عادی
    public float boostSpeed = 30f;     // سرعت شتاب
    public float turnAngle = 45f;      // زاویه چرخش
    public float brakePower = 50f;     // قدرت ترمز
    public float driftFactor = 0.95f;  // ضریب لغزش

    private float currentSpeed;
    private Rigidbody rb;

    void Start()
    {
        // Needs a Rigidbody on this object; every handler below uses rb.
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = new Vector3(0, -0.5f, 0); // پایین‌تر کردن مرکز ثقل برای پایداری
    }

    void FixedUpdate()
    {
        HandleMovement();
        HandleSteering();
        HandleBraking();
    }

    // کنترل حرکت روبه‌جلو و شتاب
    void HandleMovement()
    {
        float moveInput = Input.GetAxis("Vertical"); // کلید W و S
        currentSpeed = Input.GetKey(KeyCode.LeftShift) ? boostSpeed : maxSpeed; // سرعت شتاب

        Vector3 force = transform.forward * moveInput * currentSpeed;
        // Acceleration mode ignores mass, so the same input gives the same speed gain for any
        // Rigidbody.
        rb.AddForce(force, ForceMode.Acceleration);
    }

    // کنترل چرخش حرکت به چپ و راست
    void HandleSteering()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so turnAngle works out as
        // degrees per second.
        float turnInput = Input.GetAxis("Horizontal") * turnAngle * Time.deltaTime; // کلیدهای چپ و راست
        transform.Rotate(0, turnInput, 0);
    }

    // مکانیک مانور و دریفت
    void HandleBraking()
    {
        if (Input.GetKey(KeyCode.Space)) // ترمز دستی
        {
            // Only horizontal velocity shrinks, so falling is unaffected; at 0.95 each physics
            // step keeps 95% of it.
            rb.velocity = new Vector3(rb.velocity.x * driftFactor, rb.velocity.y, rb.velocity.z * driftFactor);
            rb.AddForce(-rb.velocity.normalized * brakePower, ForceMode.Acceleration);
        }
    }
}
