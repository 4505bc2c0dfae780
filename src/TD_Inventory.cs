using UnityEngine;

/// <summary>
/// The player's tower defence resources.
/// </summary>
public class TD_Inventory : MonoBehaviour
{
    public float Gold;
    public float Oil;
    #region Singleton
    public static TD_Inventory instance { get; private set; }
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }

        instance = this;
    }
    #endregion
    public void AddValue(TD_ItemsType item, float value)
    {
        if (item == TD_ItemsType.Gold)
        {
            Gold += value;
        }
        else
        {
            Oil += value;
        }
    }
    public float CheckValueItem(TD_ItemsType item)
    {
        return item == TD_ItemsType.Gold ? Gold : Oil;
    }
    /// <summary>
    /// Spends value of the item; nothing stops it going below zero.
    /// </summary>
    public void UpdateResourcesValues(TD_ItemsType item, float value)
    {
        AddValue(item, -value);
    }
}
