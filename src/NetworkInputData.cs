using UnityEngine;
using Fusion;

public struct Test_NetworkInputData : INetworkInput
{
    public Vector3 direction;           // رفتار چرخشی/حرکتی
    public NetworkButtons buttons;      // دکمه‌های جدید فوکوس

    /// <summary>
    /// Indices into the buttons bitfield; index zero stays unused, so these are bits one and two.
    /// </summary>
    public const byte MOUSEBUTTON1 = 1; // کلیک چپ (فوکوس)
    public const byte MOUSEBUTTON2 = 2; // کلیک راست (رهاسازی)
}

public struct TheHunter_NetworkInputData : INetworkInput
{
    public Vector3 direction;    
}
