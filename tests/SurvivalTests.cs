using System.Linq;
using System.Reflection;
using StarterAssets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class SceneTests : LoggedSceneTests
{
    protected static void Set(object o, string f, object v) => o.GetType().GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);
    protected static void Press(KeyCode k) { Input.SetKey(k, true); EngineHost.Frame(); Input.SetKey(k, false); EngineHost.Frame(); }
    protected static GameObject Box(string tag, Vector3 at) { var b = Add<BoxCollider>(tag).gameObject; b.tag = tag; b.transform.position = at; return b; }
}

public class SurvivalTests : SceneTests
{
    UI_Handler ui; PanelHandler ph; GameObject over;
    static GameObject Off(string n) { var g = new GameObject(n); g.SetActive(false); return g; }
    static void Locked(bool on) => Assert.Equal(on ? CursorLockMode.Locked : CursorLockMode.None, Cursor.lockState);

    void Menus()
    {
        ui = Add<UI_Handler>("UI");
        ph = ui.gameObject.AddComponent<PanelHandler>();
        ui.starterAssetsInputs = Add<StarterAssetsInputs>("Player");
        ph.ChoosePanel = Off("Choose"); ph.ChooseMenu = Off("Menu");
        ph.listAllPanels.AddRange(new[] { ph.ChooseBuilding = Off("Build"), ph.ChooseFarming = Off("Farm"), ph.ChooseDefence = Off("Defence") });
        ui.inventoryPanels.Add(ph.Inventory = Off("Inv"));
        Set(ph, "GameOverPanel", over = Off("Over"));
        ph.FarmingItems = Off("F"); ph.LoadingMining = Off("L"); ph.gunGeneatorPanel = Off("G");
    }

    [Fact]
    public void TabTogglesChoosePanelAndCursorAndEscapeStepsBackThroughBuilding()
    {
        Menus();
        ph.Inventory.SetActive(true);
        Press(KeyCode.Tab);
        Assert.True(ph.ChoosePanel.activeSelf && ui.ActiveUI && !ph.Inventory.activeSelf && !ui.starterAssetsInputs.cursorInputForLook);
        Locked(false);
        Press(KeyCode.Tab);
        Assert.False(ph.ChoosePanel.activeSelf || ui.ActiveUI || !ui.starterAssetsInputs.cursorLocked);
        Locked(true);
        Press(KeyCode.Tab);
        ph.OpenBuilding(ph.ChooseBuilding);
        Assert.True(ph.ChooseBuilding.activeSelf && !ph.ChoosePanel.activeSelf);
        foreach (var p in new[] { ph.ChooseFarming, ph.ChooseDefence })
        {
            if (p == ph.ChooseFarming) ph.OpenFamingPanel(p); else ph.OpenDefence(p);
            Assert.True(p.activeSelf && !ph.ChooseMenu.activeSelf);
            Press(KeyCode.Escape);
            Assert.True(!p.activeSelf && ph.ChooseMenu.activeSelf && ui.ActiveUI);
        }
        Press(KeyCode.Escape);
        Assert.False(ph.ChooseBuilding.activeSelf || ui.ActiveUI);
        Locked(true);
        ph.OpenFamingPanel(ph.ChooseFarming);
        ph.CloseeAllPanelsInBuildingSystem();
        Assert.True(!ph.ChooseFarming.activeSelf && ph.ChooseMenu.activeSelf);
    }

    [Fact]
    public void EachPanelsValueOpensAndClosesItsPanelAndClosePanelEscapes()
    {
        Menus();
        var all = new[] { over, ph.FarmingItems, ph.LoadingMining, ph.gunGeneatorPanel };
        for (int i = 0; i < 4; i++)
        {
            ph.OpenPanel((Panels)i);
            Assert.Equal(new[] { all[i] }, all.Where(p => p.activeSelf));
            ph.ClosePanel((Panels)i);
            Assert.DoesNotContain(all, p => p.activeSelf);
        }
        ph.OpenPanel(ph.Inventory);
        var c = Add<ClosePanel>();
        c.panel = ph.Inventory; c.uiHandler = ui;
        ui.starterAssetsInputs.SetCursorState(false);
        Press(KeyCode.Escape);
        Assert.False(ph.Inventory.activeSelf);
        Locked(true);
    }

    [Fact]
    public void BuildPreviewIsRedWhileBlockedTurnsPlacesInItsColourAndCancels()
    {
        Menus();
        Press(KeyCode.Tab);
        ph.OpenBuilding(ph.ChooseBuilding);
        Box("Ground", Vector3.down / 2).GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        var prefab = new GameObject("Wall");
        var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.SetParent(prefab.transform);
        cube.AddComponent<TouchObject>();
        cube.GetComponent<Renderer>().material.SetColor("_BaseColor", Color.blue);
        prefab.transform.position = Vector3.one * 99;
        var b = Add<Test_BuildingItem>("Builder");
        b.Distance = 20; b.parentObject = new GameObject("Hand").transform;
        b.transform.position = Vector3.up * 5; b.transform.forward = Vector3.down;
        b.ActiveBuildingSystem(prefab);
        Assert.False(ph.ChoosePanel.activeSelf || ph.ChooseBuilding.activeSelf || ui.ActiveUI);
        Locked(true);
        EngineHost.Frame(2);
        var first = b.newObject;
        var t = first.transform.GetChild(0);
        Color Col() => t.GetComponent<Renderer>().material.GetColor("_BaseColor");
        Near(Vector3.zero, first.transform.position);
        Assert.Equal(Color.green, Col());
        var rock = Box("Untagged", Vector3.one / 2);
        EngineHost.Frame(2);
        Assert.Equal(Color.red, Col());
        Press(KeyCode.Mouse0);
        Assert.Contains(Logs, l => l.msg == "Cannot place here!");
        Assert.Same(first, b.newObject);
        rock.transform.position = Vector3.one * 50;
        Press(KeyCode.Q); Press(KeyCode.E);
        Assert.Equal(Color.green, Col());
        Assert.Equal(90, t.localEulerAngles.y, 2);
        Press(KeyCode.Mouse0);
        Assert.True(first.transform.parent == null && Col() == Color.blue);
        var next = b.newObject;
        Assert.True(next && next != first);
        Press(KeyCode.Mouse1);
        EngineHost.Frame(2);
        Assert.True(next == null && b.parentObject.childCount == 0);
    }

