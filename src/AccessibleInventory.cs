/*
 * Shows the player's quick-access inventory as item boxes in a row of slot containers, and lets
 * number keys 1 to 6 consume eatable items from them. LoadInventory clears each container's first
 * child and builds one box per entry of Player.instance.inventoryHandler.accessiableInventory,
 * placing it by the entry's 1-based accessibleInventoryIndex and showing its icon and summed item
 * value. A key press reads the box in the matching container and removes its first item. It passes
 * the slot's item type to CheckItem, which raises hunger or thirst on bodySystemHandler, then has
 * the inventory handler remove the entry, rebuilds the boxes and saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccessibleInventory : MonoBehaviour
{
    public Texture2D Picture;
    public BodySystemHandler bodySystemHandler;
    /// <summary>
    /// Slot containers in hotbar order: an entry with accessibleInventoryIndex n goes under
    /// Parent[n - 1], and key k reads Parent[k - 1]. Each container is expected to hold its box as
    /// child 0 and to carry an InventorySlotItemUIHandler.
    /// </summary>
    public List<Transform> Parent;
    public GameObject SlotInventoryBox;
    /// <summary>
    /// Scratch sum for one box's displayed value; it is reset to 0 after each box so totals never
    /// carry over between boxes.
    /// </summary>
    private int valueOfAllItems;
    /// <summary>
    /// Rebuilds every box from the inventory handler's accessible list, so call it after any change
    /// to that list to keep the UI in step with it.
    /// </summary>
    public void LoadInventory()
    {
        // Only child 0 of each container is removed, so a container is assumed to hold at most one
        // box. Destroy takes effect at the end of the frame, so until then the old box stays child
        // 0 and a new box is added after it.
        for (int i = 0; i < Parent.Count; i++)
        {
            if (Parent[i].transform.childCount > 0)
            {
                Destroy(Parent[i].transform.GetChild(0).gameObject);
            }
        }
        for (int i = 0; i < Player.instance.inventoryHandler.accessiableInventory.Count; i++)
        {
            // The index is 1-based: an entry with accessibleInventoryIndex 3 lands in Parent[2].
            // An index of 0 or above Parent.Count throws ArgumentOutOfRangeException and stops the
            // rebuild part way.
            var Item = Instantiate(SlotInventoryBox, Parent[Player.instance.inventoryHandler.accessiableInventory[i].accessibleInventoryIndex - 1]);
            
            Parent[Player.instance.inventoryHandler.accessiableInventory[i].accessibleInventoryIndex - 1].gameObject.GetComponent<InventorySlotItemUIHandler>().fill = Player.instance.inventoryHandler.accessiableInventory[i].fill;
            // The box records the entry in its listSlots; the reads of listSlots[0] below get this
            // entry as long as the prefab's list starts empty.
            Item.GetComponent<DropItemInfoHandler>().listSlots.Add(Player.instance.inventoryHandler.accessiableInventory[i]);
            
            // The icon comes from the Resources path IconItems/ followed by the entry's imageName;
            // when nothing is found there Resources.Load returns null.
            Item.GetComponent<InventorySlotItemHandler>().ItemPicture.texture = Resources.Load<Texture2D>("IconItems/" + Item.GetComponent<DropItemInfoHandler>().listSlots[0].imageName);
            Item.GetComponent<DropItemInfoHandler>().accessibleInventory = Player.instance.inventoryHandler.accessiableInventory[i].itemIsInaccessibleInventory;
            Item.GetComponent<DropItemInfoHandler>().parentItem = Parent[Player.instance.inventoryHandler.accessiableInventory[i].accessibleInventoryIndex - 1].gameObject;
            // The displayed number is the sum of each item's value, not the item count: items with
            // values 2, 2 and 5 show 9.
            for (int j = 0; j < Item.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.Count; j++)
            {
                valueOfAllItems += Item.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList[j].value;
            }
            Item.GetComponent<InventorySlotItemHandler>().ValueText.text = valueOfAllItems.ToString();
            valueOfAllItems = 0;
        }
    }
    void Start()
    {
        LoadInventory();
    }
    /// <summary>
    /// Keys 1 to 6 act on Parent[0] to Parent[5], and the else-if chain handles only the lowest
    /// pressed number in a frame. Each block runs inside a try whose catch returns, so an empty
    /// container (GetChild(0) throws) or any other exception ends this frame's Update silently.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            try
            {
                Slot slot1 = Parent[0].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0];
                Debug.Log(Player.instance.inventoryHandler.GetInventoryAccessiable().Count);

                // Only eatable slots are consumed; for keys 1, 2 and 6 any other item leads to no
                // change and no save.
                if (slot1.eatable == TypeEatable.Eatable)
                {
                    // The box's entry is found in the handler's list by comparing slotID, and its
                    // position i is what RemoveAccessiableSlotItem receives.
                    for (int i = 0; i < Player.instance.inventoryHandler.GetInventoryAccessiable().Count; i++)
                    {
                        Debug.Log(Player.instance.inventoryHandler.accessiableInventory[i].slotID + " / " + Parent[0].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID);

                        if (Player.instance.inventoryHandler.accessiableInventory[i].slotID == Parent[0].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID)
                        {
                            // One item, the first in the slot's itemsList, is consumed; an empty
                            // itemsList throws ArgumentOutOfRangeException here, before any stat
                            // changes, and the catch swallows it.
                            Parent[0].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.RemoveAt(0);

                            // The stat bonus follows the slot's item type read before the removal,
                            // e.g. Water adds 20 to the thirst slider.
                            CheckItem(slot1.typeItems);
                            Debug.Log("1");
                            Player.instance.inventoryHandler.RemoveAccessiableSlotItem(i, 0, Parent[0].GetComponent<InventorySlotItemUIHandler>());
                            Debug.Log("2");
                            LoadInventory();
                        }
                    }
                    // Saving runs once per key press after the whole search loop, whether or not a
                    // match was found.
                    Player.instance.inventoryHandler.SaveData();
                }
            }
            catch
            {
                // Returning here skips the rest of Update for this frame, so nothing is saved or
                // rebuilt.
                return;
            }
        }
        else if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            try
            {
                // Key 2 repeats key 1's steps for Parent[1].
                Slot slot2 = Parent[1].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0];
                Debug.Log(Player.instance.inventoryHandler.GetInventoryAccessiable().Count);

                if (slot2.eatable == TypeEatable.Eatable)
                {
                    for (int i = 0; i < Player.instance.inventoryHandler.GetInventoryAccessiable().Count; i++)
                    {
                        Debug.Log(Player.instance.inventoryHandler.accessiableInventory[i].slotID == Parent[1].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID);

                        if (Player.instance.inventoryHandler.accessiableInventory[i].slotID == Parent[1].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID)
                        {
                            Parent[1].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.RemoveAt(0);

                            CheckItem(slot2.typeItems);
                            
                            Player.instance.inventoryHandler.RemoveAccessiableSlotItem(i, 0, Parent[1].GetComponent<InventorySlotItemUIHandler>());
                            Debug.Log("RemoveAccessiableSlotItem");
                            LoadInventory();
                        }
                    }
                    Player.instance.inventoryHandler.SaveData();
                }
            }
            catch
            {
                return;
            }
        }
        else if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            try
            {
                // The slot's item type is stored before RemoveAt so CheckItem still gets it
                // afterwards.
                TypeItems StateItem = Parent[2].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].typeItems;
                
                if (Parent[2].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].eatable == TypeEatable.Eatable)
                {
                    for (int i = 0; i < Player.instance.inventoryHandler.GetInventoryAccessiable().Count; i++)
                    {
                        if (Player.instance.inventoryHandler.accessiableInventory[i].slotID == Parent[2].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID)
                        {
                            Parent[2].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.RemoveAt(0);

                            CheckItem(StateItem);
                        
                            Player.instance.inventoryHandler.RemoveAccessiableSlotItem(i, 0, Parent[2].GetComponent<InventorySlotItemUIHandler>());

                            LoadInventory();
                        }
                    }
                }
                Player.instance.inventoryHandler.SaveData();
            }
            catch
            {
                return;
            }
        }
        else if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            try
            {
                Slot slot4 = Parent[3].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0];
                if (slot4.eatable == TypeEatable.Eatable)
                {
                    for (int i = 0; i < Player.instance.inventoryHandler.GetInventoryAccessiable().Count; i++)
                    {
                        if (Player.instance.inventoryHandler.accessiableInventory[i].slotID == Parent[3].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID)
                        {
                            Parent[3].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.RemoveAt(0);

                            CheckItem(slot4.typeItems);
                            
                            Player.instance.inventoryHandler.RemoveAccessiableSlotItem(i, 0, Parent[3].GetComponent<InventorySlotItemUIHandler>());

                            LoadInventory();
                        }
                    }
                }
                // For slots 3, 4 and 5 the save runs even when the item is not eatable.
                Player.instance.inventoryHandler.SaveData();
            }
            catch
            {
                return;
            }
        }
        else if(Input.GetKeyDown(KeyCode.Alpha5))
        {
            try
            {
                Slot slot5 = Parent[4].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0];
                if (slot5.eatable == TypeEatable.Eatable)
                {
                    for (int i = 0; i < Player.instance.inventoryHandler.GetInventoryAccessiable().Count; i++)
                    {
                        if (Player.instance.inventoryHandler.accessiableInventory[i].slotID == Parent[4].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID)
                        {
                            Parent[4].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.RemoveAt(0);

                            CheckItem(slot5.typeItems);

                            Player.instance.inventoryHandler.RemoveAccessiableSlotItem(i, 0, Parent[4].GetComponent<InventorySlotItemUIHandler>());

                            LoadInventory();
                        }
                    }
                }
                Player.instance.inventoryHandler.SaveData();
            }
            catch
            {
                return;
            }
        }
        else if(Input.GetKeyDown(KeyCode.Alpha6))
        {
            try
            {
                // Key 6 saves only inside the eatable branch, as keys 1 and 2 do.
                Slot slot6 = Parent[5].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0];
                if (slot6.eatable == TypeEatable.Eatable)
                {
                    for (int i = 0; i < Player.instance.inventoryHandler.GetInventoryAccessiable().Count; i++)
                    {
                        if (Player.instance.inventoryHandler.accessiableInventory[i].slotID == Parent[5].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].slotID)
                        {
                            Parent[5].transform.GetChild(0).gameObject.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.RemoveAt(0);

                            CheckItem(slot6.typeItems);
                            
                            Player.instance.inventoryHandler.RemoveAccessiableSlotItem(i, 0, Parent[5].GetComponent<InventorySlotItemUIHandler>());

                            LoadInventory();
                        }
                    }
                    Player.instance.inventoryHandler.SaveData();
                }
            }
            catch
            {
                return;
            }
        }
    }
    /// <summary>
    /// Applies the effect of one consumed item type: Water adds 20 through AddThirsty, Meat adds 15
    /// through AddHunger, Gandom 8 and Zorat 10. The first match returns, and any other type
    /// changes nothing.
    /// </summary>
    public void CheckItem(TypeItems typeItems)
    {
        if (typeItems == TypeItems.Water)
        {
            bodySystemHandler.AddThirsty(20);
            return;
        }
        if (typeItems == TypeItems.Meat)
        {
            bodySystemHandler.AddHunger(15);
            return;
        }
        if (typeItems == TypeItems.Gandom)
        {
            bodySystemHandler.AddHunger(8);
            return;
        }
        if (typeItems == TypeItems.Zorat)
        {
            bodySystemHandler.AddHunger(10);
            return;
        }
    }
}
