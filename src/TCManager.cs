/*
 * Component that calls TCPlugin.Init when Unity runs its Start callback.
 */
using UnityEngine;

public class TCManager : MonoBehaviour
{
	void Start ()
	{
		TCPlugin.Init();
	}
}
