/*
 * RPC the master client runs to destroy objects other clients requested.
 */
using UnityEngine;

public class RequestDestroyBehaviour : MonoBehaviour {

	[RPC]
	public void RequestDestroy()
	{
		Utility.DestroyObject (this.gameObject);
	}

}
