using UnityEngine;

/// <summary>
/// The inventory panel: a slot box under Parent for each slot of the rest of the player's
/// inventory.
/// </summary>
public class InventoryUIHandler : MonoBehaviour
{
    public static InventoryUIHandler instance { get; private set; }
    public Transform Parent;
    public GameObject SlotInventoryBox;

    private void Awake()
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
    public void LoadInventory()
    {
        ClearBoxes(Parent);
        foreach (Slot slot in Player.instance.inventoryHandler.inventory)
        {
            AddBox(Parent, slot);
        }
    }
    public static void ClearBoxes(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }
    // A box as AccessibleInventory makes it: icon by imageName, count the sum of item values.
    public void AddBox(Transform parent, Slot slot)
    {
        GameObject box = Instantiate(SlotInventoryBox, parent);
        box.GetComponent<DropItemInfoHandler>().listSlots.Add(slot);
        box.GetComponent<InventorySlotItemHandler>().ItemPicture.texture = Resources.Load<Texture2D>("IconItems/" + slot.imageName);
        int value = 0;
        foreach (SlotItem item in slot.itemsList)
        {
            value += item.value;
        }
        box.GetComponent<InventorySlotItemHandler>().ValueText.text = value.ToString();
    }
}
