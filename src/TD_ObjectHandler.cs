/*
 * Manages one placed tower. AddValue records the resources it cost and the slot it sits on.
 * Clicking it opens its panel, UpgradeItem charges the cost plus 20% to advance its level model,
 * and DeleteObject refunds a percentage of the cost and removes it. Instances reach each other
 * through the shared list held by TD_TowerManager, and each finds its own entry by the GUID in ID.
 * DeleteObject calls into slot and both methods read objectValue, so AddValue has to run before
 * either of them.
 */
using Fusion;
using RTLTMPro;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TD_ObjectHandler : MonoBehaviour
{
    #region Variable

    #region Self-defined(private)
    [SerializeField]
    private string ID;
    [SerializeField]
    private int levelItem = 1;
    /// <summary>
    /// Counts how many resources passed the check in a single UpgradeItem call; both outcome
    /// branches reset it to zero, so it does not carry over to the next call.
    /// </summary>
    [SerializeField]
    private int counter;
    [SerializeField]
    private GameObject canvasPanel;
    [SerializeField]
    private GameObject slot;
    [SerializeField]
    private List<TD_SlotValue> objectValue = new List<TD_SlotValue>();
    [SerializeField]
    private Texture2D texture;
    [SerializeField]
    private string nameItem;
    [SerializeField]
    private RawImage itemPicture;
    [SerializeField]
    private RTLTextMeshPro nameItemText;
    /// <summary>
    /// Holds one model per level. levelItem is 1-based, so level n shows element n-1.
    /// </summary>
    [SerializeField]
    private List<GameObject> listItemLevels = new List<GameObject>();


    #endregion
    #endregion

    public void AddValue(List<TD_SlotValue> listObjectValue, GameObject slotPlace)
    {
        for (int i = 0; i < listObjectValue.Count; i++)
        {
            objectValue.Add(listObjectValue[i]);
            // A fresh GUID is made on each pass, so only the last one is kept, and an empty list
            // leaves ID unchanged.
            ID = System.Guid.NewGuid().ToString();
        }
        slot = slotPlace;

    }

    /// <summary>
    /// value is a refund percentage: each recorded cost is given back as cost * value / 100, so
    /// value 50 on a cost of 200 returns 100. The tower is found in the manager's list by matching
    /// ID, then its slot is deactivated and both it and the list entry are destroyed and removed.
    /// </summary>
    public  void DeleteObject(float value)
    {
        for (int i = 0; i < TD_TowerManager.instance.GetListOfObject().Count; i++)
        {
            if (TD_TowerManager.instance.GetListOfObject()[i].GetComponent<TD_ObjectHandler>().ID == ID)
            {
                for (int j = 0; j < objectValue.Count; j++)
                {
                    TD_Inventory.instance.AddValue(objectValue[j].item, (objectValue[j].value) * value / 100);
                    if (objectValue.Count == j - 1)
                    {
                        Destroy(gameObject);
                        Destroy(TD_TowerManager.instance.GetListOfObject()[i]);
                        TD_TowerManager.instance.GetListOfObject().RemoveAt(i);
                    }
                }
                slot.GetComponent<TD_BaseTower>().DeActiveSlot();
                Destroy(gameObject);
                Destroy(TD_TowerManager.instance.GetListOfObject()[i]);
                TD_TowerManager.instance.GetListOfObject().RemoveAt(i);
                
            }
           
            
        }
    }

    private void Start()
    {
        itemPicture.texture = texture;
        nameItemText.text = nameItem;

    }

    public void CloseCanvasPanel()
    {
        canvasPanel.SetActive(false);
    }

    public void UpgradeItem()
    {
        // Affordability check: a resource counts as enough when the amount held reaches the cost
        // plus 20%, the amount charged below; e.g. a cost of 100 needs 120.
        for (int i = 0; i < objectValue.Count; i++)
        {
            if (objectValue[i].item == TD_ItemsType.Gold)
            {
                float value = TD_Inventory.instance.CheckValueItem(TD_ItemsType.Gold);
                float valuePercen = (objectValue[i].value) * 20f / 100f;
                if (value >= (objectValue[i].value + valuePercen))
                {
                    counter++;
                }
            }
            else if (objectValue[i].item == TD_ItemsType.Oil)
            {
                float value = TD_Inventory.instance.CheckValueItem(TD_ItemsType.Oil);
                float valuePercen = (objectValue[i].value) * 20 / 100;
                if (value >= (objectValue[i].value + valuePercen))
                {
                    counter++;
                }
            }
        }

        // The upgrade goes ahead only when every recorded resource passed the check. At the last
        // level nothing is charged, but counter is still reset.
        if (counter == objectValue.Count)
        {
            if (levelItem < listItemLevels.Count)
            {
                for (int i = 0; i < objectValue.Count; i++)
                {
                    if (objectValue[i].item == TD_ItemsType.Gold)
                    {
                        float value = (objectValue[i].value) * 20f / 100f;
                        TD_Inventory.instance.UpdateResourcesValues(TD_ItemsType.Gold, (objectValue[i].value) + value);
                    }
                    else if (objectValue[i].item == TD_ItemsType.Oil)
                    {
                        float value = (objectValue[i].value) * 20f / 100f;
                        TD_Inventory.instance.UpdateResourcesValues(TD_ItemsType.Oil, (objectValue[i].value) + value);
                    }
                }

                levelItem++;
                // Closes the panels of all tracked towers after the level changes.
                for (int j = 0; j < TD_TowerManager.instance.GetListOfObject().Count; j++)
                {
                    TD_TowerManager.instance.GetListOfObject()[j].GetComponent<TD_ObjectHandler>().CloseCanvasPanel();
                }
                
                // Hides every level model and shows only the new one; moving from level 1 to level
                // 2 activates element 1.
                for (int i = 0; i < listItemLevels.Count; i++)
                {
                    listItemLevels[i].SetActive(false);
                }

                listItemLevels[levelItem - 1].SetActive(true);

                Debug.Log("You got the item Upgrade");

            }
            counter = 0;
        }
        else
        {
            Debug.Log("You dont have enough resources to buy this item Upgrade");
            counter = 0;
        }
    }

    

    void Update()
    {

       
        // Every instance raycasts on each click, but only the one whose own collider was hit and
        // is tagged ObjectArmy reacts. It closes the panels of all listed towers first, so its own
        // panel is the one left open.
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == gameObject && hit.collider.gameObject.tag == "ObjectArmy")
                {
                    for (int j = 0; j < TD_TowerManager.instance.GetListOfObject().Count; j++)
                    {
                        Debug.Log(TD_TowerManager.instance.GetListOfObject().Count);
                        TD_TowerManager.instance.GetListOfObject()[j].GetComponent<TD_ObjectHandler>().canvasPanel.SetActive(false);
                    }
                    TD_TowerManager.instance.SelectSlot(hit.collider.gameObject);
                    canvasPanel.SetActive(true);
                }
            }
        }

    }

}
