/*
 * Checks the particle system every 0.1 seconds after the object is enabled. Once neither it nor
 * its child systems are alive, the object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
    public Animator ObjectAnimation;

    void OnEnable()
    {
        // Started by name, so StopCoroutine("CheckIfAlive") can end it; each re-enable starts a
        // fresh check.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();

        while (ps != null)
        {
            yield return new WaitForSeconds(0.1f);
            if (!ps.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);

                    break;
                }
                else
                {
                    Destroy(gameObject);
                    break;
                }
            }
        }
    }
}
