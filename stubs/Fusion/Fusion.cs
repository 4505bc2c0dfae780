// Plain stand-in of Photon Fusion (one local peer, no network) written for this project; not the real package.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fusion
{
    public class NetworkObject : MonoBehaviour { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkRunner Runner { get; internal set; }
        public NetworkObject Object { get; internal set; }

        public virtual void FixedUpdateNetwork() { }
    }

    public class NetworkRunner : MonoBehaviour
    {
        readonly List<NetworkBehaviour> spawned = new List<NetworkBehaviour>();

        public int Tick { get; private set; }
        public float DeltaTime => Time.fixedDeltaTime;

        // Copies the prefab, gives its NetworkBehaviours this runner and its NetworkObject, then activates the copy (so a prefab may be kept inactive).
        public NetworkObject Spawn(NetworkObject prefab, Vector3 position, Quaternion rotation)
        {
            GameObject go = Instantiate(prefab.gameObject, position, rotation);
            NetworkObject obj = go.GetComponent<NetworkObject>();
            foreach (NetworkBehaviour b in go.GetComponentsInChildren<NetworkBehaviour>(true))
            {
                b.Runner = this;
                b.Object = obj;
                spawned.Add(b);
            }
            go.SetActive(true);
            return obj;
        }

        public NetworkObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation) => Spawn(prefab.GetComponent<NetworkObject>(), position, rotation);

        public void Despawn(NetworkObject obj)
        {
            spawned.RemoveAll(b => b.Object == obj);
            Destroy(obj.gameObject);
        }

        // The engine calls this each fixed step: the tick advances, then what was spawned (and not despawned meanwhile) runs FixedUpdateNetwork.
        void FixedUpdate()
        {
            Tick++;
            foreach (NetworkBehaviour b in spawned.ToArray())
                if (spawned.Contains(b)) b.FixedUpdateNetwork();
        }
    }

    public struct TickTimer
    {
        int? target;

        public static TickTimer CreateFromSeconds(NetworkRunner runner, float seconds) => new TickTimer { target = runner.Tick + (int)Math.Ceiling(seconds / runner.DeltaTime) };

        // A default timer was never started and never expires.
        public bool Expired(NetworkRunner runner) => target.HasValue && runner.Tick >= target.Value;
    }

    public class NetworkedAttribute : Attribute { }

    public interface INetworkInput { }

    public struct NetworkButtons { }
}
