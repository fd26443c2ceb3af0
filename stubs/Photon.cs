// Stand-in for Photon Unity Networking classic (PUN 1.x) and its cloud, for one client: only the members that src/
// and the host example call. Views of other clients are copies in this scene; no real network.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour { }
}

public class PhotonView : UnityEngine.MonoBehaviour {
	public int viewID;
	public bool isMine = true;
	// The master client runs it on its copy, here the first other view with the same viewID.
	public void RPC (string methodName, PhotonTargets target, params object[] parameters) {
		PhotonView master = PhotonNetwork.Views (v => v != this && v.viewID == viewID).FirstOrDefault ();
		if (master == null) return;
		bool isMasterClient = PhotonNetwork.isMasterClient;
		PhotonNetwork.isMasterClient = true;
		master.gameObject.SendMessage (methodName, parameters);
		PhotonNetwork.isMasterClient = isMasterClient;
	}
}
public enum PhotonTargets { MasterClient }
public class RoomOptions { }
public class TypedLobby { public static readonly TypedLobby Default = new TypedLobby (); }
public class PhotonMessageInfo { }
public class PhotonStream {
	public bool isWriting;
	public Queue<object> data = new Queue<object> ();
	public void SendNext (object obj) { data.Enqueue (obj); }
	public object ReceiveNext () { return data.Dequeue (); }
}

public static class PhotonNetwork {
	public static bool isMasterClient, inRoom;
	static int lastViewID = 1000;
	static void SendToAll (string methodName) { foreach (var g in GameObject.all.ToArray ()) g.SendMessage (methodName); }
	public static void ConnectUsingSettings (string gameVersion) { SendToAll ("OnJoinedLobby"); }
	public static bool JoinOrCreateRoom (string roomName, RoomOptions roomOptions, TypedLobby typedLobby) {
		inRoom = isMasterClient = true;
		SendToAll ("OnJoinedRoom");
		return true;
	}
	public static void LeaveRoom () { inRoom = isMasterClient = false; }
	public static void Disconnect () { inRoom = isMasterClient = false; }
	public static GameObject Instantiate (string prefabName, Vector3 position, Quaternion rotation, int group) {
		var go = (GameObject)UnityEngine.Object.Instantiate (Resources.Load (prefabName), position, rotation);
		go.AddComponent<PhotonView> ().viewID = ++lastViewID;
		return go;
	}
	public static void Destroy (GameObject targetGo) {
		int id = targetGo.GetComponent<PhotonView> ().viewID;
		foreach (var v in Views (v => v.viewID == id)) UnityEngine.Object.Destroy (v.gameObject);
	}
	internal static List<PhotonView> Views (Func<PhotonView, bool> match) {
		return GameObject.all.Select (g => g.GetComponent<PhotonView> ()).Where (v => v != null && match (v)).ToList ();
	}
	// The host's serialize step, once a frame while in a room.
	public static void Serialize () {
		foreach (var mine in Views (v => v.isMine)) {
			var stream = new PhotonStream { isWriting = true };
			mine.gameObject.SendMessage ("OnPhotonSerializeView", stream, new PhotonMessageInfo ());
			foreach (var copy in Views (v => !v.isMine && v.viewID == mine.viewID))
				copy.gameObject.SendMessage ("OnPhotonSerializeView", new PhotonStream { data = new Queue<object> (stream.data) }, new PhotonMessageInfo ());
		}
	}
}
