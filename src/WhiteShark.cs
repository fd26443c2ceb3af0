/*
 * Moves a shark diagonally downward on its owning client only, turning it to face its horizontal
 * direction. Touching a player speeds it up, and each wall collision reverses its horizontal
 * direction and costs a life until it is destroyed.
 */
using UnityEngine;

public class WhiteShark : MonoBehaviour {

	private float moveSpeed = 0.05f;
	private float moveVSpeed = -0.05f;
	private Vector3 moveDir;

	private int lifeCount = 5;

	private PhotonView photonView;

	// Use this for initialization
	void Awake () {
		// Starts moving right and down by 0.05 units per frame.
		moveDir = new Vector3(moveSpeed, moveVSpeed, 0.0f);
		photonView = GetComponent<PhotonView> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (!photonView.isMine) {
			return;
		}

		// 向かってくる
		transform.position += moveDir;

		if (moveDir.x > 0) {
			transform.localEulerAngles = new Vector3 (0.0f, 90.0f, 0.0f);
		} else {
			transform.localEulerAngles = new Vector3 (0.0f, 270.0f, 0.0f);
		}

		// 下方向へ行き過ぎたら削除
		if (transform.position.y < -30.0f) {
			Utility.DestroyObject(this.gameObject);
		}

	}

	//相手に当たったら、加速
	void OnTriggerEnter(Collider other)
	{
		if (!photonView.isMine) {
			return;
		}

		Debug.Log ("Shark Trigger!:" + other.gameObject.tag);
		if (other.gameObject.CompareTag("Player")) {
			// Scales both components, so the shark also sinks faster, and repeated hits compound:
			// 0.05 becomes 0.115, then about 0.264.
			moveDir = moveDir * 2.3f;
		}
	}

	// 壁に当たったら回避
	void OnCollisionEnter(Collision other)
	{
		if (!photonView.isMine) {
			return;
		}

		if (other.gameObject.CompareTag("Wall")) {
			if (lifeCount < 1) {
				// 死亡エフェクト
				Debug.Log ("WhiteShark dead");
				Utility.DestroyObject(this.gameObject);
			}
			// 分岐したら回避
			if (moveDir.x > 0) {
				moveDir = new Vector3(-moveSpeed, moveVSpeed, 0.0f);
			} else {
				moveDir = new Vector3(moveSpeed, moveVSpeed, 0.0f);
			}
			// ライフ削る
			lifeCount -= 1;
		}
	}
}
