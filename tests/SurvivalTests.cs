/*
 * Drives the survival game's menu, building, harvesting and body-meter components through a
 * simulated engine host, pressing keys and advancing frames or seconds, then checks panel states,
 * cursor lock, colours, logs and slider values. SurvivalTests fills its UI_Handler and
 * PanelHandler fields through Menus, and several tests call Menus first so that every panel exists
 * and starts hidden. Box gives each test tagged colliders to act as ground, obstacles, trees or
 * harvestable objects.
 */
using System.Linq;
using StarterAssets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;
using static Xunit.Assert;
using static Scene;

/// <summary>
/// Base for scene tests that need tagged, positioned box colliders on top of the logging scene
/// fixture.
/// </summary>
public abstract class SceneTests : LoggedSceneTests
{
    /// <summary>
    /// Sets the GameObject's tag and world position after adding the collider, so callers only
    /// choose the tag and place.
    /// </summary>
    protected static GameObject Box(string tag, Vector3 at) { var b = Add<BoxCollider>(tag).gameObject; b.tag = tag; b.transform.position = at; return b; }
}

public class SurvivalTests : SceneTests
{
    UI_Handler ui; PanelHandler ph; GameObject over;
    /// <summary>
    /// Creates an inactive GameObject, so each panel starts hidden and any panel the tests later
    /// find active was opened by the code under test.
    /// </summary>
    static GameObject Off() { var g = new GameObject(); g.SetActive(false); return g; }
    /// <summary>
    /// Checks the global cursor lock state: Locked when on is true, None otherwise.
    /// </summary>
    static void Locked(bool on) => Equal(on ? CursorLockMode.Locked : CursorLockMode.None, Cursor.lockState);

    void Menus()
    {
        ui = Add<UI_Handler>();
        ph = ui.gameObject.AddComponent<PanelHandler>();
        ui.starterAssetsInputs = Add<StarterAssetsInputs>();
        ph.ChoosePanel = Off(); ph.ChooseMenu = Off(); ph.Inventory = Off();
        ph.listAllPanels.AddRange(new[] { ph.ChooseBuilding = Off(), ph.ChooseFarming = Off(), ph.ChooseDefence = Off() });
        // GameOverPanel is a non-public instance field, so it is set through reflection, and the
        // same object is kept in over for the game-over checks.
        Set(ph, "GameOverPanel", over = Off());
        ph.FarmingItems = Off(); ph.LoadingMining = Off(); ph.gunGeneatorPanel = Off();
    }

    [Fact]
    public void TabTogglesMenuEscapeStepsBack()
    {
        Menus();
        // One Tab press opens the choose panel, marks the UI active and turns off mouse look, and
        // a second press must undo all three and lock the cursor again.
        Press(KeyCode.Tab);
        True(ph.ChoosePanel.activeSelf && ui.ActiveUI && !ui.starterAssetsInputs.cursorInputForLook);
        Locked(false);
        Press(KeyCode.Tab);
        False(ph.ChoosePanel.activeSelf || ui.ActiveUI || !ui.starterAssetsInputs.cursorLocked);
        Locked(true);
        // Reopens the menu so that OpenBuilding starts from the choose panel, which it must hide.
        Press(KeyCode.Tab);
        ph.OpenBuilding(ph.ChooseBuilding);
        True(ph.ChooseBuilding.activeSelf && !ph.ChoosePanel.activeSelf);
        foreach (var p in new[] { ph.ChooseFarming, ph.ChooseDefence })
        {
            if (p == ph.ChooseFarming) ph.OpenFamingPanel(p); else ph.OpenDefence(p);
            True(p.activeSelf && !ph.ChooseMenu.activeSelf);
            // Escape from a farming or defence sub-panel only steps back to the choose menu, so
            // the UI stays active.
            Press(KeyCode.Escape);
            True(!p.activeSelf && ph.ChooseMenu.activeSelf && ui.ActiveUI);
        }
        // A second Escape, now at the building panel, closes the menu system and gives the cursor
        // back to the player.
        Press(KeyCode.Escape);
        False(ph.ChooseBuilding.activeSelf || ui.ActiveUI);
        Locked(true);
        // Closing all building panels from inside a sub-panel also returns to the choose menu
        // rather than leaving nothing open.
        ph.OpenFamingPanel(ph.ChooseFarming); ph.CloseeAllPanelsInBuildingSystem();
        True(!ph.ChooseFarming.activeSelf && ph.ChooseMenu.activeSelf);
    }

