/*
 * Connects to Photon and joins or creates one shared room, and sets the isOnlineMode flag that
 * Utility reads when creating and destroying objects. The join callback swaps the connecting
 * button for the online start button.
 */
using UnityEngine;

public class NetworkController : Photon.MonoBehaviour {

	private static readonly string networkVersion = "0.1";

	public static bool isOnlineMode = false;

	public GameObject onlineStartButton;
	public GameObject connectingButton;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	// Photon-Cloudに接続
	public void StartConnection() {
		PhotonNetwork.ConnectUsingSettings (networkVersion);
	}

	// Photon-Cloudからきる
	public void CloseConnection() {
		PhotonNetwork.LeaveRoom ();
		PhotonNetwork.Disconnect ();
		isOnlineMode = false;
	}

	void OnJoinedLobby()
	{
		Debug.Log ("joined lobby");

		// Every client asks for the same room name, so all players end up together.
		PhotonNetwork.JoinOrCreateRoom ("Ocean", new RoomOptions(), TypedLobby.Default);
	}

	void OnJoinedRoom()
	{
		Debug.Log ("joined room");
		onlineStartButton.SetActive (true);
		connectingButton.SetActive (false);
		isOnlineMode = true;
	}
}
