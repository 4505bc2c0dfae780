/*
 * Holds the name, count and picture of an item's preview canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemCanvasHandler : MonoBehaviour
{
    public TextMeshProUGUI ItemName;
    public TextMeshProUGUI ItemCount;
    public RawImage ItemPicture;
}
