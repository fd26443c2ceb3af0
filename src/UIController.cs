/*
 * Drives a stamina gauge and a sound toggle. Stamina runs from 0 to 100. While ShowUI has enabled
 * play, it drops by 1 every staminaUseTime seconds, and GetFood adds 10. UpdateUI scales the gauge
 * bar's x by stamina/100. A click on a collider named "Sound" flips SoundManager's state, the icon
 * sprite and bgScroll's sound together.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

    public Sprite volumeOn;
    public Sprite volumeOff;
    public SpriteRenderer volumeSpriteRenderer;

    public BgScroll bgScroll;

    public GameObject foodGauge;
    public Transform foodGaugeTran;

    private int nowStamina = 100;
    private float staminaUseTime = 1.0f;
    private float nowStaminaUseTime = 0;
    bool isPlay = false;

    // Use this for initialization
    void Start ()
    {
        // Matches the icon to the sound state already held by SoundManager.
        if (SoundManager.isSound) {
            volumeSpriteRenderer.sprite = volumeOn;
        } else {
            volumeSpriteRenderer.sprite = volumeOff;
        }
    }

    /// <summary>
    /// ゲージ回復
    /// </summary>
    public void GetFood()
    {
        // Capped at 100, so a pickup at 95 leaves the gauge full.
        nowStamina += 10;
        if (nowStamina > 100) {
            nowStamina = 100;
        }
        UpdateUI ();
    }

    public void ShowUI(bool flg = true)
    {
        foodGauge.SetActive (flg);
        // isPlay gates the stamina drain in Update, so hiding the gauge also pauses it.
        isPlay = flg;
    }

    /// <summary>
    /// UI更新
    /// </summary>
    public void UpdateUI()
    {
        // For example, stamina 40 gives an x scale of 0.4 on the gauge bar.
        float gauage = (float)nowStamina / 100;
        foodGaugeTran.localScale = new Vector3 (gauage, 1, 1);
    }

    // Update is called once per frame
    void Update ()
    {
        // ゲージ実装
        if (isPlay) {
            nowStaminaUseTime += Time.deltaTime;
            if (nowStaminaUseTime >= staminaUseTime) {
                // Resets to 0 rather than subtracting, so at most one point is lost per frame and
                // the leftover time is dropped.
                nowStaminaUseTime = 0;
                nowStamina--;
                if (nowStamina <= 0) {
                    Debug.Log ("<color=red>GameOver</color>");
                    // Stamina stays at 0 and keeps logging each second while play continues.
                    nowStamina = 0;
                }
                UpdateUI ();
            }
        }

        if (Input.GetMouseButtonDown (0)) {
            // Uses the camera on this object; PlayerController finds this component on "Main
            // Camera".
            Ray ray = this.camera.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast (ray.origin, ray.direction, out hit, Mathf.Infinity) && hit.collider != null) {
                //ヒエラルキー上にある対象のオブジェクト名
                if (hit.collider.gameObject.name == "Sound") {
                    SoundManager.PlaySe ("ClickSound");

                    if (SoundManager.isSound) {
                        volumeSpriteRenderer.sprite = volumeOff;
                        bgScroll.ChangeSound (false);
                        SoundManager.IsSoundChange (false);
                    } else {
                        volumeSpriteRenderer.sprite = volumeOn;
                        bgScroll.ChangeSound (true);
                        SoundManager.IsSoundChange (true);
                    }
                }
            }
        }
    }
}
