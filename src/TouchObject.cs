/*
 * Sets touch while this collider stays in contact with anything not tagged Ground and clears it on
 * leaving; Test_BuildingItem reads it to block placement.
 */
using UnityEngine;

public class TouchObject : MonoBehaviour
{
    public bool touch;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
     private void OnCollisionStay(Collision collision)
    {
        if(collision.gameObject.tag != "Ground")
        {
            Debug.Log(collision.gameObject.layer);
        touch = true;
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if(collision.gameObject.tag != "Ground")
        {
        touch = false;
        }
    }
   
}
