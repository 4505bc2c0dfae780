using UnityEngine;

/// <summary>
/// Each Generate makes one Item under ParentObject.
/// </summary>
public class GenerateItemsHandler : MonoBehaviour
{
    public GameObject ParentObject;
    public GameObject Item;
    public void Generate()
    {
        Instantiate(Item, ParentObject.transform);
    }
}
