using UnityEngine;

/// <summary>
/// A target mined by axe clicks: each Damage costs a point of Health; at zero the Object hides and
/// the Item appears under ParentObject.
/// </summary>
public class ObjectHandler : MonoBehaviour
{
    public GameObject Object;
    public GameObject ParentObject;
    public GameObject Item;
    public int Health;
    public bool Damage()
    {
        Health--;
        if (Health <= 0)
        {
            Object.SetActive(false);
            Instantiate(Item, ParentObject.transform);
            return true;
        }
        return false;
    }
}
