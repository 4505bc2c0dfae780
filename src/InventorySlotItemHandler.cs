/*
 * Holds the picture and count text of one inventory slot box.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlotItemHandler : MonoBehaviour
{
    public RawImage ItemPicture;
    public Text ValueText;
}
