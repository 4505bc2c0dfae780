/*
 * Holds the player's Inventory. The first Player to wake becomes the static instance, and a
 * duplicate removes its own component.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player instance { get; private set; }
    public Inventory inventoryHandler;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }
}
