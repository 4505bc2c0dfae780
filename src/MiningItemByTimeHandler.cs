/*
 * Each Damage call takes a point of Health. Once Health reaches zero, Update counts Timer down
 * from DefaultTime and then hides Object and spawns Item under ParentObject, a single time.
 */
using UnityEngine;

/// <summary>
/// A target mined by axe clicks whose Item appears DefaultTime seconds after its Health is gone.
/// </summary>
public class MiningItemByTimeHandler : MonoBehaviour
{
    public bool DoneMining;
    public GameObject Object;
    public GameObject ParentObject;
    public GameObject Item;
    public int Health;
    public float Timer;
    public float DefaultTime;
    public bool _flagActiveMining;
    public bool Damage()
    {
        Health--;
        if (Health <= 0)
        {
            // Calls after zero also return true and set the flag again, which does nothing new.
            _flagActiveMining = true;
            return true;
        }
        return false;
    }
    void Start()
    {
        Timer = DefaultTime;
    }
    void Update()
    {
        if (!DoneMining && _flagActiveMining)
        {
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                Object.SetActive(false);
                Instantiate(Item, ParentObject.transform);
                // DoneMining stops Update from running again, though _flagActiveMining stays true.
                DoneMining = true;
            }
        }
    }
}
