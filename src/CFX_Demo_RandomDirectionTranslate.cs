/*
 * Moves the object each frame along a direction picked once at Start, and can add gravity as extra
 * movement.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;

    private Vector3 dir;

    void Start()
    {
        // The random vector is normalised before axis masks it and baseDir is added, so dir is
        // usually not unit length.
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);

        if (gravity)
        {
            // Gravity moves the object at a fixed rate here, so the fall does not speed up over
            // time.
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
