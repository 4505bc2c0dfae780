/*
 * Exercises gun handling on a simulated engine host: each test builds a player GunHandler with
 * primary and secondary holders under one gun position, plus a single ProceduralRecoil that every
 * gun made by Gun shares. Tests drive input with Press and the Input setters, advance time with
 * EngineHost.Frame or Seconds, and then check magazine counts, parenting, the recoil offset and
 * the holder's aim position. Firing tests call Held first, because it equips the gun, places the
 * wall that shots hit and sets the 0.05 s frame.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class GunTests
{
    GunHandler hands;
    Transform gunPosition;
    ProceduralRecoil recoil;

    public GunTests()
    {
        // Reset comes first so each test, which xUnit runs on a new instance, starts from an empty
        // scene.
        EngineHost.Reset();
        hands = new GameObject("Player").AddComponent<GunHandler>();
        gunPosition = new GameObject("GunPosition").transform;
        hands.primaryGunTransform = Child("Primary");
        hands.secondlyGunTransform = Child("Secondly");
        recoil = new GameObject("Recoil").AddComponent<ProceduralRecoil>();
    }

    /// <summary>
    /// Holders hang under gunPosition, the same object Gun assigns as each weapon's GunPosition, so
    /// the holder local positions checked in the aim test are relative to it.
    /// </summary>
    Transform Child(string name)
    {
        var t = new GameObject(name).transform;
        t.SetParent(gunPosition);
        return t;
    }

    /// <summary>
    /// Gravity is off so the cube stays where it is placed for the pick-up ray. Shots start at the
    /// gun's own transform.
    /// </summary>
    WeaponHandler Gun(Vector3 at)
    {
        var g = GameObject.CreatePrimitive(PrimitiveType.Cube);
        g.tag = "Gun";
        g.transform.position = at;
        g.AddComponent<Rigidbody>().useGravity = false;
        var w = g.AddComponent<WeaponHandler>();
        w.shootPointer = g.transform;
        w.GunPosition = gunPosition.gameObject;
        w.proceduralRecoil = recoil;
        w.aimSpeed = 10;
        w.defaultGunRotationAiming = Quaternion.identity;
        w.ADS = new Vector3(0, -0.1f, 0.3f);
        w.DefaultGunPosiotion = new Vector3(0.2f, -0.2f, 0.5f);
        return w;
    }

    // A gun in hand facing a wall 10 ahead; frames of 0.05 s, so a 0.1 s cooldown is two frames.
    WeaponHandler Held()
    {
        var w = Gun(Vector3.zero);
        hands.SetGun(w.gameObject);
        var wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
        wall.transform.position = new Vector3(0, 0, 10);
        wall.transform.localScale = new Vector3(5, 5, 1);
        EngineHost.FrameTime = 0.05f;
        return w;
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-4f, $"{expected} != {actual}");

    /// <summary>
    /// The eye at x = 5 with reach 5 looks along +z at guns placed 3 ahead. The first F fills the
    /// primary holder and makes the gun kinematic and a trigger. The second F fills the secondary
    /// and hides the primary. The third F swaps out the secondary: b is unparented with its physics
    /// restored, while a stays the primary gun.
    /// </summary>
    [Fact]
    public void F_takes_guns_into_primary_then_secondary_then_swaps_the_active_one()
    {
        var eye = new GameObject("Eye");
        eye.transform.position = new Vector3(5, 0, 0);
        eye.AddComponent<PickUpItemsHandler>().Distance = 5;
        var a = Gun(new Vector3(5, 0, 3));
        Press(KeyCode.F);
        Assert.Same(hands.primaryGunTransform, a.transform.parent);
        Assert.True(a.GetComponent<Rigidbody>().isKinematic && a.GetComponent<Collider>().isTrigger);
        Assert.True(a.pickUpGun && hands._activePrimaryGun && hands.CheckWhichGunIsInUsed());

        var b = Gun(new Vector3(5, 0, 3));
        Press(KeyCode.F);
        Assert.Same(hands.secondlyGunTransform, b.transform.parent);
        Assert.True(b.pickUpGun && hands._activeSecondlyGun && !hands._activePrimaryGun);
        Assert.False(a.gameObject.activeSelf || a.pickUpGun);

        var c = Gun(new Vector3(5, 0, 3));
        Press(KeyCode.F);
        Assert.Same(hands.secondlyGunTransform, c.transform.parent);
        Assert.Null(b.transform.parent);
        Assert.False(b.GetComponent<Rigidbody>().isKinematic || b.GetComponent<Collider>().isTrigger || b.pickUpGun);
        Assert.Same(a.gameObject, hands.primaryGun);
    }

    [Fact]
    public void Held_button_bursts_no_faster_than_fireRate_and_each_hit_uses_a_bullet_and_kicks()
    {
        // Ten held frames of 0.05 s make half a second of fire, which leaves 26 bullets after four
        // shots. Negative local z on the recoil object is the kick, and two seconds after release
        // it settles back to zero.
        var w = Held();
        Input.SetMouseButton(0, true);
        EngineHost.Frame(10);
        Assert.Equal(26, w.bulletsPerMag);
        Assert.True(recoil.transform.localPosition.z < 0);
        Input.SetMouseButton(0, false);
        EngineHost.Seconds(2);
        Near(Vector3.zero, recoil.transform.localPosition);
    }

    [Fact]
    public void B_switches_to_single_shot_where_only_a_press_fires_and_back()
    {
        var w = Held();
        // Two idle frames come first, before the button goes down. In single-shot mode, holding
        // for five frames fires once (29), and a release followed by a new press fires once more
        // (28).
        EngineHost.Frame(2);
        Press(KeyCode.B);
        Input.SetMouseButton(0, true);
        EngineHost.Frame(5);
        Assert.Equal(29, w.bulletsPerMag);
        Input.SetMouseButton(0, false);
        EngineHost.Frame();
        Input.SetMouseButton(0, true);
        EngineHost.Frame();
        Assert.Equal(28, w.bulletsPerMag);
        // Press steps the engine, so with the button still held, switching back to automatic fires
        // at once (27).
        Press(KeyCode.B);
        Assert.Equal(27, w.bulletsPerMag);
    }

    [Fact]
    public void A_miss_uses_a_bullet_too_and_an_empty_magazine_refills_instead_of_firing()
    {
        var w = Held();
        // With an empty magazine, holding the button refills to 30 and fires nothing, so there is
        // no kick. After that, a range of 5 stops short of the wall at 10: three missed shots
        // still use bullets and still kick.
        w.bulletsPerMag = 0;
        Input.SetMouseButton(0, true);
        EngineHost.Frame(3);
        Assert.Equal(30, w.bulletsPerMag);
        Near(Vector3.zero, recoil.transform.localPosition);
        w.range = 5;
        EngineHost.Frame(6);
        Assert.Equal(27, w.bulletsPerMag);
        Assert.True(recoil.transform.localPosition.z < 0);
    }

    [Fact]
    public void Right_button_aims_the_effects_and_the_gun_and_release_restores_them()
    {
        var w = Held();
        var bob = new GameObject("Bob").AddComponent<ViewBobbing>();
        var sway = new GameObject("Sway").AddComponent<WeaponSway>();
        var shift = new GameObject("Shift").AddComponent<Test_WepeanSway>();
        var follow = new GameObject("Follow").AddComponent<Test_PositionFollower>();
        follow.target = new GameObject("Sight").transform;
        follow.target.position = new Vector3(1, 2, 3);
        // Three seconds of Mouse X input give the sway and the shift their unaimed resting values,
        // which serve as the baseline. Before aiming, the follower stays at the origin.
        Input.SetAxis("Mouse X", 1);
        EngineHost.Seconds(3);
        Vector3 holder = hands.primaryGunTransform.localPosition, shifted = shift.transform.localPosition;
        float turned = sway.transform.localEulerAngles.y;
        Near(w.DefaultGunPosiotion, holder);
        Assert.Equal(Vector3.zero, follow.transform.position);

        Input.SetMouseButton(1, true);
        EngineHost.Frame();
        Assert.False(bob.enabled);
        // One 0.05 s frame moves the holder toward ADS by 0.05 × aimSpeed 10 = 0.5 of the way.
        Near(Vector3.Lerp(holder, w.ADS, 0.05f * w.aimSpeed), hands.primaryGunTransform.localPosition);
        EngineHost.Seconds(3);
        Assert.Equal(follow.target.position, follow.transform.position);
        Assert.True(shift.transform.localPosition.x > shifted.x);
        Assert.True(sway.transform.localEulerAngles.y < turned);

        Input.SetMouseButton(1, false);
        holder = hands.primaryGunTransform.localPosition;
        EngineHost.Frame();
        Assert.True(bob.enabled);
        // On the way back the factor is 0.05 × 5 = 0.25, not aimSpeed. Once released, the follower
        // stops tracking: moving the sight to zero leaves it at (1, 2, 3).
        Near(Vector3.Lerp(holder, w.DefaultGunPosiotion, 0.05f * 5), hands.primaryGunTransform.localPosition);
        follow.target.position = Vector3.zero;
        EngineHost.Seconds(3);
        Assert.Equal(new Vector3(1, 2, 3), follow.transform.position);
        Near(shifted, shift.transform.localPosition);
        Near(w.DefaultGunPosiotion, hands.primaryGunTransform.localPosition);
    }

    [Fact]
    public void View_bobs_only_while_moving()
    {
        var bob = new GameObject("Bob").AddComponent<ViewBobbing>();
        Input.SetAxis("Vertical", 1);
        EngineHost.Seconds(0.1f);
        Assert.True(bob.transform.localPosition.y > 0.001f);
        Input.SetAxis("Vertical", 0);
        EngineHost.Seconds(2);
        Near(Vector3.zero, bob.transform.localPosition);
    }
}
