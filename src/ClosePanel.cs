/*
 * On Escape, hands control back to the player through uiHandler.ActivePlayerScript and hides
 * panel.
 */
using UnityEngine;

public class ClosePanel : MonoBehaviour
{
    public GameObject panel;
    public UI_Handler uiHandler;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            uiHandler.ActivePlayerScript();
            panel.SetActive(false);
        }
    }
}
