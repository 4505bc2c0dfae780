/*
 * Hides the preview canvas named by its object's DropItemInfoHandler.
 */
using UnityEngine;

public class ItemsHandler : MonoBehaviour
{
    public GameObject BaseObject;

    public void DeActiveCanvas()
    {
        GetComponent<DropItemInfoHandler>().UiCanvasItem.SetActive(false);
    }
}
