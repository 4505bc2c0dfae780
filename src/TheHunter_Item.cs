/*
 * Holds only an item picture texture.
 */
using UnityEngine;

public class TheHunter_Item : MonoBehaviour
{
    public Texture2D itemImage;
}
