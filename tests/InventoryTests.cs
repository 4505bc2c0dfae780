/*
 * Tests the inventory through a full UI rig: a slot box template, UI_Handler with choose,
 * inventory and loot panels, body sliders, a six-position hotbar, a Player with an Inventory, and
 * an Eye pick-up handler with reach 10. Items come in through world pick-up or inv.AddItem. Tests
 * then check hotbar slot text, body sliders after eating, panel visibility, the cursor lock and
 * the Inventory.json written under persistentDataPath.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class InventoryTests
{
    readonly GameObject eye;
    readonly Inventory inv;
    readonly UI_Handler ui;
    readonly PanelHandler panels;
    readonly InventoryUIHandler panelUI;
    readonly AccessibleInventory hotbar;
    readonly BodySystemHandler body;
    readonly Transform lootContent;

    public InventoryTests()
    {
        EngineHost.Reset();
        // This box is the template whose copies fill hotbar positions, the inventory panel and the
        // loot content. Tests read a copy's InventorySlotItemHandler and DropItemInfoHandler.
        var box = new GameObject("SlotBox");
        box.AddComponent<DropItemInfoHandler>();
        var boxUI = box.AddComponent<InventorySlotItemHandler>();
        boxUI.ItemPicture = Child<RawImage>(box);
        boxUI.ValueText = Child<Text>(box);

        ui = new GameObject("UI").AddComponent<UI_Handler>();
        ui.starterAssetsInputs = ui.gameObject.AddComponent<StarterAssetsInputs>();
        panels = ui.gameObject.AddComponent<PanelHandler>();
        panels.ChoosePanel = Panel("Choose");
        panels.Inventory = Panel("Inventory");
        panels.lootBox = Panel("LootBox");
        lootContent = new GameObject("LootContent").transform;
        lootContent.SetParent(panels.lootBox.transform);
        panelUI = panels.Inventory.AddComponent<InventoryUIHandler>();
        panelUI.Parent = panels.Inventory.transform;
        panelUI.SlotInventoryBox = box;
        ui.InventoryUIHandlerField = panelUI;

        body = new GameObject("Body").AddComponent<BodySystemHandler>();
        body.SliderHunger = Child<Slider>(body.gameObject);
        body.SliderThirsty = Child<Slider>(body.gameObject);
        body.SliderBodyTemperature = Child<Slider>(body.gameObject);
        foreach (var s in new[] { body.SliderHunger, body.SliderThirsty, body.SliderBodyTemperature }) s.maxValue = 100;
        body.DefaultTime = 1000;

        hotbar = new GameObject("Hotbar").AddComponent<AccessibleInventory>();
        hotbar.bodySystemHandler = body;
        hotbar.SlotInventoryBox = box;
        hotbar.Parent = new List<Transform>();
        // Six positions, each with an InventorySlotItemUIHandler whose fill flag the eating test
        // checks. HotbarCount addresses them 1-based.
        for (int i = 0; i < 6; i++) hotbar.Parent.Add(Child<InventorySlotItemUIHandler>(hotbar.gameObject).transform);
        ui.accessibleInventory = hotbar;

        var player = new GameObject("Player").AddComponent<Player>();
        inv = player.gameObject.AddComponent<Inventory>();
        player.inventoryHandler = inv;

        eye = new GameObject("Eye");
        var pick = eye.AddComponent<PickUpItemsHandler>();
        pick.Distance = 10;
        pick.inventory = inv;
        EngineHost.Frame();
        // Hunger and thirst are set after the first frame, so every test starts them at 10
        // whatever that frame did.
        body.SliderHunger.value = body.SliderThirsty.value = 10;
    }

    static T Child<T>(GameObject parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }
    static GameObject Panel(string name) { var p = new GameObject(name); p.SetActive(false); return p; }

    /// <summary>
    /// Each value becomes its own SlotItem, and the count the UI shows is their sum, so Water(2, 3)
    /// reads "5". Only Wood and Stone are marked not eatable.
    /// </summary>
    static Slot NewSlot(TypeItems type, params int[] values)
    {
        var slot = new Slot { itemName = type.ToString(), imageName = type.ToString(), typeItems = type, texture = new Texture2D(1, 1),
            eatable = type is TypeItems.Wood or TypeItems.Stone ? TypeEatable.No : TypeEatable.Eatable };
        foreach (int v in values) slot.itemsList.Add(new SlotItem { value = v });
        return slot;
    }

    // A world item 3 ahead (+z) with its hidden preview canvas.
    static ItemCanvasHandler WorldItem(string tag, Slot slot)
    {
        var go = new GameObject(slot.itemName) { tag = tag };
        go.transform.position = new Vector3(0, 0, 3);
        go.AddComponent<BoxCollider>();
        var info = go.AddComponent<DropItemInfoHandler>();
        info.listSlots.Add(slot);
        info.parentItem = go;
        go.AddComponent<ItemsHandler>().BaseObject = go;
        var canvas = Child<ItemCanvasHandler>(go);
        canvas.ItemName = Child<TextMeshProUGUI>(canvas.gameObject);
        canvas.ItemCount = Child<TextMeshProUGUI>(canvas.gameObject);
        canvas.ItemPicture = Child<RawImage>(canvas.gameObject);
        canvas.gameObject.SetActive(false);
        info.UiCanvasItem = canvas.gameObject;
        return canvas;
    }

    /// <summary>
    /// Position is 1-based. It reads the value text of the box placed inside that hotbar position.
    /// </summary>
    string HotbarCount(int position) => hotbar.Parent[position - 1].GetChild(0).GetComponent<InventorySlotItemHandler>().ValueText.text;

    [Fact]
    public void LookingAtAnItemPreviewsItAndFPicksItUpStackingByType()
    {
        var water = NewSlot(TypeItems.Water, 2, 3);
        var canvas = WorldItem("Items", water);
        // The wall at +x is what a 90° yaw looks at, and a -90° pitch looks up at nothing. Both
        // hide the preview.
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(3, 0, 0);
        wall.AddComponent<BoxCollider>();
        EngineHost.Frame();
        Assert.True(canvas.gameObject.activeSelf);
        Assert.Equal(("Water", "5"), (canvas.ItemName.text, canvas.ItemCount.text));
        Assert.Same(water.texture, canvas.ItemPicture.texture);

        eye.transform.rotation = Quaternion.Euler(0, 90, 0);
        EngineHost.Frame();
        Assert.False(canvas.gameObject.activeSelf);
        eye.transform.rotation = Quaternion.identity;
        EngineHost.Frame();
        eye.transform.rotation = Quaternion.Euler(-90, 0, 0);
        EngineHost.Frame();
        Assert.False(canvas.gameObject.activeSelf);

        eye.transform.rotation = Quaternion.identity;
        // Picking up destroys the world object, which is why the test uses Unity's == null. Water
        // takes position 1 with "5". A second Water of 4 stacks into the same entry as "9". A
        // DroppedItems-tagged Meat also previews and is picked up, landing in position 2.
        Press(KeyCode.F);
        Assert.True(canvas == null);
        Assert.Equal(1, inv.accessiableInventory[0].accessibleInventoryIndex);
        Assert.Equal("5", HotbarCount(1));
        Assert.NotNull(hotbar.Parent[0].GetChild(0).GetComponent<InventorySlotItemHandler>().ItemPicture.texture);

        WorldItem("Items", NewSlot(TypeItems.Water, 4));
        Press(KeyCode.F);
        Assert.Single(inv.accessiableInventory);
        Assert.Equal("9", HotbarCount(1));

        var dropped = WorldItem("DroppedItems", NewSlot(TypeItems.Meat, 1));
        EngineHost.Frame();
        Assert.True(dropped.gameObject.activeSelf);
        Press(KeyCode.F);
        Assert.True(dropped == null);
        Assert.Equal("1", HotbarCount(2));
    }

    [Fact]
    public void HotbarKeysEatOneItemEachAndAnEmptiedSlotLeaves()
    {
        // Water holds two items in position 1, and Meat, Gandom and Zorat take 2 to 4. Each water
        // raises thirst by 20 (10, 30, 50). The emptied position loses its box and its fill flag,
        // and the three foods together add 33 to hunger.
        inv.AddItem(new List<Slot> { NewSlot(TypeItems.Water, 1, 1), NewSlot(TypeItems.Meat, 1), NewSlot(TypeItems.Gandom, 1), NewSlot(TypeItems.Zorat, 1) });
        Assert.Equal("2", HotbarCount(1));
        Press(KeyCode.Alpha1);
        Assert.Equal(30, body.SliderThirsty.value);
        Assert.Equal("1", HotbarCount(1));
        Press(KeyCode.Alpha1);
        Assert.Equal(50, body.SliderThirsty.value);
        Assert.Equal(0, hotbar.Parent[0].childCount);
        Assert.False(hotbar.Parent[0].GetComponent<InventorySlotItemUIHandler>().fill);
        Press(KeyCode.Alpha2);
        Press(KeyCode.Alpha3);
        Press(KeyCode.Alpha4);
        Assert.Equal(10 + 15 + 8 + 10, body.SliderHunger.value);
        Assert.Empty(inv.accessiableInventory);

        // The save follows the last change: nothing left in the hotbar.
        var saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "Inventory.json")));
        Assert.Equal(0, saved.RootElement.GetProperty("accessiableInventory").GetArrayLength());
    }

    [Fact]
    public void NonEatableItemAndEmptyPositionStay()
    {
        // Wood at 1 and Stone at 3 cannot be eaten, and position 4 is empty, so no count or slider
        // moves. The Water at 2 is never pressed.
        inv.AddItem(new List<Slot> { NewSlot(TypeItems.Wood, 1), NewSlot(TypeItems.Water, 1), NewSlot(TypeItems.Stone, 1) });
        Press(KeyCode.Alpha1);
        Press(KeyCode.Alpha3);
        Press(KeyCode.Alpha4);
        Assert.Equal(("1", "1"), (HotbarCount(1), HotbarCount(3)));
        Assert.Equal((10f, 10f), (body.SliderHunger.value, body.SliderThirsty.value));
    }

    [Fact]
    public void ANewTypeTakesTheFirstFreePositionAndTheSavedFileHoldsIt()
    {
        // Eating the single Water frees position 1. Both Gold slots then stack into one entry that
        // takes that first free position as "8", while Meat keeps position 2.
        inv.AddItem(new List<Slot> { NewSlot(TypeItems.Water, 1), NewSlot(TypeItems.Meat, 2) });
        Press(KeyCode.Alpha1);
        inv.AddItem(new List<Slot> { NewSlot(TypeItems.Gold, 7), NewSlot(TypeItems.Gold, 1) });
        Assert.Equal("8", HotbarCount(1));
        Assert.Equal("2", HotbarCount(2));
        Assert.NotEqual(inv.accessiableInventory[0].slotID, inv.accessiableInventory[1].slotID);

        // In the saved list Meat is entry 0 and Gold entry 1, with its position and first item
        // value 7.
        var saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "Inventory.json"))).RootElement;
        var gold = saved.GetProperty("accessiableInventory")[1];
        Assert.Equal(("Gold", 1, 7), (gold.GetProperty("itemName").GetString(), gold.GetProperty("accessibleInventoryIndex").GetInt32(),
            gold.GetProperty("itemsList")[0].GetProperty("value").GetInt32()));
    }

    [Fact]
    public void TheSeventhTypeGoesToTheInventoryPanelWhichTabCloses()
    {
        var slots = new List<Slot>();
        // Six types fill every hotbar position, so the seventh, Iron, goes to the inventory panel.
        foreach (TypeItems t in new[] { TypeItems.Gold, TypeItems.Wood, TypeItems.Meat, TypeItems.Gandom, TypeItems.Zorat, TypeItems.Water, TypeItems.Iron })
            slots.Add(NewSlot(t, 3));
        inv.AddItem(slots);
        Assert.Equal(6, inv.accessiableInventory.Count);
        Assert.All(hotbar.Parent, p => Assert.Equal(1, p.childCount));

        // Tab opens the choose panel, and choosing the inventory closes it after a frame, showing
        // the single Iron box with "3". A second Tab closes the inventory and locks the cursor
        // again.
        Press(KeyCode.Tab);
        Assert.True(panels.ChoosePanel.activeSelf);
        panels.CloseChoosePanel(panels.Inventory);
        EngineHost.Frame();
        Assert.False(panels.ChoosePanel.activeSelf);
        Assert.Equal(1, panelUI.Parent.childCount);
        var shown = panelUI.Parent.GetChild(0).GetComponent<InventorySlotItemHandler>();
        Assert.Equal("3", shown.ValueText.text);
        Assert.Equal(TypeItems.Iron, shown.GetComponent<DropItemInfoHandler>().listSlots[0].typeItems);

        Press(KeyCode.Tab);
        Assert.False(panels.Inventory.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void FOnALootBoxOpensItWithItsItemsAndTabClosesBoth()
    {
        var go = new GameObject("Box") { tag = "LootBox" };
        go.transform.position = new Vector3(0, 0, 3);
        go.AddComponent<BoxCollider>();
        var loot = go.AddComponent<LootBoxHandler>();
        loot.Parent = lootContent;
        loot.listSlots.Add(NewSlot(TypeItems.Iron, 2, 2));
        loot.listSlots.Add(NewSlot(TypeItems.Stone, 1));
        // F on the box 3 ahead opens the loot and inventory panels, sets the InventoryAndLootBox
        // page and unlocks the cursor. Loot content gets one box per slot, with Iron's 2 + 2 shown
        // as "4".
        Press(KeyCode.F);
        Assert.True(panels.lootBox.activeSelf && panels.Inventory.activeSelf && loot._flagActiveUiLootBox && ui.ActiveUI);
        Assert.Equal(PageUI.InventoryAndLootBox, ui.pageUI);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(2, lootContent.childCount);
        Assert.Equal("4", lootContent.GetChild(0).GetComponent<InventorySlotItemHandler>().ValueText.text);

        // A second F clears the loot box flag but leaves its panel open, and only Tab closes both
        // panels and clears ActiveUI.
        Press(KeyCode.F);
        Assert.False(loot._flagActiveUiLootBox);
        Assert.True(panels.lootBox.activeSelf);

        Press(KeyCode.Tab);
        Assert.False(panels.lootBox.activeSelf || panels.Inventory.activeSelf || ui.ActiveUI);
    }
}
