using UnityEngine;

public class Test : MonoBehaviour
{
    void Start()
    {
        
        float dec = 2.4f;

        // The decimal cast keeps the fraction exact: 2.4 gives 40 and logs "0.40". With plain
        // float it would truncate to 39.
        int i = (int)(((decimal)dec % 1) * 100);
        
        
        Debug.Log("0."+ i);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
