/*
 * Singleton that runs the Tab and Escape navigation of the UI pages, keeping ActiveUI and pageUI
 * in step with the panels PanelHandler shows. Tab from gameplay hides every inventory panel, opens
 * the chooser and frees the cursor. Tab from the chooser, inventory or inventory-with-loot pages
 * closes those panels and locks the cursor again. Escape steps back from the farming or defence
 * page to the building menu, and from the building menu to gameplay. PanelHandler.instance must
 * exist before any key is handled.
 */
using System.Collections.Generic;
using UnityEngine;
using StarterAssets;

public class UI_Handler : MonoBehaviour
{
    public List<GameObject> inventoryPanels=new List<GameObject>();
    public GameObject LoadingMining;
    /// <summary>
    /// Assigned in Awake; later copies remove only their own component.
    /// </summary>
    public static UI_Handler instance { get; private set; }

    public bool ActiveUI=false;
    public StarterAssetsInputs starterAssetsInputs;
    public InventoryUIHandler InventoryUIHandlerField;
    public AccessibleInventory accessibleInventory;
    public PageUI pageUI;


    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Stops cursor movement from driving the camera look and unlocks the cursor so it can be used
    /// on panels.
    /// </summary>
    public void DeActivePlayerScript()
    {
        starterAssetsInputs.cursorInputForLook = false;
        starterAssetsInputs.cursorLocked = false;
        starterAssetsInputs.SetCursorState(false);
    }
    public void ActivePlayerScript()
    {
        starterAssetsInputs.cursorInputForLook = true;
        starterAssetsInputs.cursorLocked = true;
        starterAssetsInputs.SetCursorState(true);
    }

    public void DeActive()
    {
        ActiveUI = false;
    }
    public void Active()
    {
        ActiveUI = true;
    }
    
    /// <summary>
    /// Resets to the no-page state with the chooser hidden, but leaves the cursor as it is.
    /// </summary>
    public void SetDefaultData()
	{
        ActiveUI = false;
        pageUI = PageUI.________;
        PanelHandler.instance.ChoosePanel.SetActive(false);
	}
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            
            // Opening from gameplay works whatever pageUI holds, since only ActiveUI is checked.
            if (ActiveUI == false)
            {
                pageUI = PageUI.ChoosePanel;
                for (int i = 0; i < inventoryPanels.Count; i++)
                {
                    inventoryPanels[i].SetActive(false);
                }
                
                PanelHandler.instance.ChoosePanel.SetActive(true);
                
                DeActivePlayerScript();
                ActiveUI = true;
            }
            else if(ActiveUI==true&&pageUI==PageUI.ChoosePanel)
            {
                PanelHandler.instance.ChoosePanel.SetActive(false);
                ActivePlayerScript();
                ActiveUI = false;
                pageUI = PageUI.________;
            }
            else if (ActiveUI == true && pageUI == PageUI.Inventory)
            {
                PanelHandler.instance.Inventory.SetActive(false);
                ActivePlayerScript();
                ActiveUI = false;
                pageUI = PageUI.________;
            }
            else if (ActiveUI == true && pageUI == PageUI.InventoryAndLootBox)
            {
                PanelHandler.instance.Inventory.SetActive(false);
                PanelHandler.instance.lootBox.SetActive(false);
                ActivePlayerScript();
                ActiveUI = false;
                pageUI = PageUI.________;
            }

        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Farming and defence both step back to ChooseToBuilding, so a second Escape then
            // leaves the UI.
            if (ActiveUI == true && pageUI == PageUI.ChooseFarming)
            {
                PanelHandler.instance.ChooseMenu.SetActive(true);
                PanelHandler.instance.ChooseFarming.SetActive(false);
                pageUI = PageUI.ChooseToBuilding;
            }
            else if (ActiveUI == true && pageUI == PageUI.ChooseDefence)
            {
                PanelHandler.instance.ChooseMenu.SetActive(true);
                PanelHandler.instance.ChooseDefence.SetActive(false);
                pageUI = PageUI.ChooseToBuilding;
            }
            else if (ActiveUI == true && pageUI == PageUI.ChooseToBuilding)
            {

                // Closing from the building page returns to gameplay and locks the cursor again.
                ActiveUI = false;
                pageUI = PageUI.________;
                PanelHandler.instance.ChoosePanel.SetActive(false);
                PanelHandler.instance.ChooseBuilding.SetActive(false);

                ActivePlayerScript();
            }
        }


    }
}
