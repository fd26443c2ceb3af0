/*
 * Static helpers that create and destroy objects either through Photon or locally, depending on
 * NetworkController.isOnlineMode.
 */
using UnityEngine;

// 汎用処理クラス
public class Utility : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	// 毎フレーム更新メソッドはutilityファイルでは使わない。汎用処理なので
	// Update is called once per frame
	void Update () {
	
	}

	public static GameObject CreateObject(string original, Vector3 position, Quaternion rotation)
	{
		GameObject result = null;

		if (NetworkController.isOnlineMode) {
			result  = PhotonNetwork.Instantiate (original, position, rotation, 0);
		} else {
			// Offline, original is a Resources path that is loaded and instantiated locally.
			result  = Instantiate (Resources.Load (original), position, rotation) as GameObject;
		}
		return result;
	}

	public static void DestroyObject(GameObject target)
	{
		PhotonView view = target.GetComponent<PhotonView> ();
		if (!NetworkController.isOnlineMode || view == null) {
			Destroy (target);
			return;
		}

		// Only the owner or the master client calls PhotonNetwork.Destroy; any other client asks
		// the master client through RequestDestroy and hides the object until it is removed.
		if (view.isMine || IsMaster ()) {
			PhotonNetwork.Destroy (target);
		}
		else {
			view.RPC ("RequestDestroy", PhotonTargets.MasterClient);
			target.SetActive (false);
		}
	}

	// ゲームマスターはプレイヤーかどうかの判定
	public static bool IsMaster()
	{
		if (!NetworkController.isOnlineMode) {
			return true;
		}
		return PhotonNetwork.isMasterClient;
	}
}
