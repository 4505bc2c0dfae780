/*
 * Lowers Health by one on each trigger or collision with an Axe-tagged object. At zero or below it
 * hides Tree and spawns a Wood copy under ParentTree.
 */
using UnityEngine;

public class TreeHandler : MonoBehaviour
{
    public GameObject Tree;
    public GameObject ParentTree;
    public GameObject Wood;
    public int Health;
    private void OnTriggerEnter(Collider other)
	{
        if(other.tag=="Axe")
		{
            Debug.Log("Tree2");
            Health--;
            // If Health starts at 0 or below, the first axe hit fells the tree.
            if(Health<=0)
			{
                Tree.SetActive(false);
                Instantiate(Wood, ParentTree.transform);
            }
		}
	}
	private void OnCollisionEnter(Collision collision)
	{
        if (collision.gameObject.tag == "Axe")
        {
            Debug.Log("Tree22");
            Health--;
            if (Health <= 0)
            {
                Tree.SetActive(false);
                Instantiate(Wood, ParentTree.transform);
            }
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
}
