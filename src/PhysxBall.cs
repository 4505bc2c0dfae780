/*
 * A networked ball takes its velocity from Init and despawns itself once its five-second timer
 * runs out, checked each network tick.
 */
using UnityEngine;
using Fusion;
public class PhysxBall : NetworkBehaviour
{
    [Networked]
    private TickTimer life {get; set;}

    public void Init (Vector3 forward)
    {
        life = TickTimer.CreateFromSeconds(Runner, 5f);
        // The length of forward becomes the speed.
        GetComponent<Rigidbody>().velocity = forward;
    }

    public override void FixedUpdateNetwork()
    {

        if (life.Expired(Runner))
        {
            Runner.Despawn(Object);
        }
    }
}
