/*
 * Moves a networked player's CharacterController from mouse clicks and keyboard axes, and changes
 * food and attached fish counts on collisions. Each frame, and only when the PhotonView belongs to
 * the local client, MouseOperation and then KeyboardOperation each call Move, so both inputs can
 * move the character in the same frame. A click starts continuous movement toward the clicked side
 * of the screen. Keyboard input cancels that mouse mode, and the last key vector keeps being
 * applied after the keys are released. Both paths share distination, the two mode flags and the
 * facing state that turns the model gradually.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    //移動速度
    public float Velocity;
    //制限可動域
    public Vector3 motionRate;
    //与えられた食料
    public int Food;

    /// <summary>
    /// Found in Start on the object named "Main Camera"; a Food hit refills its gauge.
    /// </summary>
    UIController uiController;

    /// <summary>
    /// Per-frame step shared by both input modes: the scaled mouse direction, or the last keyboard
    /// vector.
    /// </summary>
    Vector3 distination = new Vector3();
    bool isMouseMove = false;
    bool isKeyMove = false;

    PhotonView photon_view;

    // Use this for initialization
    void Start ()
    {
        uiController = GameObject.Find ("Main Camera").GetComponent<UIController>();
        photon_view = this.gameObject.GetComponent<PhotonView>();
        // mouse
        isMouseMove = false;
        // key
        isKeyMove = false;
    }
	
    // Update is called once per frame
    void Update ()
    {
        InputOperation ();
    }

    /// <summary>
    /// mouse, keyboardの操作
    /// </summary>
    void InputOperation()
    {
        // Only the owning client reads input, so remote copies are left to the network.
        if (photon_view.isMine) {
            CharacterController controller = this.GetComponent<CharacterController> ();  

            MouseOperation (controller);
            KeyboardOperation (controller);

            // 左右の移動に応じて弾の方向を変更
            transform.SetEulerAnglesY (EulerAnglesY * rotateCount);
            // rotateCount climbs from 0 to 1 by rotateRate each frame, which eases the angle in
            // after a turn; with 0.0333333 it takes about 30 frames to go from 0 to a full ±90.
            rotateCount += rotateRate;
            if (rotateCount > 1) {
                rotateCount = 1;
            }
        }
    }

    /// <summary>
    /// マウスの操作
    /// </summary>
    /// <param name="controller">CharacterControllerのコンポーネント</param>
    void MouseOperation (CharacterController controller)
    {
        Vector3 move = Vector3.zero;
        Vector2 centerPos = new Vector2 (Screen.width / 2f, Screen.height / 2f);

        if (Input.GetMouseButtonDown (0)) {
            Vector3 mousePos = Input.mousePosition;
            Debug.Log ("mousePos x:" + mousePos.x + " y:" + mousePos.y);
            // 画面中央に関するマウスクリックの位置を速度をかけて正規化
            // 正規化というのは１という値にそろえることをいいます。
            distination = new Vector3 (mousePos.x - centerPos.x, mousePos.y - centerPos.y, 0);
            distination.Normalize ();
            distination.Scale (new Vector3 (Velocity, Velocity, 0));
            // 同じ正規化するが、目的地はそのまま保存しておき、
            // 移動がスタート
            move = distination;
            move.Normalize ();
            move.Scale (new Vector3 (Velocity, Velocity, 0));
            isMouseMove = true;
            isKeyMove = false;

            // Mathf.Sign returns 1 for 0, so a click exactly at the centre column counts as facing
            // right.
            EulerAnglesY = 90 * Mathf.Sign (mousePos.x - centerPos.x);

            float direction = Mathf.Sign (EulerAnglesY);
            bool isChange = isRightDirection;
            if (direction > 0) {
                isChange = true;
            } else if (direction < 0) {
                isChange = false;
            }

            // Facing flipped, so the eased turn restarts from angle 0.
            if(isChange != isRightDirection) {
                rotateCount = 0;
            }
            isRightDirection = isChange;

        } else if (isMouseMove) {
            // mouse移動
            move = distination;
            move.Normalize ();
            move.Scale (new Vector3 (Velocity, Velocity, 0));
        }

        //mouse
        controller.Move (move);
    }


    /// <summary>
    /// キーボードの操作
    /// </summary>
    /// <param name="controller">CharacterControllerのコンポーネント</param>
    void KeyboardOperation (CharacterController controller)
    {
        bool isUserOperation = false;
        Vector3 move_vec = Vector3.zero;

        //sideways
        if (Input.GetAxis ("Horizontal") != 0) {
            EulerAnglesY = 90 * Mathf.Sign (Input.GetAxis ("Horizontal"));

            float direction = Mathf.Sign (EulerAnglesY);
            bool isChange = isRightDirection;
            if (direction > 0) {
                isChange = true;
            } else if (direction < 0) {
                isChange = false;
            }

            if(isChange != isRightDirection) {
                rotateCount = 0;
            }
            isRightDirection = isChange;

            // Step is motionRate.x times the axis value, so a partial axis reading gives a smaller
            // step.
            move_vec.Set (move_vec.x + motionRate.x * Input.GetAxis ("Horizontal"), move_vec.y, 0);
            isMouseMove = false;
            isUserOperation = true;
        }
        //vertical side
        if (Input.GetAxis ("Vertical") != 0) {
            move_vec.Set (move_vec.x, move_vec.y + motionRate.y * Input.GetAxis ("Vertical"), 0);
            isMouseMove = false;
            isUserOperation = true;
        }
        if (isUserOperation) {
            distination = move_vec;
            // keyboard move
            isKeyMove = true;
        }

        //maintain of operation
        if (!isUserOperation && isKeyMove) {
            move_vec = distination;
        }

        //keyboard operation
        controller.Move (move_vec);
    }


    /// <summary>
    /// controllerとの接触イベント
    /// </summary>
    /// <param name="hit">hit.gameObject</param>
    void OnControllerColliderHit (ControllerColliderHit hit)
    {
        // Only the owner changes counts, so each hit is not also applied by remote copies.
        if (!photon_view.isMine) {
            return;
        }

        AttachFishPoint attachFishPoint = GetComponentInChildren<AttachFishPoint> ();

        // An Enemy hit costs one fish and one Food, and both are held at 0 or above.
        if (hit.gameObject.tag == "Enemy") {
            if (attachFishPoint) {
                SoundManager.PlaySe ("EatFish");
                attachFishPoint.count -= 1;
                if (attachFishPoint.count < 0) {
                    attachFishPoint.count = 0;
                }
            }

            Food--;
            if (Food < 0) {
                Food = 0;
            }
        }

        // ぶつかったのが食料だった場合
        if (hit.gameObject.tag == "Food") {
            GameObject se = Instantiate (Resources.Load ("Particles/GetFood"), hit.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy (se, 1.0f);
            // food音
            SoundManager.PlaySe ("GetFood");
            // Each attached fish adds a bonus, so with 2 fish a Food pickup gives 3.
            Food += 1 + (attachFishPoint ? attachFishPoint.count : 0);
            uiController.GetFood ();
            Utility.DestroyObject (hit.gameObject);
        }

        // ぶつかったのが卵だった場合
        if (hit.gameObject.tag == "Egg") {
            // An Egg adds a fish only if a fish point exists, but the egg is destroyed either way.
            if (attachFishPoint) {
                GameObject se = Instantiate (Resources.Load ("Particles/GetEgg"), hit.gameObject.transform.position, Quaternion.identity) as GameObject;
                Destroy (se, 1.0f);
                // 魚add音
                SoundManager.PlaySe ("AddFish");
                attachFishPoint.count += 1;
            }
            Utility.DestroyObject (hit.gameObject);
        }
    }

    /// <summary>
    /// Target facing, ±90; the applied angle is this times rotateCount.
    /// </summary>
    private float EulerAnglesY = 90; // 弾が撃ち出される角度
    private float rotateCount = 1;
    private bool isRightDirection = true; // 左右どちらに移動しているか
    public float rotateRate = 0.0333333f; // 角度を変更する速さ
}
