/*
 * Serializable data of one inventory slot: its item kind, icon name and item units, whose values
 * sum to the shown count, plus its hotbar placement flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Slot
{
    public int slotID;
    public string itemName;
    public string imageName;
    public Texture2D texture;
    public TypeItems typeItems;
    public TypeEatable eatable;
    public List<SlotItem> itemsList = new List<SlotItem>();
    // 1-based hotbar position.
    public int accessibleInventoryIndex;
    public bool itemIsInaccessibleInventory;
    public bool fill;
}

[Serializable]
public class SlotItem
{
    public int value;
}
