/*
 * A networked bullet moves forward 20 units per second each tick and despawns five seconds after
 * Init.
 */
using UnityEngine;
using Fusion;
public class Test_Bullet : NetworkBehaviour
{
    [Networked]
    private TickTimer life {get; set;}

    
    public void Init ()
    {
        life = TickTimer.CreateFromSeconds(Runner, 5f);
    }

    public override void FixedUpdateNetwork()
    {

        if (life.Expired(Runner))
        {
            Runner.Despawn(Object);
        }
        else
        {
            // Runner.DeltaTime keeps the speed the same at any tick rate.
            transform.position += 20 * transform.forward * Runner.DeltaTime;
        }

    }
}
