/*
 * Exercises the hunter's gun handling, third-person car boarding and networked projectiles on a
 * fresh engine host for each test. Hunter, Gun and Armed build a player with two slot anchors and
 * a HUD plus pickable guns, and the tests drive ChooseItem, the scroll wheel and the G key while
 * checking which object sits in each slot, which is active, its physics state and the HUD. Shooter
 * and Car set up the F-to-board checks, and the last test spawns a ball and a bullet on a
 * NetworkRunner and checks their flight and their despawn time.
 */
using Fusion;
using RTLTMPro;
using StarterAssets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class TheHunterTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset gives every test an empty engine
    /// state.
    /// </summary>
    public TheHunterTests() { EngineHost.Reset(); }

    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static TheHunter_GunHandler Hunter()
    {
        // The player object is the parent for picked-up guns, which the tests check through
        // a.transform.parent.
        var h = Add<TheHunter_GunHandler>("Player");
        h.parent = h.transform;
        h.primaryGunTransform = new GameObject("P").transform;
        // The primary anchor is at x = 0.5 and the secondary at x = -0.5, so a gun's position
        // shows which slot holds it.
        h.primaryGunTransform.position = new Vector3(0.5f, 1, 0);
        h.secondlyGunTransform = new GameObject("S").transform;
        h.secondlyGunTransform.position = new Vector3(-0.5f, 1, 0);
        h.Hand = new GameObject("Hand");
        // Hand stands in all three slots, so an empty slot is recognised by Assert.Same(h.Hand,
        // …).
        h.primaryGun = h.secondlyGun = h.currentGun = h.Hand;
        h.gunPicture = Add<RawImage>("Picture");
        h.magazineBulletsText = Add<RTLTextMeshPro>("Mag");
        h.nameGunText = Add<RTLTextMeshPro>("Name");
        return h;
    }

    static GameObject Gun(TheHuter_GunType type, int mag)
    {
        // The primitive cube brings a BoxCollider, whose isTrigger flag the pickup and throw
        // checks read.
        var g = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // Guns start 3 units in front of the player, away from both anchors, so snapping to a slot
        // is visible.
        g.transform.position = new Vector3(0, 0, 3);
        g.AddComponent<Rigidbody>();
        var w = g.AddComponent<TheHunter_WeaponHandler>();
        w.nameGun = type;
        w.bulletsPerMag = mag;
        g.AddComponent<TheHunter_Item>().itemImage = new Texture2D(2, 2);
        return g;
    }

    // A hunter with a rifle (30) in the primary slot and an SMG (25), in hand, in the secondary.
    static (TheHunter_GunHandler h, GameObject a, GameObject b) Armed()
    {
        var h = Hunter();
        var a = Gun(TheHuter_GunType.Rifle, 30);
        var b = Gun(TheHuter_GunType.SMG, 25);
        h.ChooseItem(a, TheHuter_ItemsType.Gun);
        h.ChooseItem(b, TheHuter_ItemsType.Gun);
        return (h, a, b);
    }

    /// <summary>
    /// The axis is held for one frame only, then zeroed, so a single Scroll call switches slots
    /// once.
    /// </summary>
    static void Scroll(float v) { Input.SetAxis("Mouse ScrollWheel", v); EngineHost.Frame(); Input.SetAxis("Mouse ScrollWheel", 0); }

    static void AssertHud(TheHunter_GunHandler h, GameObject g, string mag, string name)
    {
        // A null gun means the HUD picture must be cleared, and otherwise the HUD must show that
        // gun's item image.
        Assert.Same(g == null ? null : g.GetComponent<TheHunter_Item>().itemImage, h.gunPicture.texture);
        Assert.Equal(mag, h.magazineBulletsText.text);
        Assert.Equal(name, h.nameGunText.text);
    }

    [Fact]
    public void ChooseItem_FillsPrimaryThenSecondary()
    {
        var h = Hunter();
        var a = Gun(TheHuter_GunType.Rifle, 30);
        var b = Gun(TheHuter_GunType.SMG, 25);
        h.ChooseItem(a, TheHuter_ItemsType.Gun);
        EngineHost.Frame();
        Assert.Same(a, h.primaryGun);
        Assert.Same(a, h.currentGun);
        // A picked-up gun is parented to the player, snapped to its slot anchor and made kinematic
        // with a trigger collider, so physics no longer moves it.
        Assert.Same(h.transform, a.transform.parent);
        Assert.Equal(h.primaryGunTransform.position, a.transform.position);
        Assert.True(a.GetComponent<Rigidbody>().isKinematic && a.GetComponent<BoxCollider>().isTrigger);
        Assert.False(h.Hand.activeSelf);
        AssertHud(h, a, "30", "Rifle");

        // The second gun goes to the secondary slot and becomes the current gun, and the first is
        // hidden rather than dropped.
        h.ChooseItem(b, TheHuter_ItemsType.Gun);
        EngineHost.Frame();
        Assert.Same(b, h.secondlyGun);
        Assert.Same(b, h.currentGun);
        Assert.Equal(h.secondlyGunTransform.position, b.transform.position);
        Assert.True(b.activeSelf && b.GetComponent<TheHunter_WeaponHandler>().selected);
        Assert.False(a.activeSelf);
        AssertHud(h, b, "25", "SMG");
    }

    [Fact]
    public void MouseWheel_SwitchesSlots_NotWhileReloding()
    {
        var (h, a, b) = Armed();

        // Scrolling up selects the primary slot.
        Scroll(0.1f);
        Assert.Same(a, h.currentGun);
        Assert.True(a.activeSelf && !b.activeSelf);
        AssertHud(h, a, "30", "Rifle");

        // While the current gun is reloading, scrolling must not change slots.
        a.GetComponent<TheHunter_WeaponHandler>().reloding = true;
        Scroll(-0.1f);
        Assert.Same(a, h.currentGun);
        Assert.True(a.activeSelf && !b.activeSelf);

        a.GetComponent<TheHunter_WeaponHandler>().reloding = false;
        Scroll(-0.1f);
        Assert.Same(b, h.currentGun);
        Assert.True(b.activeSelf && !a.activeSelf);
        AssertHud(h, b, "25", "SMG");
    }

    [Fact]
    public void G_ThrowsGunInHandOut()
    {
        var h = Hunter();
        var a = Gun(TheHuter_GunType.Rifle, 30);
        h.ChooseItem(a, TheHuter_ItemsType.Gun);
        // G throws the gun in hand: it gets back its physics and collider, is unparented and
        // leaves forward and upward, and the HUD reads "0" and an empty name.
        Press(KeyCode.G);
        var rb = a.GetComponent<Rigidbody>();
        Assert.False(rb.isKinematic || a.GetComponent<BoxCollider>().isTrigger);
        Assert.Null(a.transform.parent);
        Assert.True(rb.velocity.z > 0 && rb.velocity.y > 0);
        AssertHud(h, null, "0", "");
        // The emptied slot falls back to the Hand placeholder, which is shown again.
        Assert.Same(h.Hand, h.primaryGun);
        Assert.True(h.Hand.activeSelf);
        var v = rb.velocity;
        Press(KeyCode.G);
        Assert.True(rb.velocity.y < v.y); // not thrown again
    }

    [Fact]
    public void ChooseItem_Knife_IsKeptAsKnifeAndHeld()
    {
        var h = Hunter();
        // A HandGun chosen with the Nife item type is stored in the knife slot, held as the
        // current gun and placed at the primary anchor.
        var k = Gun(TheHuter_GunType.HandGun, 1);
        h.ChooseItem(k, TheHuter_ItemsType.Nife);
        Assert.Same(k, h.knife);
        Assert.Same(k, h.currentGun);
        Assert.Equal(h.primaryGunTransform.position, k.transform.position);
    }

    [Fact]
    public void BareHandThrowsNothing_AndAnEmptiedSlotTakesTheNextGun()
    {
        var h = Hunter();
        // With nothing but the Hand in hand, G must leave the primary slot on Hand and keep Hand
        // visible.
        Press(KeyCode.G);
        Assert.Same(h.Hand, h.primaryGun);
        Assert.True(h.Hand.activeSelf);

        var a = Gun(TheHuter_GunType.Rifle, 30);
        var b = Gun(TheHuter_GunType.SMG, 25);
        var c = Gun(TheHuter_GunType.Sinper, 5);
        h.ChooseItem(a, TheHuter_ItemsType.Gun);
        h.ChooseItem(b, TheHuter_ItemsType.Gun);
        // The secondary gun b is in hand, so G empties the secondary slot while the primary keeps
        // a.
        Press(KeyCode.G);
        Assert.Same(h.Hand, h.secondlyGun);
        Assert.Same(a, h.primaryGun);
        // The next pickup fills the emptied secondary slot, not the occupied primary.
        h.ChooseItem(c, TheHuter_ItemsType.Gun);
        Assert.Same(c, h.secondlyGun);
        Assert.Same(a, h.primaryGun);
        Assert.Equal(h.secondlyGunTransform.position, c.transform.position);
    }

    [Fact]
    public void PickupAfterADropShowsOnlyTheNewGun_AndAKnifeThrowsTheActiveGunOut()
    {
        var (h, a, b) = Armed();
        var c = Gun(TheHuter_GunType.Sinper, 5);
        // Switches to a and throws it, then scrolls up again so c's pickup happens with the
        // primary slot empty.
        Scroll(0.1f);
        Press(KeyCode.G);
        Scroll(0.1f);
        h.ChooseItem(c, TheHuter_ItemsType.Gun);
        // c fills the empty primary slot and b stays hidden.
        Assert.Same(c, h.primaryGun);
        Assert.False(b.activeSelf);

        // Picking up a knife throws the active gun c out and puts the knife in the primary slot.
        h.ChooseItem(Gun(TheHuter_GunType.HandGun, 1), TheHuter_ItemsType.Nife);
        Assert.Null(c.transform.parent);
        Assert.Same(h.knife, h.primaryGun);
    }

    [Fact]
    public void AimTarget_MadeOnce_FollowsTheGunAfterASwitch()
    {
        var (h, a, b) = Armed();
        var w = a.GetComponent<TheHunter_WeaponHandler>();
        var target = w.target;
        // The aim target is placed range units along the gun's forward direction.
        Assert.Equal(a.transform.position + a.transform.forward * w.range, target.position);
        h.transform.position = new Vector3(10, 0, 0);
        Scroll(0.1f);
        // After the player moves and slots switch, the same target object is reused and
        // repositioned in front of the gun.
        Assert.Same(target, w.target);
        Assert.Equal(a.transform.position + a.transform.forward * w.range, target.position);
    }

    static ThirdPersonShooterController Shooter()
    {
        var cam = Add<Camera>("Camera");
        // The MainCamera tag makes this camera Camera.main for the shooter controller.
        cam.gameObject.tag = "MainCamera";
        var p = Add<StarterAssetsInputs>("Player").gameObject;
        p.AddComponent<ThirdPersonController>();
        var s = p.AddComponent<ThirdPersonShooterController>();
        s.player = p;
        // Both fields are non-public, so they are filled through reflection.
        Set(s, "aimVirtualCamera", Add<Cinemachine.CinemachineVirtualCamera>("Aim"));
        Set(s, "debugTransform", new GameObject("Debug").transform);
        return s;
    }

    static GameObject Car(float z)
    {
        var car = GameObject.CreatePrimitive(PrimitiveType.Cube);
        car.tag = "Car";
        car.transform.position = new Vector3(0, 0, z);
        // Gravity is off and the CarController starts disabled, so the car stays put until
        // boarded.
        car.AddComponent<Rigidbody>().useGravity = false;
        car.AddComponent<CarController>().enabled = false;
        car.AddComponent<VehiclesHandler>();
        return car;
    }

    [Fact]
    public void F_GetsIntoTheCarInView_AndOutAgain()
    {
        var s = Shooter();
        var car = Car(5);
        Input.SetAxis("Vertical", 1);
        // Five frames of forward input do not move the car, because its controller is still off.
        EngineHost.Frame(5);
        Assert.Equal(5f, car.transform.position.z);

        // F boards the car straight ahead at 5 units: the shooter records it and turns its
        // controller on, and half a second of forward input carries it past z = 6.
        Press(KeyCode.F);
        Assert.True(s.Vehicles);
        Assert.Same(car, s.playerVehicle);
        Assert.True(car.GetComponent<CarController>().enabled);
        EngineHost.Seconds(0.5f);
        Assert.True(car.transform.position.z > 6);

        // Holding F for one frame leaves the car again: its controller is turned off and the
        // player is placed 5 units along +x from the car.
        Input.SetKey(KeyCode.F, true);
        EngineHost.Frame();
        Assert.False(s.Vehicles);
        Assert.False(car.GetComponent<CarController>().enabled);
        Vector3 c = car.transform.position;
        Assert.Equal(new Vector3(c.x + 5, c.y, c.z), s.transform.position);
    }

    [Fact]
    public void F_IgnoresCarsBeyondTenUnitsAndUntaggedColliders()
    {
        var s = Shooter();
        // A car 12 units away is beyond boarding reach.
        var car = Car(12);
        Press(KeyCode.F);
        Assert.False(s.Vehicles);

        car.transform.position = new Vector3(0, 0, 5);
        var wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // An untagged cube at z = 3 sits between the player and the car at z = 5, and F must not
        // board through it.
        wall.transform.position = new Vector3(0, 0, 3);
        Press(KeyCode.F);
        Assert.False(s.Vehicles);
        Assert.False(car.GetComponent<CarController>().enabled);
    }

    [Fact]
    public void Projectiles_FlyOnTheRunner_DespawnedAfterFiveSeconds()
    {
        var runner = Add<NetworkRunner>("Runner");
        var ballPrefab = new GameObject("Ball");
        // Both prefabs are inactive, so only spawned copies run.
        ballPrefab.SetActive(false);
        ballPrefab.AddComponent<NetworkObject>();
        ballPrefab.AddComponent<Rigidbody>().useGravity = false;
        ballPrefab.AddComponent<PhysxBall>();
        var bulletPrefab = new GameObject("Bullet");
        bulletPrefab.SetActive(false);
        bulletPrefab.AddComponent<NetworkObject>();
        bulletPrefab.AddComponent<Test_Bullet>();

        var ball = runner.Spawn(ballPrefab, Vector3.zero, Quaternion.identity);
        ball.GetComponent<PhysxBall>().Init(new Vector3(0, 0, 3));
        var bullet = runner.Spawn(bulletPrefab, new Vector3(0, 1, 0), Quaternion.Euler(0, 90, 0));
        bullet.GetComponent<Test_Bullet>().Init();

        EngineHost.Seconds(1);
        // Init(0, 0, 3) moves the ball at 3 units per second with gravity off: z = 3 after one
        // second.
        Assert.Equal(3f, ball.transform.position.z, 2);
        // The bullet is yawed 90 degrees to face +x and is expected at x = 20 after one second at
        // a constant height of 1.
        Assert.Equal(20f, bullet.transform.position.x, 2);
        Assert.Equal(1f, bullet.transform.position.y, 3);
        // Both still exist at 4.9 seconds and are gone by 5.1 seconds, which brackets the 5-second
        // despawn.
        EngineHost.Seconds(3.9f);
        Assert.True(ball && bullet);
        EngineHost.Seconds(0.2f);
        Assert.False(ball || bullet);
    }
}