    [Fact]
    public void PanelsByValueAndClosePanelEscape()
    {
        Menus();
        // The order here must match the Panels enum values 0 to 3, because each loop pass casts i
        // to Panels and expects exactly all[i] to open.
        var all = new[] { over, ph.FarmingItems, ph.LoadingMining, ph.gunGeneatorPanel };
        for (int i = 0; i < 4; i++)
        {
            ph.OpenPanel((Panels)i);
            Equal(new[] { all[i] }, all.Where(p => p.activeSelf));
            ph.ClosePanel((Panels)i);
            DoesNotContain(all, p => p.activeSelf);
        }
        ph.OpenPanel(ph.Inventory);
        var c = Add<ClosePanel>();
        c.panel = ph.Inventory; c.uiHandler = ui;
        // Unlocks the cursor first, so the Locked(true) check after Escape proves that ClosePanel
        // locks it again.
        ui.starterAssetsInputs.SetCursorState(false);
        Press(KeyCode.Escape);
        False(ph.Inventory.activeSelf);
        Locked(true);
    }

    [Fact]
    public void BuildPreviewBlocksTurnsPlacesCancels()
    {
        Menus();
        Press(KeyCode.Tab); ph.OpenBuilding(ph.ChooseBuilding);
        // The ground is a 20×1×20 box centred at y = -0.5, so its top face lies at y = 0 and the
        // preview should settle at the origin.
        Box("Ground", Vector3.down / 2).GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        var prefab = new GameObject();
        var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.SetParent(prefab.transform);
        cube.AddComponent<TouchObject>();
        cube.GetComponent<Renderer>().material.SetColor("_BaseColor", Color.blue);
        // Moves the prefab far from the scene, so only the spawned preview can touch the ground or
        // the rock.
        prefab.transform.position = Vector3.one * 99;
        var b = Add<Test_BuildingItem>();
        b.Distance = 20; b.parentObject = new GameObject().transform;
        // The builder sits 5 units up looking straight down with a reach of 20, so its view meets
        // the ground top at (0, 0, 0).
        b.transform.position = Vector3.up * 5; b.transform.forward = Vector3.down;
        b.ActiveBuildingSystem(prefab);
        False(ph.ChoosePanel.activeSelf || ph.ChooseBuilding.activeSelf || ui.ActiveUI);
        Locked(true);
        // Two frames let the builder spawn the preview and then place and colour it.
        Frame(2);
        var first = b.newObject;
        var t = first.transform.GetChild(0);
        Color Col() => t.GetComponent<Renderer>().material.GetColor("_BaseColor");
        Near(Vector3.zero, first.transform.position);
        Equal(Color.green, Col());
        // A unit box centred at (0.5, 0.5, 0.5) overlaps the preview at the origin, which must
        // turn it red and block placement.
        var rock = Box("Untagged", Vector3.one / 2);
        Frame(2);
        Equal(Color.red, Col());
        // Clicking while blocked must leave the preview in place and log the refusal instead.
        Press(KeyCode.Mouse0);
        Contains(Logs, l => l.msg == "Cannot place here!");
        // Moves the rock well out of reach, so the next click can place the preview.
        rock.transform.position = Vector3.one * 50;
        Press(KeyCode.Q); Press(KeyCode.Q); Press(KeyCode.E);
        Equal(45, t.localEulerAngles.y, 2);
        Press(KeyCode.Mouse0);
        // A placed object is detached from the builder's parent and gets back the prefab's blue
        // colour, and a fresh preview replaces it.
        True(first.transform.parent == null && Col() == Color.blue);
        var next = b.newObject;
        True(next && next != first);
        // Right-click cancels: the current preview is destroyed, and the two frames let the
        // destroy complete before the null and child-count checks.
        Press(KeyCode.Mouse1); Frame(2);
        True(next == null && b.parentObject.childCount == 0);
    }

    [Fact]
    public void AxeContactsFellTheTree()
    {
        var axe = Add<AxeHandler>();
        var ui = axe.UI_HandlerField = Add<UI_Handler>();
        var anim = axe.gameObject.AddComponent<Animator>();
        axe.HeadAxe = Box("Axe", Vector3.zero);
        // Starts with the axe's collider off, so the tree is touched only during Swing.
        axe.DeActiveCollider();
        var tree = Box("Untagged", Vector3.right).AddComponent<TreeHandler>();
        tree.GetComponent<BoxCollider>().isTrigger = true;
        tree.Tree = new GameObject(); tree.ParentTree = new GameObject(); tree.Wood = new GameObject(); tree.Health = 2;
        // While a UI is open the click must not start the swing animation.
        ui.ActiveUI = true;
        Press(KeyCode.Mouse0);
        Null(anim.state);
        ui.ActiveUI = false;
        Press(KeyCode.Mouse0);
        Equal("AxeAnimation", anim.state);
        // Turns the axe collider on for n frames, then off for one frame, so each call is a single
        // separate contact.
        void Swing(int n) { axe.ActiveCollider(); Frame(n); axe.DeActiveCollider(); Frame(); }
        // One frame of trigger contact costs the tree one health point (2 to 1) but leaves it
        // standing.
        Swing(1);
        True(tree.Health == 1 && tree.Tree.activeSelf);
        // With the tree's collider solid instead of a trigger, a five-frame swing must fell it:
        // the tree model is hidden and one object is placed under ParentTree.
        tree.GetComponent<BoxCollider>().isTrigger = false;
        Swing(5);
        False(tree.Tree.activeSelf);
        Equal(1, tree.ParentTree.transform.childCount);
    }

