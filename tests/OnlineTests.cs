/*
 * Checks online mode. Every test starts connected, with the player's copy already made by connect.
 * Once a frame, the Photon stub passes each owned view's serialized data to the copies with the
 * same viewID. It delivers an RPC to the first other view with that viewID, acting as master while
 * doing so. View makes such a shared object carrying a RequestDestroyBehaviour.
 */
using UnityEngine;
using Xunit;

// Online mode, after the title's connect button.
public class OnlineTests : GameTest {

	public OnlineTests () {
		Run ("connect");
	}

	static GameObject View (int viewID, bool isMine) {
		GameObject g = new GameObject ("Shared");
		PhotonView view = g.AddComponent<PhotonView> ();
		view.viewID = viewID;
		view.isMine = isMine;
		g.AddComponent<RequestDestroyBehaviour> ();
		return g;
	}

	[Fact]
	public void ConnectShowsTheOnlineStartButtonAndCloseGoesOffline () {
		Assert.True (Program.network.onlineStartButton.activeSelf);
		Assert.False (Program.network.connectingButton.activeSelf);
		Assert.True (NetworkController.isOnlineMode);
		Run ("close");
		Assert.False (NetworkController.isOnlineMode);
	}

	[Fact]
	public void TheFishCountReachesTheCopy () {
		// The frame after the touch serializes the player's count onto the copy.
		Run ("touch Egg");
		Assert.Equal (1, Program.Fish (Program.copy));
		// An owner whose first child holds no AttachFishPoint yet sends no fish.
		GameObject fish = new GameObject ("Fish");
		new GameObject ("Child").transform.parent = fish.transform;
		fish.AddComponent<PhotonView> ().viewID = 5;
		fish.AddComponent<FishSerealizer> ();
		// This passes only if the frame's serialize step throws nothing, since Run would fail
		// otherwise.
		Run ("wait 1");
	}

	[Fact]
	public void TheCopyIgnoresInputAndTheScoreIsOurs () {
		Program.copy.GetComponent<PlayerController> ().Food = 5;
		Program.copy.SendMessage ("OnControllerColliderHit", new ControllerColliderHit { gameObject = new GameObject ("Food") { tag = "Food" } });
		Run ("keys 1 0", "touch Food");
		Assert.Equal (5, Program.copy.GetComponent<PlayerController> ().Food);
		Assert.Equal (0f, Program.copy.transform.position.x);
		Assert.Equal ("YOUR SCORE\n 1", Program.score.GetComponent<UnityEngine.UI.Text> ().text);
	}

	[Fact]
	public void OursOrAnyWhileMasterIsRemovedWithItsCopies () {
		PhotonNetwork.isMasterClient = false;
		// Spawned through Photon, so it is ours and has a fresh viewID that the copy can share.
		GameObject ours = Utility.CreateObject ("Particles/GetFood", Vector3.zero, Quaternion.identity);
		GameObject copy = View (ours.GetComponent<PhotonView> ().viewID, false);
		Utility.DestroyObject (ours);
		Assert.False (ours || copy);
		PhotonNetwork.isMasterClient = true;
		GameObject theirs = View (7, false), theirCopy = View (7, false);
		Utility.DestroyObject (theirs);
		Assert.False (theirs || theirCopy);
	}

	[Fact]
	public void NeitherOursNorMasterAsksTheMasterByRPCAndHidesTheCopy () {
		PhotonNetwork.isMasterClient = false;
		GameObject owner = View (8, true), copy = View (8, false);
		// The copy is neither ours nor owned by the master, so the removal goes through the RPC.
		// The test expects the owner and copy gone and the copy hidden.
		Utility.DestroyObject (copy);
		Assert.False (owner || copy);
		Assert.False (copy.activeSelf);
		// With a third client's copy, the request goes to the master alone, not back and forth.
		GameObject ours = View (9, false), third = View (9, false), thirdOwner = View (9, true);
		Utility.DestroyObject (ours);
		Assert.False (ours || third || thirdOwner);
	}
}
