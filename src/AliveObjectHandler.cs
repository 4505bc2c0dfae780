/*
 * Runs a timed harvest on a world object. Mining starts it; Update then counts Timer down from
 * DefaultTime and fills the MiningLoading image. At zero the object hides, one Item spawns under
 * ParentObject and DoneMining is set, which blocks further harvesting while it stays true.
 * DeActiveMining resets bar and timer, so stopping loses progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class AliveObjectHandler : MonoBehaviour
{
    public bool Alive;
    public bool DoneMining;
    public GameObject Object;
    public GameObject ParentObject;
    public GameObject Item;
    public int Health;
    public float Timer;
    public float DefaultTime;
    private float _zaribTime;
    public bool _flagActiveMining;
    public GameObject MiningLoading;
    public bool Damage(int value)
    {
        Health -= value;
        if (Health <= 0)
        {
            return true;
        }
        return false;
    }
    public void Mining()
    {
        _flagActiveMining = true;
        MiningLoading.SetActive(true);
    }
    public void DeActiveMining()
    {
        MiningLoading.GetComponent<Image>().fillAmount = 0;
        Timer = DefaultTime;
        _flagActiveMining = false;
        MiningLoading.SetActive(false);
    }
    void Start()
    {
        Timer = DefaultTime;
        // Fill added per second, so the bar reaches 1 as Timer reaches 0: DefaultTime 4 gives 0.25
        // per second.
        _zaribTime = 1/DefaultTime;
    }
    void Update()
    {
        if (!DoneMining && _flagActiveMining)
        {
            Timer -= Time.deltaTime;
            MiningLoading.GetComponent<Image>().fillAmount += _zaribTime * Time.deltaTime;
            if (Timer <= 0)
            {
                Object.SetActive(false);
                Instantiate(Item, ParentObject.transform);
                Timer = DefaultTime;
                DoneMining = true;
                MiningLoading.SetActive(false);
                _flagActiveMining = false;
            }
        }
    }
}
