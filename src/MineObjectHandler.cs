using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A mine worked with F: the LoadingMining panel's bar fills over DefaultTime, then the Object
/// hides and the Item appears under ParentObject, once.
/// </summary>
public class MineObjectHandler : MonoBehaviour
{
    public bool DoneMining;
    public GameObject Object;
    public GameObject ParentObject;
    public GameObject Item;
    public float Timer;
    public float DefaultTime;
    public bool _flagActiveMining;
    public void ActiveToMine()
    {
        _flagActiveMining = true;
        PanelHandler.instance.OpenPanel(Panels.LoadingMining);
    }
    public void DeActiveMining()
    {
        // Stopping early loses all progress.
        PanelHandler.instance.LoadingMining.GetComponent<Image>().fillAmount = 0;
        Timer = DefaultTime;
        _flagActiveMining = false;
        PanelHandler.instance.ClosePanel(Panels.LoadingMining);
    }
    void Start()
    {
        Timer = DefaultTime;
    }
    void Update()
    {
        if (!DoneMining && _flagActiveMining)
        {
            Timer -= Time.deltaTime;
            PanelHandler.instance.LoadingMining.GetComponent<Image>().fillAmount = 1 - Timer / DefaultTime;
            if (Timer <= 0)
            {
                Object.SetActive(false);
                Instantiate(Item, ParentObject.transform);
                DoneMining = true;
                _flagActiveMining = false;
                PanelHandler.instance.ClosePanel(Panels.LoadingMining);
            }
        }
    }
}
