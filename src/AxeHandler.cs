/*
 * Applies axe hits on left click while UI_HandlerField.ActiveUI is false. The object set through
 * LookAtItem gets ObjectHandler.Damage and the one from LookAtItemByTime gets
 * MiningItemByTimeHandler.Damage, each reference cleared when its Damage returns true.
 * PickUpItemsHandler supplies both targets, and the swing animation plays on every such click, hit
 * or not.
 */
using UnityEngine;

public class AxeHandler : MonoBehaviour
{
    public GameObject HeadAxe;
    public UI_Handler UI_HandlerField;
    public Inventory inventory;
    public GameObject LookItem;
    public GameObject LookItemByTime;
    public bool _flagUsingAxe;
    void Start()
    {
    }
    public void LookAtItem(GameObject newObject)
    {
        LookItem = newObject;
    }
    public void LookAtItemByTime(GameObject newObject)
    {
        LookItemByTime = newObject;
    }
    public void ActiveCollider()
    {
        HeadAxe.GetComponent<BoxCollider>().enabled = true;
    }
    public void DeActiveCollider()
    {
        HeadAxe.GetComponent<BoxCollider>().enabled = false;
    }
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            if(!UI_HandlerField.ActiveUI)
            {
                if (LookItem != null)
            {
                bool CheckItem = LookItem.GetComponent<ObjectHandler>().Damage();
                if (CheckItem)
                {
                    LookItem = null;
                }
            }
            if(LookItemByTime != null)
            {
                bool CheckItem = LookItemByTime.GetComponent<MiningItemByTimeHandler>().Damage();
                // The timed target's sphere collider is turned off after every hit, whatever
                // Damage returns.
                LookItemByTime.GetComponent<SphereCollider>().enabled = false;
                if(CheckItem)
                {
                    LookItemByTime = null;
                }
            }
            GetComponent<Animator>().Play("AxeAnimation");
            GetComponent<Animator>().enabled = true;
            }
            
        }
    }
}
