/*
 * A hotbar position's fill flag, cleared when its slot empties.
 */
using UnityEngine;

public class InventorySlotItemUIHandler : MonoBehaviour
{
    public bool fill;
}
