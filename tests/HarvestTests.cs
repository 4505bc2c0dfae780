/*
 * Tests harvesting, where PickUpItemsHandler on the Eye (looking along +z, reach 10) passes what
 * it sees to AxeHandler and the UI panels. Each target sits 5 ahead and is told apart by its tag.
 * A yield shows up as a new child of spot, the ParentObject every target gets, while the item
 * template is parked at y = -50, away from the eye's line. Mouse and F presses step the engine
 * through Press, and the timed cases advance with Seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class HarvestTests
{
    readonly GameObject eye, item, spot;
    readonly PickUpItemsHandler pick;
    readonly AxeHandler axe;
    readonly PanelHandler panels;

    public HarvestTests()
    {
        // LoadingMining starts hidden and carries the Image whose fillAmount the mine test reads
        // as the progress bar.
        EngineHost.Reset();
        var ui = new GameObject("UI").AddComponent<UI_Handler>();
        panels = ui.gameObject.AddComponent<PanelHandler>();
        panels.LoadingMining = new GameObject("LoadingMining");
        panels.LoadingMining.AddComponent<Image>();
        panels.LoadingMining.SetActive(false);
        axe = new GameObject("Axe").AddComponent<AxeHandler>();
        axe.gameObject.AddComponent<Animator>();
        axe.UI_HandlerField = ui;
        eye = new GameObject("Eye");
        pick = eye.AddComponent<PickUpItemsHandler>();
        pick.Distance = 10;
        pick.AxeHandlerField = axe;
        item = new GameObject("Stone");
        item.transform.position = new Vector3(0, -50, 0);
        spot = new GameObject("Spot");
    }

    // A target 5 ahead of the eye, whose own object is the Object that hides.
    GameObject Target(string tag, bool sphere = false)
    {
        // The sphere variant is used by the timed ore, so its test can check that this particular
        // collider gets disabled.
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(0, 0, 5);
        if (sphere) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
        return go;
    }

    [Fact]
    public void AxeMiningYieldsTheItemOnTheLastClickAndLetsGo()
    {
        // Health 3 means three clicks. The first frame records the rock as LookItem, two clicks
        // yield nothing, and the third yields one item, hides the rock (its Object is itself) and
        // clears LookItem.
        var rock = Target("MineItems").AddComponent<ObjectHandler>();
        rock.Object = rock.gameObject; rock.ParentObject = spot; rock.Item = item; rock.Health = 3;
        EngineHost.Frame();
        Assert.Equal(rock.gameObject, axe.LookItem);
        Press(KeyCode.Mouse0); Press(KeyCode.Mouse0);
        Assert.Equal(0, spot.transform.childCount);
        Assert.True(rock.gameObject.activeSelf);
        Press(KeyCode.Mouse0);
        Assert.Equal(1, spot.transform.childCount);
        Assert.False(rock.gameObject.activeSelf);
        Assert.Null(axe.LookItem);
    }

    [Fact]
    public void TimedMiningYieldsTheItemOnceDefaultTimeAfterHealthIsGone()
    {
        var ore = Target("MineItemsByTime", true).AddComponent<MiningItemByTimeHandler>();
        // The first click disables the collider and records LookItemByTime, and the second, which
        // takes Health 2 to zero, clears it. The item appears between 0.8 and 1.1 s later, Vein is
        // hidden, and a further second brings no second item.
        ore.Object = new GameObject("Vein"); ore.ParentObject = spot; ore.Item = item; ore.Health = 2; ore.DefaultTime = 1;
        EngineHost.Frame();
        Press(KeyCode.Mouse0);
        Assert.False(ore.GetComponent<SphereCollider>().enabled);
        Assert.Equal(ore.gameObject, axe.LookItemByTime);
        Press(KeyCode.Mouse0);
        Assert.Null(axe.LookItemByTime);
        EngineHost.Seconds(0.8f);
        Assert.Equal(0, spot.transform.childCount);
        EngineHost.Seconds(0.3f);
        Assert.Equal(1, spot.transform.childCount);
        Assert.False(ore.Object.activeSelf);
        EngineHost.Seconds(1);
        Assert.Equal(1, spot.transform.childCount);
    }

    [Fact]
    public void MineFillsTheBarThenYieldsAndLookingAwayEmptiesIt()
    {
        var mine = Target("ObjectMine").AddComponent<MineObjectHandler>();
        mine.Object = new GameObject("Ore"); mine.ParentObject = spot; mine.Item = item; mine.DefaultTime = 1;
        // The wall at +x gives the ray something to hit once the eye turns right. Half a second
        // after F the bar is visible and between 0.4 and 0.7. Looking at the wall hides it and
        // resets the fill, and no item follows.
        new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(5, 0, 0);
        var bar = panels.LoadingMining.GetComponent<Image>();
        EngineHost.Frame();
        Press(KeyCode.F);
        EngineHost.Seconds(0.5f);
        Assert.True(panels.LoadingMining.activeSelf);
        Assert.InRange(bar.fillAmount, 0.4f, 0.7f);
        eye.transform.forward = Vector3.right;
        EngineHost.Frame();
        Assert.False(panels.LoadingMining.activeSelf);
        Assert.Equal(0, bar.fillAmount);
        EngineHost.Seconds(1);
        Assert.Equal(0, spot.transform.childCount);
        eye.transform.forward = Vector3.forward;
        // A second attempt looks straight up, at nothing, after F and also yields nothing. Only
        // the third attempt, held steady, yields once between 0.8 and 1.1 s, hides Ore and the
        // bar, and does not repeat.
        Press(KeyCode.F);
        eye.transform.forward = Vector3.up;
        EngineHost.Seconds(1.5f);
        Assert.Equal(0, spot.transform.childCount);

        eye.transform.forward = Vector3.forward;
        Press(KeyCode.F);
        EngineHost.Seconds(0.8f);
        Assert.Equal(0, spot.transform.childCount);
        EngineHost.Seconds(0.3f);
        Assert.Equal(1, spot.transform.childCount);
        Assert.False(mine.Object.activeSelf);
        Assert.False(panels.LoadingMining.activeSelf);
        EngineHost.Seconds(1);
        Assert.Equal(1, spot.transform.childCount);
    }

    [Fact]
    public void FarmlandPlacedGrowsAndYieldsOnlyWhenGrown()
    {
        // The builder holds a preview copy of the prefab at the eye, and the Ground collider 6
        // ahead is where it lands. After the two clicks the placed copy no longer has a parent.
        var builder = eye.AddComponent<Test_BuildingItem>();
        var prefab = new GameObject("FarmPrefab");
        var land = GameObject.CreatePrimitive(PrimitiveType.Cube);
        land.tag = "FarmLand";
        land.transform.SetParent(prefab.transform);
        land.AddComponent<TouchObject>();
        var farm = land.AddComponent<FarmLandHandler>();
        farm.Product = new GameObject("Wheat");
        farm.Product.transform.SetParent(land.transform);
        farm.Product.SetActive(false);
        farm.ParentObject = prefab; farm.Item = item; farm.DefaultTime = 1;
        prefab.transform.position = new Vector3(0, -50, 0);
        new GameObject("Ground") { tag = "Ground" }.AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 6);
        builder.Item = prefab; builder.parentObject = eye.transform; builder.Distance = 10; builder._activeFlag = true;
        EngineHost.Frame();
        var placed = builder.newObject;
        Press(KeyCode.Mouse0);
        Press(KeyCode.Mouse1);
        Assert.Null(placed.transform.parent);
        var product = placed.transform.GetChild(0).GetComponent<FarmLandHandler>().Product;

        // F before the product has grown changes nothing, so the land stays the only child. Once
        // grown after 1 s, F adds the yield as a second child of the placed copy and hides the
        // product, which shows again within 1.1 s.
        Press(KeyCode.F);
        Assert.Equal(1, placed.transform.childCount);
        EngineHost.Seconds(1);
        Assert.True(product.activeSelf);
        Press(KeyCode.F);
        Assert.Equal(2, placed.transform.childCount);
        Assert.False(product.activeSelf);
        EngineHost.Seconds(1.1f);
        Assert.True(product.activeSelf);
    }

    [Fact]
    public void EachFOnAGeneratorMakesOneItem()
    {
        // No Frame is needed first, because each Press steps the engine itself. Two presses give
        // two items.
        var gen = Target("GenerateItem").AddComponent<GenerateItemsHandler>();
        gen.ParentObject = spot; gen.Item = item;
        Press(KeyCode.F); Press(KeyCode.F);
        Assert.Equal(2, spot.transform.childCount);
    }
}
