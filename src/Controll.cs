/*
 * Keeps the first Controll started since Instance was last cleared as the shared Instance and has
 * a Fire coroutine that calls SpawnScript.Instance.Fire.
 */
using System.Collections;
using UnityEngine;

public class Controll : MonoBehaviour
{
    public static Controll Instance;

    void Start ()
    {
        if(Instance == null)
        {
            Instance = this;
        }
    }

    IEnumerator Fire ()
    {
        SpawnScript.Instance.Fire();
        yield return null;
    }
}
