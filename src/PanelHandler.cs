/*
 * Scene-wide singleton that holds references to UI panels and shows or hides them, either from a
 * GameObject passed in (as from UI button events) or from a Panels value. Several open methods
 * also hide the chooser or menu panel they were opened from. They then record the new page in
 * UI_Handler.instance.pageUI, which UI_Handler's Tab and Escape handling reads to decide what to
 * close. The inventory path also reloads the inventory contents before the page is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; any later copy removes only its own component, so the first instance
    /// stays in place.
    /// </summary>
    public static PanelHandler instance { get; private set; }
    [SerializeField] GameObject GameOverPanel;
    public GameObject FarmingItems;
    public GameObject Inventory;
    public GameObject lootBox;
    public GameObject chooseUIPanel;
    public GameObject LoadingMining;
    public GameObject gunGeneatorPanel;
    public GameObject ChoosePanel;

    public GameObject ChooseBuilding;
    public GameObject ChooseMenu;
    public GameObject ChooseFarming;
    public GameObject ChooseDefence;
    public GameObject ChooseHouse;
    /// <summary>
    /// Panels hidden together by CloseeAllPanelsInBuildingSystem before the menu is shown again.
    /// </summary>
    public List<GameObject> listAllPanels = new List<GameObject>();

    public UI_Handler ui_HandlerFiled;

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

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CloseChoosePanel(GameObject panel)
    {
        panel.SetActive(true);
        ChoosePanel.SetActive(false);
        // The contents are loaded after the panel is active, and the page is then set to
        // Inventory, so a later Tab press closes the Inventory panel.
        InventoryUIHandler.instance.LoadInventory();
        UI_Handler.instance.pageUI = PageUI.Inventory;

    }
    public void CloseeAllPanelsInBuildingSystem()
    {
        for (int i = 0; i < listAllPanels.Count; i++)
        {
            listAllPanels[i].SetActive(false);
        }
        // The menu is shown after the loop, so it stays visible even if it is itself one of the
        // entries in listAllPanels.
        ChooseMenu.SetActive(true);
    }
    public void OpenBuilding(GameObject panel)
    {
        panel.SetActive(true);
        ChoosePanel.SetActive(false);
        UI_Handler.instance.pageUI = PageUI.ChooseToBuilding;

    }
    public void OpenFamingPanel(GameObject panel)
    {
        panel.SetActive(true);
        ChooseMenu.SetActive(false);
        UI_Handler.instance.pageUI = PageUI.ChooseFarming;

    }
    public void OpenDefence(GameObject panel)
    {
        panel.SetActive(true);
        ChooseMenu.SetActive(false);
        UI_Handler.instance.pageUI = PageUI.ChooseDefence;
    }
    public void OpenPanel(GameObject panel)
    {
        panel.SetActive(true);
    }
    public void ClosePanel(GameObject panel)
    {
        panel.SetActive(false);
    }
    /// <summary>
    /// Only four Panels values map to a panel here; any other value falls to the default case and
    /// changes nothing.
    /// </summary>
    public void ClosePanel(Panels panel)
    {
        switch (panel)
        {
            case Panels.GameOver:
                GameOverPanel.SetActive(false);
                break;
            case Panels.FarmingItems:
                FarmingItems.SetActive(false);
                break;
            case Panels.LoadingMining:
                LoadingMining.SetActive(false);
                break;
            case Panels.GunGeneatorPanel:
                gunGeneatorPanel.SetActive(false);
                break;
            default:
                break;

        }
    }
    public void OpenPanel(Panels panel)
    {
        switch (panel)
        {
            case Panels.GameOver:
                GameOverPanel.SetActive(true);
                break;
            case Panels.FarmingItems:
                FarmingItems.SetActive(true);
                break;
            case Panels.LoadingMining:
                LoadingMining.SetActive(true);
                break;
            case Panels.GunGeneatorPanel:
                gunGeneatorPanel.SetActive(true);
                break;
            default:
                break;

        }
    }
}
