/*
 * Places building pieces in front of this transform. ActiveBuildingSystem resets the UI, closes
 * panels and stores the prefab. Update then spawns one preview under parentObject at the first
 * raycast hit, rotates its first child with Q and E, and tints it red while its TouchObject
 * reports contact, green otherwise. Left click places a preview that touches nothing, restores its
 * saved colour, starts farming when it has a FarmLandHandler and re-arms for the next copy; right
 * click ends building and destroys the preview.
 */
using UnityEngine;
using TMPro;

public class Test_BuildingItem : MonoBehaviour
{
    //structurre Varibales
    public GameObject Item;
    public float Distance;
    public Transform parentObject;
    public GameObject newObject;
    public bool isUsed;

    //Other Varibales
    public bool _activeFlag;
    public Color colorOfiteml;

    public static Test_BuildingItem instance { get; private set; }
    /// <summary>
    /// Keeps one instance: a later copy destroys its own component, not its GameObject.
    /// </summary>
    void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }
    void Start()
    {

    }
    public void ActiveBuildingSystem(GameObject newObject)
    {
        UI_Handler.instance.SetDefaultData();
        UI_Handler.instance.ActivePlayerScript();
        PanelHandler.instance.CloseeAllPanelsInBuildingSystem();
        Item = newObject;
        _activeFlag = true;
    }

    //Update Function
    void Update()
    {
        if(_activeFlag && !isUsed)
        {
            Debug.DrawLine(transform.position, transform.position + transform.TransformDirection(Vector3.forward * Distance), Color.green);
            RaycastHit Hit;
            if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out Hit, Distance))
            {
                // isUsed stops further spawns; the preview is positioned only here and afterwards
                // moves only with parentObject.
                isUsed = true;
                newObject = Instantiate(Item, parentObject);
                colorOfiteml = newObject.transform.GetChild(0).GetComponent<Renderer>().material.GetColor("_BaseColor");
                newObject.transform.position = Hit.point;
            }
        }
        if(Input.GetKeyDown(KeyCode.Q))
        {
            if(newObject != null)
            {
                // The turn is 45 degrees plus the child's world y position: at y = 0.5, Q turns it
                // by 45.5 degrees.
                newObject.transform.GetChild(0).Rotate(new Vector3(0, newObject.transform.GetChild(0).position.y + 45, 0));
            }
        }
        if(Input.GetKeyDown(KeyCode.E))
        {
            if(newObject != null)
            {
                // E turns the other way from Q.
                newObject.transform.GetChild(0).Rotate(new Vector3(0, -(newObject.transform.GetChild(0).position.y + 45), 0));
            }
        }
        if(isUsed)
        {
            // While isUsed is true, newObject must exist, since its first child is read every
            // frame.
            if(newObject.transform.GetChild(0).GetComponent<TouchObject>().touch)
            {
                newObject.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_BaseColor", Color.red);
            }
            else
            {
                newObject.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_BaseColor", Color.green);
            }
        }
        if(Input.GetMouseButtonDown(0))
        {
            if(newObject != null)
            {
                if(!newObject.transform.GetChild(0).GetComponent<TouchObject>().touch)
                {
                    newObject.transform.SetParent(null);
                    newObject.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_BaseColor", colorOfiteml);
                    _activeFlag = false;
                    isUsed = false;
                    try
                    {
                        newObject.transform.GetChild(0).GetComponent<FarmLandHandler>().ActiveToFarm();
                    }
                    catch(System.Exception)
                    {

                    }
                    newObject = null;
                    // Re-arming with isUsed false makes the next frame spawn a fresh preview of
                    // the same prefab.
                    _activeFlag = true;
                }
                else
                {
                    Debug.Log("Cannot place here!");
                }
            }
        }
        else if(Input.GetMouseButtonDown(1))
        {
           _activeFlag = false;
            isUsed = false;
            if(newObject != null)
            {
                Destroy(newObject);
            }
        }
    }

}
