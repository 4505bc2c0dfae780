/*
 * Holds per-gun settings and selection flags. Selecting also activates the gun object, while
 * deselecting only clears the flag.
 */
using UnityEngine;

public class TheHunter_WeaponHandler : MonoBehaviour
{
    public int bulletsPerMag = 30;
    public TheHuter_GunType nameGun;
    public float range = 100f;
    public bool reloding;
    public bool _isInUsed;
    public bool selected;
    public Transform target;

    public void SelectedGun()
    {
        selected = true;
        gameObject.SetActive(true);
    }
    public void DeSelectedGun()
    {
        selected = false;
    }
    // The aim target sits range units along the gun's forward.
    public void CreateTarget()
    {
        // The Target object is created once; later calls only move it.
        if (target == null)
        {
            target = new GameObject("Target").transform;
        }
        target.position = transform.position + transform.forward * range;
    }
}