    [Fact]
    public void HoldFHarvestsOnceLetGoRestarts()
    {
        var eye = Add<PickUpItemsHandler>();
        eye.Distance = 10;
        Box("Untagged", Vector3.right * 5);
        var a = Box("AliveObject", Vector3.forward * 5).AddComponent<AliveObjectHandler>();
        a.Object = new GameObject(); a.ParentObject = new GameObject(); a.Item = new GameObject(); a.DefaultTime = 2;
        var bar = Add<Image>();
        // The bar starts empty and is shown through MiningLoading, and DefaultTime = 2 means a
        // full harvest needs 2 seconds of holding F.
        bar.fillAmount = 0; a.MiningLoading = bar.gameObject;
        // Holding F on the object 5 units ahead for 1 of the 2 seconds fills the bar to 1 / 2 =
        // 0.5.
        Input.SetKey(KeyCode.F, true); Seconds(1);
        Equal(.5f, bar.fillAmount, 2);
        // Letting go of F resets the fill and hides the bar, so progress does not carry over.
        Input.SetKey(KeyCode.F, false); Frame();
        False(bar.fillAmount > 0 || bar.gameObject.activeSelf);
        Input.SetKey(KeyCode.F, true); Seconds(1.5f);
        True(a.Object.activeSelf && bar.gameObject.activeSelf);
        // Turning to the untagged box 5 units to the right while F is still held must also reset
        // the fill.
        eye.transform.forward = Vector3.right; Frame();
        Equal(0, bar.fillAmount);
        // After that reset, 1.9 seconds of renewed holding is still short of the 2-second
        // DefaultTime, so the object survives.
        eye.transform.forward = Vector3.forward; Seconds(1.9f);
        True(a.Object.activeSelf);
        eye.transform.forward = Vector3.up; Seconds(1); // looking at nothing stops it too
        True(a.Object.activeSelf);
        eye.transform.forward = Vector3.forward;
        // Only an unbroken 2.5-second hold, above the 2 seconds needed, harvests the object: it is
        // hidden and exactly one item is added under ParentObject.
        Seconds(2.5f);
        False(a.Object.activeSelf);
        Equal(1, a.ParentObject.transform.childCount);
    }

    [Fact]
    public void LowMeterDrainsHealthToGameOver()
    {
        Menus();
        var body = Add<BodySystemHandler>();
        var fpc = body.gameObject.AddComponent<FirstPersonController>();
        var hp = body.PlayerHealthHandlerField = body.gameObject.AddComponent<PlayerHealthHandler>();
        hp.PanelHandlerField = ph;
        Slider S() { var s = Add<Slider>(); s.maxValue = 100; return s; }
        Slider h = body.SliderHunger = S(), t = body.SliderThirsty = S(), c = body.SliderBodyTemperature = S();
        // DefaultTime = 1 sets the meter interval that the 1-second drain check below relies on.
        hp.HealthSlider = S(); hp.ShildSlider = S(); body.DefaultTime = 1;
        Frame();
        float h0 = h.value, t0 = t.value, c0 = c.value;
        // After the first frame the three meters start at random values, checked only against
        // these ranges.
        InRange(h0, 35, 69); InRange(t0, 45, 69); InRange(c0, 50, 69);
        Seconds(1);
        // Each meter drops by 2 after one second.
        Equal(new[] { h0 - 2, t0 - 2, c0 - 2 }, new[] { h.value, t.value, c.value });
        // A thirst of 6 does not yet hurt health.
        t.value = 6; Seconds(.5f);
        Equal(100, hp.Health);
        // Once thirst is 5, a second later health has dropped by 1 to 99.
        t.value = 5; Seconds(1);
        Equal(99, hp.HealthSlider.value, 2);
        // Setting health just above zero and letting it drain must show the game-over panel and
        // disable the first-person controller.
        hp.Health = .5f; Seconds(.6f);
        True(over.activeSelf && !fpc.enabled);
        body.AddHunger(10); body.AddThirsty(10); body.AddBodyTemperature(10); hp.DamageShield(30);
        // h0 + 4 is h0 less three drops of 2 plus the 10 added, thirst 11 is 5 less two drops of 2
        // plus 10, and the shield reads 100 - 30 = 70.
        Equal(new[] { h0 + 4, 11, c0 + 4, 70 }, new[] { h.value, t.value, c.value, hp.ShildSlider.value });
    }
}
