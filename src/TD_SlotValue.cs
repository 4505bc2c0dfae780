using System;

/// <summary>
/// One resource of a tower's cost.
/// </summary>
[Serializable]
public class TD_SlotValue
{
    public TD_ItemsType item;
    public float value;
}