    [Fact]
    public void AxeSwingsUnlessAPanelIsOpenAndEachContactCostsATreePointTillWood()
    {
        var axe = Add<AxeHandler>("Axe");
        var ui = axe.UI_HandlerField = Add<UI_Handler>();
        var anim = axe.gameObject.AddComponent<Animator>();
        axe.HeadAxe = Box("Axe", Vector3.zero);
        axe.DeActiveCollider();
        var tree = Box("Untagged", Vector3.right).AddComponent<TreeHandler>();
        tree.GetComponent<BoxCollider>().isTrigger = true;
        tree.Tree = new GameObject("Trunk"); tree.ParentTree = new GameObject("Spot"); tree.Wood = new GameObject("Wood");
        tree.Health = 2;
        ui.ActiveUI = true;
        Press(KeyCode.Mouse0);
        Assert.Null(anim.state);
        ui.ActiveUI = false;
        Press(KeyCode.Mouse0);
        Assert.Equal("AxeAnimation", anim.state);
        void Swing(int n) { axe.ActiveCollider(); EngineHost.Frame(n); axe.DeActiveCollider(); EngineHost.Frame(); }
        Swing(1);
        Assert.True(tree.Health == 1 && tree.Tree.activeSelf);
        tree.GetComponent<BoxCollider>().isTrigger = false;
        Swing(5);
        Assert.False(tree.Tree.activeSelf);
        Assert.Equal(1, tree.ParentTree.transform.childCount);
    }

    [Fact]
    public void HoldingFHarvestsOnceOverDefaultTimeAndLettingGoOrLookingAwayRestarts()
    {
        var eye = Add<PickUpItemsHandler>("Eye");
        eye.Distance = 10;
        Box("Untagged", Vector3.right * 5);
        var a = Box("AliveObject", Vector3.forward * 5).AddComponent<AliveObjectHandler>();
        a.Object = new GameObject("Deer"); a.ParentObject = new GameObject("Spot"); a.Item = new GameObject("Meat"); a.DefaultTime = 2;
        var bar = Add<Image>("Bar");
        bar.fillAmount = 0; a.MiningLoading = bar.gameObject;
        Input.SetKey(KeyCode.F, true);
        EngineHost.Seconds(1);
        Assert.Equal(.5f, bar.fillAmount, 2);
        Input.SetKey(KeyCode.F, false);
        EngineHost.Frame();
        Assert.False(bar.fillAmount > 0 || bar.gameObject.activeSelf);
        Input.SetKey(KeyCode.F, true);
        EngineHost.Seconds(1.5f);
        Assert.True(a.Object.activeSelf && bar.gameObject.activeSelf);
        eye.transform.forward = Vector3.right;
        EngineHost.Frame();
        Assert.Equal(0, bar.fillAmount);
        eye.transform.forward = Vector3.forward;
        EngineHost.Seconds(1.9f);
        Assert.True(a.Object.activeSelf);
        EngineHost.Seconds(2.5f);
        Assert.False(a.Object.activeSelf);
        Assert.Equal(1, a.ParentObject.transform.childCount);
    }

    [Fact]
    public void MetersStartInRangeDropEveryDefaultTimeAndALowOneDrainsHealthToGameOver()
    {
        Menus();
        var body = Add<BodySystemHandler>();
        var fpc = body.gameObject.AddComponent<FirstPersonController>();
        var hp = body.PlayerHealthHandlerField = body.gameObject.AddComponent<PlayerHealthHandler>();
        hp.PanelHandlerField = ph;
        Slider S() { var s = Add<Slider>(); s.maxValue = 100; return s; }
        Slider h = body.SliderHunger = S(), t = body.SliderThirsty = S(), c = body.SliderBodyTemperature = S();
        hp.HealthSlider = S(); hp.ShildSlider = S(); body.DefaultTime = 1;
        EngineHost.Frame();
        float h0 = h.value, t0 = t.value, c0 = c.value;
        Assert.InRange(h0, 35, 69); Assert.InRange(t0, 45, 69); Assert.InRange(c0, 50, 69);
        EngineHost.Seconds(1);
        Assert.Equal(new[] { h0 - 2, t0 - 2, c0 - 2 }, new[] { h.value, t.value, c.value });
        t.value = 6;
        EngineHost.Seconds(.5f);
        Assert.Equal(100, hp.Health);
        t.value = 5;
        EngineHost.Seconds(1);
        Assert.Equal(99, hp.HealthSlider.value, 2);
        Assert.False(over.activeSelf);
        hp.Health = .5f;
        EngineHost.Seconds(.6f);
        Assert.True(over.activeSelf && !fpc.enabled);
        body.AddHunger(10); body.AddThirsty(10); body.AddBodyTemperature(10); hp.DamageShield(30);
        Assert.Equal(new[] { h0 + 4, 11, c0 + 4, 70 }, new[] { h.value, t.value, c.value, hp.ShildSlider.value });
    }
}
