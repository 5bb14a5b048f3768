/*
 * Plays the Erro sound and starts Show on every UITween in list that is not already tweening, so
 * repeated calls leave running tweens alone.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class LockLevelEffect : MonoBehaviour {

    public UITween[] list;

    // Use this for initialization
	void Start () {
        
	}
	public void Show()
    {
        MasterAudio.PlaySound("Erro");
        for (int i = 0; i < list.Length; i ++)
        {
            if (!list[i].isTweening)
            {
                list[i].Show();
            }
        }
    }
}
