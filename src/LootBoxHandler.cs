using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A loot box holding its own slots, shown in the loot box panel beside the player's inventory.
/// </summary>
public class LootBoxHandler : MonoBehaviour
{
    public bool _flagActiveUiLootBox;
    public List<Slot> listSlots = new List<Slot>();
    // The loot box panel's slot box container.
    public Transform Parent;

    public void ActiveFlag()
    {
        _flagActiveUiLootBox = true;
        PanelHandler.instance.lootBox.SetActive(true);
        PanelHandler.instance.Inventory.SetActive(true);
        UI_Handler.instance.DeActivePlayerScript();
    }
    public void LoadItemsInLootBoxInventory()
    {
        InventoryUIHandler.ClearBoxes(Parent);
        foreach (Slot slot in listSlots)
        {
            InventoryUIHandler.instance.AddBox(Parent, slot);
        }
        InventoryUIHandler.instance.LoadInventory();
    }
}
