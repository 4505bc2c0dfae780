/*
 * Keeps up to two guns in a primary and a secondary slot and marks one of them active. SetGun
 * chooses the slot, drops the gun it replaces, hides the other one and fixes the new gun to its
 * holder. The first GunHandler to wake becomes the static instance, and a later one destroys its
 * own component.
 */
using UnityEngine;

/// <summary>
/// Two gun slots of the survival player. The holders are GunPosition's children 0 (primary) and 1
/// (secondary), as WeaponHandler reads them.
/// </summary>
public class GunHandler : MonoBehaviour
{
    public static GunHandler instance { get; private set; }
    public Transform primaryGunTransform;
    public Transform secondlyGunTransform;
    public GameObject primaryGun;
    public GameObject secondlyGun;
    public bool _activePrimaryGun;
    public bool _activeSecondlyGun;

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
    public bool CheckWhichGunIsInUsed()
    {
        // True only when the active slot really holds a gun, so an active flag on an empty slot
        // gives false.
        return (_activePrimaryGun && primaryGun != null) || (_activeSecondlyGun && secondlyGun != null);
    }
    // First free slot, primary then secondary; with both held the active slot's gun is dropped and
    // replaced.
    public void SetGun(GameObject gun)
    {
        // Traced: with no guns the primary slot is chosen. With only the primary held, the
        // secondary is chosen. With both held, the active slot is chosen.
        bool primary = primaryGun == null || (secondlyGun != null && _activePrimaryGun);
        GameObject old = primary ? primaryGun : secondlyGun;
        GameObject other = primary ? secondlyGun : primaryGun;
        if (old != null)
        {
            // The replaced gun leaves its holder and gets physics and a solid collider back, so it
            // falls into the world.
            old.transform.SetParent(null);
            old.GetComponent<Rigidbody>().isKinematic = false;
            old.GetComponent<Collider>().isTrigger = false;
            old.GetComponent<WeaponHandler>().DeActivePickUpGun();
        }
        if (other != null)
        {
            // The gun in the other slot is only hidden and stays held, ready to be switched back.
            other.SetActive(false);
            other.GetComponent<WeaponHandler>().DeActivePickUpGun();
        }
        if (primary)
        {
            primaryGun = gun;
        }
        else
        {
            secondlyGun = gun;
        }
        _activePrimaryGun = primary;
        _activeSecondlyGun = !primary;
        gun.transform.SetParent(primary ? primaryGunTransform : secondlyGunTransform);
        gun.transform.localPosition = Vector3.zero;
        gun.transform.localRotation = Quaternion.identity;
        // Kinematic and a trigger, the held gun follows its holder without being pushed by physics
        // or blocking the player.
        gun.GetComponent<Rigidbody>().isKinematic = true;
        gun.GetComponent<Collider>().isTrigger = true;
        gun.GetComponent<WeaponHandler>().PickUpGun();
    }
}
