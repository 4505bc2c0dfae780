/*
 * ActiveComponnet turns following on and DeActiveComponnet turns it off, and while it is on the
 * transform is moved onto target's position every frame. The first instance to wake becomes the
 * static instance.
 */
using UnityEngine;

/// <summary>
/// While active (aiming), keeps its transform on the target's position.
/// </summary>
public class Test_PositionFollower : MonoBehaviour
{
    public static Test_PositionFollower instance { get; private set; }
    public Transform target;
    bool follow;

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
    }
    void LateUpdate()
    {
        if (follow)
        {
            // LateUpdate runs after every Update, so any movement of target this frame is already
            // applied. target must be set whenever following is on.
            transform.position = target.position;
        }
    }
    public void ActiveComponnet()
    {
        follow = true;
    }
    public void DeActiveComponnet()
    {
        follow = false;
    }
}
