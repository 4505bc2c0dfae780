/*
 * Tests the tower-defence tower handler and inventory: selecting by click, upgrading at cost plus
 * 20 percent, the last-model limit, and deleting with a refund. The constructor makes a main
 * camera, fixes the mouse position and adds a TD_TowerManager and a TD_Inventory on one object.
 * Tower registers a tagged tower with the manager and gives it a cost and a full slot. Private
 * fields are set with Scene.Set and read back with Get.
 */
using System.Collections.Generic;
using System.Reflection;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class TowerDefenceTests : LoggedSceneTests
{
    readonly TD_Inventory inv;
    readonly TD_TowerManager manager;

    public TowerDefenceTests()
    {
        var cam = new GameObject("Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        // A fixed mouse position gives the click test a known screen point.
        Input.mousePosition = new Vector3(960, 540, 0);
        manager = new GameObject("Manager").AddComponent<TD_TowerManager>();
        inv = manager.gameObject.AddComponent<TD_Inventory>();
    }

    /// <summary>
    /// Reads a non-public instance field by reflection, the counterpart of Scene.Set.
    /// </summary>
    static T Get<T>(object o, string field) =>
        (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    // A tower costing 100 Gold and 50 Oil, at level 1 of `levels` models, on its own slot.
    TD_ObjectHandler Tower(float x, int levels = 3)
    {
        var go = new GameObject("Tower") { tag = "ObjectArmy" };
        go.transform.position = new Vector3(x, 0, 5);
        go.AddComponent<BoxCollider>();
        var t = go.AddComponent<TD_ObjectHandler>();
        Set(t, "canvasPanel", new GameObject("Panel"));
        Set(t, "itemPicture", new GameObject().AddComponent<RawImage>());
        Set(t, "nameItemText", new GameObject().AddComponent<RTLTextMeshPro>());
        Set(t, "nameItem", "Cannon");
        Set(t, "texture", new Texture2D(2, 2));
        var models = new List<GameObject>();
        // Only the first model starts active, matching level 1.
        for (int i = 0; i < levels; i++) { models.Add(new GameObject("Level" + i)); models[i].SetActive(i == 0); }
        Set(t, "listItemLevels", models);
        var slot = new GameObject("Slot").AddComponent<TD_BaseTower>();
        slot.isFull = true;
        manager.AddObject(go);
        // Registers the tower with the manager, then gives it its 100 Gold / 50 Oil cost and its
        // slot.
        t.AddValue(new List<TD_SlotValue> { new TD_SlotValue { item = TD_ItemsType.Gold, value = 100 }, new TD_SlotValue { item = TD_ItemsType.Oil, value = 50 } }, slot.gameObject);
        return t;
    }

    static GameObject Panel(TD_ObjectHandler t) => Get<GameObject>(t, "canvasPanel");

    [Fact]
    public void StartShowsNameAndPictureAndAClickSelectsTheTowerAndOpensOnlyItsPanel()
    {
        var a = Tower(0);
        var b = Tower(3);
        // Panel a is hidden first, so an open panel after the click proves the click opened it.
        Panel(a).SetActive(false);
        // One frame runs the towers' startup, which fills the name text and picture that are
        // checked next.
        EngineHost.Frame();
        Assert.Equal("Cannon", Get<RTLTextMeshPro>(a, "nameItemText").text);
        Assert.Same(Get<Texture2D>(a, "texture"), Get<RawImage>(a, "itemPicture").texture);
        // Tower a at x = 0 is straight ahead of the camera at the origin; b at x = 3 is off to the
        // side.
        Press(KeyCode.Mouse0);
        Assert.Equal(a.gameObject, manager.GetSlot());
        Assert.True(Panel(a).activeSelf);
        Assert.False(Panel(b).activeSelf);
    }

    [Fact]
    public void UpgradeSpendsCostPlusTwentyPercentAndShowsTheNextModel()
    {
        var t = Tower(0);
        var other = Tower(3);
        inv.AddValue(TD_ItemsType.Gold, 200);
        inv.AddValue(TD_ItemsType.Oil, 100);
        // Cost plus 20 percent: Gold 100 × 1.2 = 120, so 200 → 80; Oil 50 × 1.2 = 60, so 100 → 40.
        t.UpgradeItem();
        Assert.Equal(80, inv.CheckValueItem(TD_ItemsType.Gold), 3);
        Assert.Equal(40, inv.CheckValueItem(TD_ItemsType.Oil), 3);
        Assert.Equal(2, Get<int>(t, "levelItem"));
        var models = Get<List<GameObject>>(t, "listItemLevels");
        // Level 2 shows only the second of three models.
        Assert.Equal(new[] { false, true, false }, models.ConvertAll(m => m.activeSelf));
        Assert.False(Panel(t).activeSelf);
        Assert.False(Panel(other).activeSelf);
    }

    [Fact]
    public void UpgradeWithoutEnoughLogsAndSpendsNothingAndTheFailedTryDoesNotCountLater()
    {
        var t = Tower(0);
        inv.AddValue(TD_ItemsType.Gold, 90);
        inv.AddValue(TD_ItemsType.Oil, 100);
        // 90 Gold is below the 120 needed, so nothing is spent, the level stays 1 and a log line
        // is written.
        t.UpgradeItem();
        Assert.Contains(("You dont have enough resources to buy this item Upgrade", LogType.Log), Logs);
        Assert.Equal(90, inv.Gold);
        Assert.Equal(100, inv.Oil);
        Assert.Equal(1, Get<int>(t, "levelItem"));
        inv.AddValue(TD_ItemsType.Gold, 150);
        // 90 + 150 = 240 covers the 120, so the earlier failed try does not block this upgrade.
        t.UpgradeItem();
        Assert.Equal(2, Get<int>(t, "levelItem"));
    }

    [Fact]
    public void UpgradeAtTheLastModelGoesNoHigher()
    {
        var t = Tower(0, 2);
        inv.AddValue(TD_ItemsType.Gold, 1000);
        inv.AddValue(TD_ItemsType.Oil, 1000);
        t.UpgradeItem();
        // With two models the second upgrade goes no higher, and Gold stays at 1000 - 120 = 880,
        // so it spends nothing.
        t.UpgradeItem();
        Assert.Equal(2, Get<int>(t, "levelItem"));
        Assert.Equal(880, inv.Gold, 3);
        Assert.True(Get<List<GameObject>>(t, "listItemLevels")[1].activeSelf);
    }

    [Fact]
    public void DeleteRefundsThePercentFreesTheSlotAndRemovesOnlyThatTower()
    {
        var a = Tower(0);
        var b = Tower(3);
        var slot = Get<GameObject>(b, "slot").GetComponent<TD_BaseTower>();
        var gone = b.gameObject;
        // A 50 percent refund of the 100 / 50 cost adds 50 Gold and 25 Oil, frees the slot and
        // drops only b from the manager's list.
        b.DeleteObject(50);
        Assert.Equal(50, inv.Gold, 3);
        Assert.Equal(25, inv.Oil, 3);
        Assert.False(slot.isFull);
        Assert.Equal(new List<GameObject> { a.gameObject }, manager.GetListOfObject());
        // Destruction completes after a frame, and only then does b's object compare equal to
        // null.
        EngineHost.Frame();
        Assert.True(gone == null);
        Assert.True(a != null);
    }
}
