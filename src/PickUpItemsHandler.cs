/*
 * Each frame casts a ray forward from this transform up to Distance and acts on what it hits by
 * collider tag. Dropped and placed items show a preview and are picked up with F, loot boxes open
 * on F, alive objects are harvested while F is held, and mine targets go to AxeHandlerField. Farm
 * land, cars, generators, mine objects and guns react to F. LookAt remembers the last object
 * looked at, so its preview or mining is switched off once the ray moves on or hits nothing. The
 * tag checks are separate if chains, so one hit passes through all of them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class PickUpItemsHandler : MonoBehaviour
{
    public float Distance;
    public Inventory inventory;
    public AxeHandler AxeHandlerField;
    public GameObject LookAt;
    private int allValue;
    void Start()
    {

    }
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Distance))
        {
            if (hit.collider.tag == "DroppedItems")
            {
                // The preview covers the first slot only: its name, its texture and the sum of its
                // items' values, e.g. values 3 and 4 show 7.
                DropItemInfoHandler dropItemInfo = hit.collider.GetComponent<DropItemInfoHandler>();
                LookAt = hit.collider.gameObject;
                GameObject uiCavanseItem = hit.collider.GetComponent<DropItemInfoHandler>().UiCanvasItem;

                uiCavanseItem.GetComponent<ItemCanvasHandler>().ItemName.text = dropItemInfo.listSlots[0].itemName;
                // allValue is reset before summing so the previous frame's total is not added in.
                allValue = 0;
                for (int i = 0; i < hit.collider.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.Count; i++)
                {
                    allValue += hit.collider.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList[i].value;
                }
                uiCavanseItem.GetComponent<ItemCanvasHandler>().ItemCount.text = allValue.ToString();
                uiCavanseItem.GetComponent<ItemCanvasHandler>().ItemPicture.texture = dropItemInfo.listSlots[0].texture;
                dropItemInfo.ActiveCanvas();

                if(Input.GetKeyDown(KeyCode.F))
                {
                    Debug.Log("Item => " + dropItemInfo);
                    // Every slot on the dropped object goes to the inventory handler, then the
                    // object named by ItemsHandler.BaseObject is destroyed.
                    Player.instance.inventoryHandler.AddItem(dropItemInfo.listSlots);
                    Destroy(hit.collider.GetComponent<ItemsHandler>().BaseObject);
                }
                   

                // Debug rays only show in the Scene view: red marks a recognised target, green a
                // miss.
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * Distance), Color.red);
            }
            
            else if (hit.collider.tag == "Items")
            {
                // The Items tag works like DroppedItems, but pick-up destroys
                // DropItemInfoHandler.parentItem instead of a BaseObject.
                DropItemInfoHandler dropItemInfo = hit.collider.GetComponent<DropItemInfoHandler>();
                LookAt = hit.collider.gameObject;
                GameObject uiCavanseItem = hit.collider.GetComponent<DropItemInfoHandler>().UiCanvasItem;

                uiCavanseItem.GetComponent<ItemCanvasHandler>().ItemName.text = dropItemInfo.listSlots[0].itemName;
                allValue = 0;
                for (int i = 0; i < hit.collider.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList.Count; i++)
                {
                    allValue += hit.collider.GetComponent<DropItemInfoHandler>().listSlots[0].itemsList[i].value;
                }
                uiCavanseItem.GetComponent<ItemCanvasHandler>().ItemCount.text = allValue.ToString();
                uiCavanseItem.GetComponent<ItemCanvasHandler>().ItemPicture.texture = dropItemInfo.listSlots[0].texture;
                dropItemInfo.ActiveCanvas();

                if (Input.GetKeyDown(KeyCode.F))
                {
                    Player.instance.inventoryHandler.AddItem(hit.collider.GetComponent<DropItemInfoHandler>().listSlots);   
                    Destroy(hit.collider.GetComponent<DropItemInfoHandler>().parentItem);
                }

                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * Distance), Color.red);
            }
            else if (LookAt != null)
            {
                try
                {
                    LookAt.GetComponent<ItemsHandler>().DeActiveCanvas();
                }
                catch
                {

                }
            }
            
            if(hit.collider.tag == "LootBox")
            {
                if (Input.GetKeyDown(KeyCode.F))
                {
                    LootBoxHandler lootBoxHandler = hit.collider.GetComponent<LootBoxHandler>();
                    // F toggles: the first press opens the inventory and loot box page and loads
                    // the box's items, and a press while the flag is set only clears the flag.
                    if (!lootBoxHandler._flagActiveUiLootBox)
                    {
                        UI_Handler.instance.pageUI = PageUI.InventoryAndLootBox;
                        UI_Handler.instance.Active();
                        lootBoxHandler.ActiveFlag();
                        lootBoxHandler.LoadItemsInLootBoxInventory();
                    }
                    else
                    {
                        lootBoxHandler._flagActiveUiLootBox = false;
                    }
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    hit.collider.GetComponent<LootBoxHandler>()._flagActiveUiLootBox = false;
                }
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * 3), Color.red);
            }

            if(hit.collider.tag == "AliveObject")
            {
                LookAt = hit.collider.gameObject;
                AliveObjectHandler aliveObjectHandler = hit.collider.GetComponent<AliveObjectHandler>();
                // GetKey, not GetKeyDown: Mining is called every frame F is held, and any frame
                // without it calls DeActiveMining, which resets the timer, so F must be held for
                // the whole DefaultTime.
                if(Input.GetKey(KeyCode.F) && LookAt!= null)
                {
                    aliveObjectHandler.Mining();
                }
                else
                {
                    aliveObjectHandler.DeActiveMining();
                }
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * 3), Color.red);
            }
            else
            {
                // Any hit not tagged AliveObject stops mining on LookAt, which may be an object
                // set by another branch; a missing AliveObjectHandler throws and is ignored.
                try
                {
                    LookAt.GetComponent<AliveObjectHandler>().DeActiveMining();
                    Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * 3), Color.green);
                }
                catch
                {

                }
            }

            if(hit.collider.tag == "MineItems")
            {     
                // The axe keeps this target until AxeHandler clears it or another MineItems object
                // replaces it; looking away does not reset it here.
                AxeHandlerField.LookAtItem(hit.collider.gameObject);
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * 3), Color.red);
            }
            else
            {
                
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * Distance), Color.green);
            }
            if(hit.collider.tag == "MineItemsByTime")
            {     
                AxeHandlerField.LookAtItemByTime(hit.collider.gameObject);
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * 3), Color.red);
            }
            else
            {
                
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * Distance), Color.green);
            }

            if(hit.collider.tag == "FarmLand")
            {
                if(Input.GetKeyDown(KeyCode.F))
                {
                    hit.collider.gameObject.GetComponent<FarmLandHandler>().ProductPickUp();
                }
            }
            if(hit.collider.tag == "Car")
            {
                if(Input.GetKeyDown(KeyCode.F))
                {
                    hit.collider.gameObject.GetComponent<Test_CarHandler>().PickUpAndDown();
                }
            }
            if(hit.collider.tag == "GenerateItem")
            {
                if(Input.GetKeyDown(KeyCode.F))
                {
                    hit.collider.gameObject.GetComponent<GenerateItemsHandler>().Generate();
                }
            }         
            if(hit.collider.tag == "ObjectMine")
            {
                
                LookAt = hit.collider.gameObject;

                MineObjectHandler mineObjectHandler = hit.collider.GetComponent<MineObjectHandler>();
                
                // ActiveToMine fires once per F press, and looking at anything else calls
                // DeActiveMining on LookAt.
                if(Input.GetKeyDown(KeyCode.F) && LookAt!= null)
                {
                    hit.collider.gameObject.GetComponent<MineObjectHandler>().ActiveToMine();
                }
            }
            else
            {
                try
                {
                    LookAt.GetComponent<MineObjectHandler>().DeActiveMining();
                    Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * 3), Color.green);
                }
                catch
                {

                }
            }

            if(hit.collider.tag =="Gun")
            {
                if(Input.GetKeyDown(KeyCode.F))
                {
                    // Either answer from CheckWhichGunIsInUsed leads to the same steps: the hit
                    // gun object is activated and passed to GunHandler.SetGun.
                    if(!GunHandler.instance.CheckWhichGunIsInUsed())
                    {
                        hit.collider.gameObject.SetActive(true);
                        GunHandler.instance.SetGun(hit.collider.gameObject);
                    }
                    else
                    {
                        hit.collider.gameObject.SetActive(true);
                        GunHandler.instance.SetGun(hit.collider.gameObject);
                    }
                }
            }
        
        }
        else
        {
            // Looking at nothing lets go of the last object as looking at another one does: its
            // preview hides and harvesting or mining stops. A missing component throws and is
            // ignored.
            try
            {
                LookAt.GetComponent<ItemsHandler>().DeActiveCanvas();
            }
            catch
            {

            }
            try
            {
                LookAt.GetComponent<AliveObjectHandler>().DeActiveMining();
            }
            catch
            {

            }
            try
            {
                LookAt.GetComponent<MineObjectHandler>().DeActiveMining();
            }
            catch
            {

            }
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward * Distance), Color.green);
        }
        
    }
}
