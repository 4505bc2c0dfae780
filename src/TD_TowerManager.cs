/*
 * Keeps a shared registry of placed towers and the currently selected slot, reached through the
 * static instance. Tower handlers read and change the list from GetListOfObject directly, because
 * it returns the live list itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class TD_TowerManager : MonoBehaviour
{

    [SerializeField]
    private List<GameObject> listTower = new List<GameObject>();
    [SerializeField]
    private GameObject selectedSlot;
    #region Singleton
    public static TD_TowerManager instance { get; private set; }
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            // A second manager removes only this component and leaves its game object in place, so
            // the first registered instance stays in use.
            Destroy(this);
            return;
        }

        instance = this;
    }
    #endregion
    public void SelectSlot(GameObject slot)
    {
        selectedSlot = slot;

    }

    public void AddObject(GameObject gameObject)
    {
        listTower.Add(gameObject);
    }

    public GameObject GetSlot()
    {
        return selectedSlot;
    }

    public List<GameObject> GetListOfObject()
    {
        return listTower;
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
