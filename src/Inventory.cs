using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's slots: the hotbar (positions 1 to 6) and the rest, which the inventory panel shows.
/// </summary>
public class Inventory : MonoBehaviour
{
    public List<Slot> accessiableInventory = new List<Slot>();
    public List<Slot> inventory = new List<Slot>();
    private int lastSlotID;

    public List<Slot> GetInventoryAccessiable()
    {
        return accessiableInventory;
    }
    public void AddItem(List<Slot> slots)
    {
        foreach (Slot slot in slots)
        {
            Slot own = FindSlot(accessiableInventory, slot.typeItems);
            if (own == null)
            {
                own = FindSlot(inventory, slot.typeItems);
            }
            if (own != null)
            {
                own.itemsList.AddRange(slot.itemsList);
                continue;
            }
            slot.slotID = ++lastSlotID;
            // The first free hotbar position: a taken one moves on and checks the slots again.
            int index = 1;
            for (int i = 0; i < accessiableInventory.Count; i++)
            {
                if (accessiableInventory[i].accessibleInventoryIndex == index)
                {
                    index++;
                    i = -1;
                }
            }
            if (index > 6)
            {
                inventory.Add(slot);
                continue;
            }
            slot.accessibleInventoryIndex = index;
            slot.itemIsInaccessibleInventory = true;
            slot.fill = true;
            accessiableInventory.Add(slot);
        }
        UI_Handler.instance.accessibleInventory.LoadInventory();
        SaveData();
    }
    private Slot FindSlot(List<Slot> slots, TypeItems typeItems)
    {
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].typeItems == typeItems)
            {
                return slots[i];
            }
        }
        return null;
    }
    // The eaten item is already gone from the shared Slot; an emptied slot leaves the hotbar.
    public void RemoveAccessiableSlotItem(int index, int count, InventorySlotItemUIHandler slotUI)
    {
        if (accessiableInventory[index].itemsList.Count <= count)
        {
            accessiableInventory.RemoveAt(index);
            slotUI.fill = false;
        }
    }
    public void SaveData()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Inventory.json"), JsonUtility.ToJson(this));
    }
}
