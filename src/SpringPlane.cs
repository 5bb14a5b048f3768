/*
 * When a PlayerBody collider enters, sends springForce to AddImForce receivers up its hierarchy
 * and plays a stretch animation and a jump sound. Further hits are ignored for 0.5 s.
 */
using UnityEngine;

public class SpringPlane : MonoBehaviour {

    // バネの力。インスペクターから変えられる(変えられない時はLimbの値を書き換えて
    public float springForce = 200.0f;
    // 起動できるか（連続起動防止）
    bool isCanUse = true;

    // Use this for initialization
    void Start()
    {

    }

    //バネアニメーション
    void PlayerAnimation()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("y", 2, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
        // The delay lets the stretch finish first, so the whole bounce lasts 1 s, longer than the
        // 0.5 s lock.
        iTween.ScaleTo(gameObject, iTween.Hash("y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear, "delay", 0.5f));
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // 衝突した相手のタグを確かめる
        if (collision.gameObject.tag == "PlayerBody" && isCanUse)
        {
            isCanUse = false;
            collision.gameObject.SendMessageUpwards("AddImForce", springForce);
            PlayerAnimation();
            MasterAudio.PlaySound("Jump");
            Invoke("Reset", 0.5f);
        }
    }

    void Reset()
    {
        isCanUse = true;
    }
}
