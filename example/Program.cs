// The survival player's scene built from the project's own components: pick a water up with F, drink it with 1.
using System;
using System.Collections.Generic;
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Puts a new GameObject named after T under parent and returns the one component added to it.
    /// </summary>
    static T Child<T>(GameObject parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Holds the key through one EngineHost.Frame call and releases it for the next, so the press
    /// lasts exactly one frame.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        EngineHost.Frame();
        Input.SetKey(key, false);
        EngineHost.Frame();
    }

    static void Main()
    {
        EngineHost.Reset();
        // What the scripts log is printed once, through the log event; the stand-in's own echo is muted.
        var output = Console.Out;
        // The handler below writes to output, the writer captured on the line above, so script
        // logs and result lines still reach the console.
        Console.SetOut(System.IO.TextWriter.Null);
        Application.logMessageReceived += (message, stackTrace, type) => output.WriteLine("  log: " + message);

        var ui = new GameObject("UI").AddComponent<UI_Handler>();
        // UI_Handler is the object that Inventory.AddItem reaches through UI_Handler.instance, and
        // it needs these inputs and the panels beside it.
        ui.starterAssetsInputs = ui.gameObject.AddComponent<StarterAssetsInputs>();
        var panels = ui.gameObject.AddComponent<PanelHandler>();
        panels.ChoosePanel = new GameObject("ChoosePanel");
        panels.ChoosePanel.SetActive(false);

        // Body meters and health.
        var body = new GameObject("BodySystem").AddComponent<BodySystemHandler>();
        body.SliderHunger = Child<Slider>(body.gameObject);
        body.SliderThirsty = Child<Slider>(body.gameObject);
        body.SliderBodyTemperature = Child<Slider>(body.gameObject);
        // The Slider value setter clamps to minValue..maxValue, so with the default maxValue of 1
        // any meter value would read at most 1.
        foreach (var slider in new[] { body.SliderHunger, body.SliderThirsty, body.SliderBodyTemperature }) slider.maxValue = 100;
        body.DefaultTime = 30;
        var health = new GameObject("Health").AddComponent<PlayerHealthHandler>();
        health.HealthSlider = Child<Slider>(health.gameObject);
        health.PanelHandlerField = panels;
        body.PlayerHealthHandlerField = health;

        // The hotbar: six positions and the slot box prefab.
        var box = new GameObject("SlotInventoryBox");
        // InventoryUIHandler.AddBox reads DropItemInfoHandler and InventorySlotItemHandler on each
        // copy of this prefab, so both must be on it.
        box.AddComponent<DropItemInfoHandler>();
        var boxUI = box.AddComponent<InventorySlotItemHandler>();
        boxUI.ItemPicture = Child<RawImage>(box);
        boxUI.ValueText = Child<Text>(box);
        var hotbar = new GameObject("Hotbar").AddComponent<AccessibleInventory>();
        hotbar.bodySystemHandler = body;
        hotbar.SlotInventoryBox = box;
        hotbar.Parent = new List<Transform>();
        // Six positions match the hotbar limit in Inventory.AddItem, where an index above 6 sends
        // a slot to the rest of the inventory. Parent[0] is read at the end as position 1.
        for (int i = 0; i < 6; i++) hotbar.Parent.Add(Child<InventorySlotItemUIHandler>(hotbar.gameObject).transform);
        // Inventory.AddItem calls LoadInventory through ui.accessibleInventory after every pickup,
        // so this link must be set before F is pressed.
        ui.accessibleInventory = hotbar;

        // The player with its inventory, and its camera.
        var player = new GameObject("Player").AddComponent<Player>();
        // Player's Awake sets Player.instance, which InventoryUIHandler.LoadInventory reads.
        player.inventoryHandler = player.gameObject.AddComponent<Inventory>();
        // Camera.main returns only an enabled Camera tagged MainCamera, so the tag is needed for
        // that lookup to find this one.
        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var pick = camera.AddComponent<PickUpItemsHandler>();
        // The water is placed 2 m ahead, inside this Distance of 5.
        pick.Distance = 5;
        pick.inventory = player.inventoryHandler;

        // A water bottle 2 m ahead with its slot and preview canvas.
        var water = new GameObject("Water") { tag = "Items" };
        water.transform.position = new Vector3(0, 0, 2);
        water.AddComponent<BoxCollider>();
        // Traced through AddItem with an empty inventory: no slot of type Water exists, so this
        // one gets slotID 1 and the first free position, 1, and goes on the hotbar.
        var slot = new Slot { itemName = "Water", imageName = "Water", typeItems = TypeItems.Water, eatable = TypeEatable.Eatable };
        // A single item of value 1, so the summed count is 1.
        slot.itemsList.Add(new SlotItem { value = 1 });
        var info = water.AddComponent<DropItemInfoHandler>();
        info.listSlots.Add(slot);
        // parentItem is what goes when the item is taken. Unity's == then reports a destroyed
        // object as null, which the water != null check reads.
        info.parentItem = water;
        // ItemsHandler.DeActiveCanvas looks up DropItemInfoHandler on its own object, so both sit
        // on the water.
        water.AddComponent<ItemsHandler>().BaseObject = water;
        var canvas = Child<ItemCanvasHandler>(water);
        canvas.ItemName = Child<TextMeshProUGUI>(canvas.gameObject);
        canvas.ItemCount = Child<TextMeshProUGUI>(canvas.gameObject);
        canvas.ItemPicture = Child<RawImage>(canvas.gameObject);
        // The preview starts hidden. DropItemInfoHandler.ActiveCanvas turns it on.
        canvas.gameObject.SetActive(false);
        info.UiCanvasItem = canvas.gameObject;

        // An idle frame before the first print, so what looking at the water sets in the preview
        // shows in the next line.
        EngineHost.Frame();
        output.WriteLine("Looking at: " + canvas.ItemName.text + " x" + canvas.ItemCount.text + ", preview shown: " + canvas.gameObject.activeSelf);
        output.WriteLine("Thirst before: " + body.SliderThirsty.value);
        output.WriteLine("F (pick up):");
        Press(KeyCode.F);
        output.WriteLine("Water in the world: " + (water != null) + ", hotbar position 1 shows " + hotbar.Parent[0].GetChild(0).GetComponent<InventorySlotItemHandler>().ValueText.text);
        output.WriteLine("1 (drink):");
        Press(KeyCode.Alpha1);
        // RemoveAccessiableSlotItem drops a hotbar slot once its itemsList count is at or below
        // count, so a slot whose one item was drunk leaves this list.
        output.WriteLine("Thirst after: " + body.SliderThirsty.value + ", hotbar slots left: " + player.inventoryHandler.accessiableInventory.Count);
    }
}
