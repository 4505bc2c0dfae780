/*
 * Tests car driving, anti-roll force, boarding a car by F and third-person aim and shooting on the
 * engine host. Rigidbodies have gravity off, so only the components under test move them, and
 * SceneTests.Box supplies the tagged ground, cars and targets.
 */
using System.Linq;
using Cinemachine;
using StarterAssets;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static Xunit.Assert;
using static Scene;

public class VehicleTests : SceneTests
{
    static Rigidbody Body() { var rb = Add<Rigidbody>(); rb.useGravity = false; return rb; }

    [Fact]
    public void CarDrivesBoostsTurnsBrakes()
    {
        var rb = Body();
        rb.gameObject.AddComponent<CarController>();
        Frame();
        Input.SetAxis("Horizontal", 1); Seconds(1);
        // One second of full right input turns the car 45 degrees.
        Equal(45, rb.transform.localEulerAngles.y, 2);
        Input.SetAxis("Horizontal", 0); Input.SetAxis("Vertical", 1); Seconds(1);
        Near(rb.transform.forward * 20, rb.velocity);
        Input.SetKey(KeyCode.LeftShift, true); Seconds(1);
        // Holding LeftShift boosts the speed from 20 to 50.
        Equal(50, rb.velocity.magnitude, 2);
        Input.SetAxis("Vertical", 0); Input.SetKey(KeyCode.Space, true); Frame();
        // One braking frame from 50 gives 50 × 0.95 - 1 = 47.5 - 1 = 46.5.
        Equal(50 * .95f - 1, rb.velocity.magnitude, 2);
    }

    static SCC_Wheel Wheel(Rigidbody car, float x, float y)
    {
        var w = Add<WheelCollider>();
        w.radius = .35f;
        w.transform.position = new Vector3(x, y, 0);
        w.transform.SetParent(car.transform);
        return w.gameObject.AddComponent<SCC_Wheel>();
    }

    [Fact]
    public void AntiRollPushesPairSkipsMissingWheel()
    {
        // The 9×1×9 ground is centred at y = -1, so its top is at y = -0.5.
        Box("Ground", Vector3.down).GetComponent<BoxCollider>().size = new Vector3(9, 1, 9);
        var car = Body();
        // The first pair has only a left wheel and must be skipped, and the second pair stands at
        // different heights (0.09 and -0.03).
        car.gameObject.AddComponent<SCC_AntiRoll>().wheels = new[] {
            new SCC_AntiRoll.Wheels { leftWheel = Wheel(car, -3, 0) },
            new SCC_AntiRoll.Wheels { leftWheel = Wheel(car, -1, .09f), rightWheel = Wheel(car, 1, -.03f) } };
        Frame();
        Near(Vector3.zero, car.velocity);
        // The pushes on the pair cancel in velocity, and the expected roll is 2 × (0.8 - 0.4) ×
        // 1000 × 0.02 = 16 about z.
        Near(new Vector3(0, 0, 2 * (.8f - .4f) * 1000 * .02f), car.angularVelocity);
    }

    [Fact]
    public void FBoardsCarThatDrivesTillFAgain()
    {
        Add<PickUpItemsHandler>().Distance = 10;
        var car = Box("Car", Vector3.forward * 5).transform;
        car.gameObject.AddComponent<Test_CarHandler>();
        var player = new GameObject { tag = "Player" };
        // Before boarding, driving input must not move the car.
        Input.SetAxis("Vertical", 1); Input.SetAxis("Horizontal", 1); Frame(3);
        Near(Vector3.forward * 5, car.position);
        // F parents the player to the car within 10 units, and the car then moves forward and
        // turns under input.
        Press(KeyCode.F);
        Same(car, player.transform.parent);
        True(car.position.z > 5 && car.localEulerAngles.y > 0);
        Near(car.position, player.transform.position);
        // A second F stops the car, so it stays put under further frames.
        Press(KeyCode.F);
        var at = car.position;
        Frame(3);
        Near(at, car.position);
    }

    [Fact]
    public void AimTurnsAndShotsLogOnce()
    {
        Add<Camera>().tag = "MainCamera";
        var i = Add<StarterAssetsInputs>();
        var s = i.gameObject.AddComponent<ThirdPersonShooterController>();
        var tpc = i.gameObject.AddComponent<ThirdPersonController>();
        s.player = i.gameObject;
        s.transform.position = new Vector3(2, -1, 0);
        var aim = Add<CinemachineVirtualCamera>();
        Set(s, "aimVirtualCamera", aim);
        Set(s, "debugTransform", new GameObject().transform);
        Set(s, "aimColliderLayerMask", (LayerMask)1);
        Set(s, "aimSetSensivity", .5f);
        var target = Box("Untagged", Vector3.forward * 10);
        var bt = target.AddComponent<BulletTarget>();
        i.aim = true; Frame(30);
        True(aim.gameObject.activeSelf && !tpc.RotateOnMove && tpc.Sensitivity == .5f);
        // Aiming turns the character flat toward the hit on the target's near face at z = 9.5,
        // from (2, -1, 0): direction (-2, 0, 9.5).
        Near(new Vector3(-2, 0, 9.5f).normalized, s.transform.forward);
        i.aim = false;
        void Shoot() { i.shoot = true; Frame(2); }
        // Three shots: a hit on a BulletTarget logs "Hit", a hit without one logs "not Hit", and
        // on layer 3, outside mask 1, nothing is logged.
        Shoot();
        Object.DestroyImmediate(bt); Shoot();
        target.layer = 3; Shoot();
        // Aim off restores move rotation and sets sensitivity to 0, and each shot clears the shoot
        // flag.
        True(!aim.gameObject.activeSelf && tpc.RotateOnMove && tpc.Sensitivity == 0 && !i.shoot);
        Equal(new[] { "Hit", "not Hit" }, Logs.Select(l => l.msg).Where(m => m.EndsWith("Hit")));
        i.aim = true; Frame(30); // the aim ray now misses: the character faces its far end
        Near(new Vector3(-2, 0, 999).normalized, s.transform.forward);
    }
}
