using System.Collections.Generic;
using UnityEngine;

public class DropItemInfoHandler : MonoBehaviour
{
    public List<Slot> listSlots = new List<Slot>();
    public GameObject UiCanvasItem;
    // What goes when the item is taken; for a slot box, its hotbar position.
    public GameObject parentItem;
    public bool accessibleInventory;

    public void ActiveCanvas()
    {
        UiCanvasItem.SetActive(true);
    }
}
