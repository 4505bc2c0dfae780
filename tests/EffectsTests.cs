/*
 * Scene tests for the demo effect scripts: each adds components, runs the engine host for some
 * frames or seconds, then checks poses, activity, destruction, shown text or log lines. The worked
 * values take 50 frames as one second, the rate the FPS test reads back before it changes
 * FrameTime.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : LoggedSceneTests
{
    [Fact]
    public void AutoRotateTurnsPerSecondInItsSpace()
    {
        var self = Add<CFX_AutoRotate>();
        var world = Add<CFX_AutoRotate>();
        world.space = Space.World;
        foreach (var r in new[] { self, world }) { r.rotation = new Vector3(0, 90, 0); r.transform.rotation = Quaternion.Euler(0, 0, 90); }
        EngineHost.Frame(50);
        // The Self one turns 90° about its local up, which the 90° roll has laid along −x, and
        // this tips forward to world up; the World one turns 90° about world y, which carries
        // forward to +x.
        Near(Vector3.up, self.transform.forward);
        Near(Vector3.right, world.transform.forward);
    }

    [Fact]
    public void RotateCameraOrbitsCentreAndStaticRotatingPausesAll()
    {
        var centre = new GameObject("c").transform;
        centre.position = new Vector3(0, 5, 0);
        var cams = new[] { 30f, 60f }.Select(s =>
        {
            var r = Add<CFX_Demo_RotateCamera>();
            r.speed = s; r.rotationCenter = centre; r.transform.position = new Vector3(10, 5, 0);
            return r.transform;
        }).ToArray();
        // 150 frames are three seconds, so at 30°/s the first camera turns 90° about the centre,
        // from its +x side to −z, and at 60°/s the second turns 180°, to −x.
        EngineHost.Frame(150);
        Near(new Vector3(0, 5, -10), cams[0].position);
        Near(new Vector3(-10, 5, 0), cams[1].position);
        CFX_Demo_RotateCamera.rotating = false;
        // The flag is static and shared by every instance, so finally sets it back to keep other
        // tests unaffected; meanwhile neither camera may move.
        try { EngineHost.Frame(50); } finally { CFX_Demo_RotateCamera.rotating = true; }
        Near(new Vector3(0, 5, -10), cams[0].position);
        Near(new Vector3(-10, 5, 0), cams[1].position);
    }

    [Fact]
    public void DemoTranslateMovesAlongItsAxisAfterMaskedRandomTurn()
    {
        var roll = Add<CFX_Demo_Translate>(); // default mask: random z angle only
        var yaw = Add<CFX_Demo_Translate>();
        yaw.rotation = Vector3.up;
        EngineHost.Frame(50);
        // After one second at 30 units per second, a random roll about z still leaves forward
        // along +z.
        Near(new Vector3(0, 0, 30), roll.transform.position);
        Assert.Equal(0, yaw.transform.forward.y, 3);
        Near(yaw.transform.forward * 30, yaw.transform.position);
    }

    [Fact]
    public void RandomDirectionTranslateMovesPerSecondWithAndWithoutGravity()
    {
        var rnd = Add<CFX_Demo_RandomDirectionTranslate>();
        var plain = Add<CFX_Demo_RandomDirectionTranslate>();
        var grav = Add<CFX_Demo_RandomDirectionTranslate>();
        grav.gravity = true;
        foreach (var t in new[] { plain, grav }) { t.axis = Vector3.zero; t.baseDir = Vector3.right; }
        EngineHost.Frame(50);
        var p = rnd.transform.position;
        Assert.True(p.x == 0 && p.y == 0 && p.z >= 0 && p.z <= 30.01f, p.ToString());
        Near(new Vector3(30, 0, 0), plain.transform.position);
        // The gravity copy ends exactly one Physics.gravity below the plain one.
        Near(new Vector3(30, 0, 0) + Physics.gravity, grav.transform.position);
    }

    [Fact]
    public void AutoDestructDeactivatesWhenDeadAndChecksAgainOnEnable()
    {
        var a = Add<CFX_AutoDestructShuriken>();
        a.OnlyDeactivate = true;
        EngineHost.Seconds(.5f);
        Assert.True(a.gameObject.activeSelf);
        a.GetComponent<ParticleSystem>().Stop();
        // With no child systems, Stop is enough to make IsAlive false, so the next check
        // deactivates the object.
        EngineHost.Seconds(.15f);
        Assert.False(a.gameObject.activeSelf);
        a.gameObject.SetActive(true);
        // Activating it again while the system is still stopped brings another check, which
        // deactivates it again.
        EngineHost.Seconds(.15f);
        Assert.False(a.gameObject.activeSelf);
    }

    [Fact]
    public void AutoDestructDestroysOnceChildrenAreDeadToo()
    {
        var a = Add<CFX_AutoDestructShuriken>();
        var child = Add<ParticleSystem>("child");
        child.transform.SetParent(a.transform);
        a.GetComponent<ParticleSystem>().Stop();
        EngineHost.Seconds(.3f);
        // The stopped root survives because IsAlive with children counts the playing child; a ==
        // null then holds through the destroyed-object equality.
        Assert.True(a != null);
        child.Stop();
        EngineHost.Seconds(.15f);
        Assert.True(a == null);
    }

    [Fact]
    public void TestLogsFraction()
    {
        Add<Test>();
        EngineHost.Frame();
        Assert.Equal("0.40", Assert.Single(Logs).msg);
    }

    [Fact]
    public void ShowDetailsOfGameSamplesFpsOncePerPeriod()
    {
        var s = Add<ShowDetailsOfGame>();
        s.refresh = .5f;
        s.m_Text = s.gameObject.AddComponent<Text>();
        EngineHost.Frame();
        Assert.Equal("0 FPS", s.m_Text.text);
        // 30 frames of 0.02 s span 0.6 s, past the 0.5 s period, which gives 1 / 0.02 = 50.
        EngineHost.Frame(30);
        Assert.Equal("50 FPS", s.m_Text.text);
        EngineHost.FrameTime = .04f;
        EngineHost.Frame(5);
        Assert.Equal("50 FPS", s.m_Text.text); // held until the period ends
        EngineHost.Frame(30);
        // 30 more frames of 0.04 s make 1.2 s, which ends a period at 1 / 0.04 = 25.
        Assert.Equal("25 FPS", s.m_Text.text);
    }

    [Fact]
    public void DistanceObjectHandlerLogsGroundHitsOnly()
    {
        var h = Add<DistanceObjectHandler>();
        h.mainCamera = Add<Camera>("cam");
        h.transform.position = new Vector3(100, 100, 100);
        h.transform.rotation = Quaternion.Euler(0, 90, 0); // the ray leaves the camera along this forward
        var ground = new GameObject("Floor");
        ground.AddComponent<BoxCollider>();
        ground.transform.position = new Vector3(7, 0, 0);
        ground.tag = "Ground";
        EngineHost.Frame();
        // From the camera at the origin, a ray along +x meets the unit box centred on x = 7 at its
        // near face, x = 6.5, and that distance is what gets logged.
        Assert.Equal("Floor => 6.5", Assert.Single(Logs).msg);
        ground.tag = "Untagged";
        Logs.Clear();
        EngineHost.Frame();
        Assert.Empty(Logs);
    }
}
