using UnityEngine;

/// <summary>
/// A build slot; isFull says it holds a tower.
/// </summary>
public class TD_BaseTower : MonoBehaviour
{
    public bool isFull;
    public void DeActiveSlot()
    {
        isFull = false;
    }
}
