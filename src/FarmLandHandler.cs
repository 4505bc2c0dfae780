using UnityEngine;

/// <summary>
/// Farmland: once placed the crop grows over DefaultTime and its Product shows; picking it up
/// spawns the Item under ParentObject and starts growing again.
/// </summary>
public class FarmLandHandler : MonoBehaviour
{
    public GameObject Product;
    public GameObject ParentObject;
    public GameObject Item;
    public float Timer;
    public float DefaultTime;
    public bool _flagActiveFarm;
    public void ActiveToFarm()
    {
        Product.SetActive(false);
        Timer = DefaultTime;
        _flagActiveFarm = true;
    }
    public void ProductPickUp()
    {
        // The Product shows only once grown.
        if (Product.activeSelf)
        {
            Instantiate(Item, ParentObject.transform);
            ActiveToFarm();
        }
    }
    void Update()
    {
        if (_flagActiveFarm)
        {
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                Product.SetActive(true);
                _flagActiveFarm = false;
            }
        }
    }
}
