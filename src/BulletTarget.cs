/*
 * Component with no behaviour of its own; ThirdPersonShooterController logs a hit only when the
 * aimed object carries it.
 */
using UnityEngine;
using UnityEngine.UI;
public class BulletTarget : MonoBehaviour
{
    Rigidbody bulletTigidbody;

   

    private void Start()
    {
        
      
    }
    private void Awake()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
       
    }

    // Update is called once per frame
    void Update() { }
}
