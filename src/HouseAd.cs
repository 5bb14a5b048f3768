/*
 * Shows a web-fetched banner in a RawImage scaled by Scaler and opens its link on click.
 * loadbanner splits a text reply on "-vg-", keeps the second piece as the click base and loads the
 * third as the image. The static CurrentShowings map, shared by every HouseAd, marks image URLs in
 * use so banners avoid showing the same one. OnClick opens the link, then frees the image after
 * five seconds and loads another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(UnityEngine.UI.RawImage))]
public class HouseAd : MonoBehaviour {

    private string currentFile = string.Empty;

	public float 					Scaler 		 = 0.5f;
    private int     maxAttempts = 10;
    /// <summary>
    /// Keyed by image URL; true while some HouseAd shows that image, set back to false on disable
    /// or after a click.
    /// </summary>
    public static Dictionary<string,bool> CurrentShowings;

	private RectTransform 			trans;
    public GameObject LoaderGraphic;
    private Texture2D 		bannerimg;
	private UnityEngine.UI.RawImage 	image;

    private string bannerurl;
    private int attempts = 0;

	void OnEnable(){
        attempts = 0;
        if (CurrentShowings == null)
        {
            CurrentShowings = new Dictionary<string, bool>();
        }

		image = GetComponent<UnityEngine.UI.RawImage>();
		trans = GetComponent<RectTransform>();
        image.enabled = false;
        StartCoroutine (loadbanner ());
        if (LoaderGraphic){
            LoaderGraphic.SetActive(true);
        }
	} 
    void OnDisable()
    {
        attempts = 0;
        // Frees this banner's image for other HouseAds; skipped if no image was ever claimed.
        if (CurrentShowings != null && currentFile  != string.Empty && CurrentShowings.ContainsKey(currentFile))
        {
            CurrentShowings[currentFile] = false;
        }
    }

    public void OnClick(){
        StartCoroutine (makeclick ());
    }
    
    IEnumerator loadbanner()
    {
        WWW www = new WWW("http://mads.example/md.request.php?s=YOUR_SITE_KEY&o=YOUR_PUBLISHER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
        yield return www;

        if (www.size == 0)
        {
           yield break;
        }

        string[] arr = www.text.Split(new string[] { "-vg-" }, System.StringSplitOptions.None);

        // Fewer than three pieces means no image URL, so nothing is shown.
        if (arr.Length < 3)
        {
            yield break;
        }
        
        bannerurl = arr[1];

        www = new WWW(arr[2]);
        // A URL already marked true is shown elsewhere; with maxAttempts 10, the eleventh clash
        // deactivates this object.
        if (CurrentShowings.ContainsKey(www.url)){
            if (!CurrentShowings[www.url]){
                CurrentShowings[www.url] = true;
            }else{
                attempts++;
                StopCoroutine(loadbanner());
                if (attempts <= maxAttempts)
                {
                    StartCoroutine(loadbanner());
                } else {
                	this.gameObject.SetActive(false);	
                }
                yield break;
            }
        }else{
            CurrentShowings.Add(www.url,true);
        }
        currentFile = www.url;

	    // The texture is created once and reused for every later banner.
	    if (bannerimg == null) bannerimg = new Texture2D (300,250,TextureFormat.ARGB32,false);
		yield return www;
		www.LoadImageIntoTexture (bannerimg);
		image.texture = bannerimg;

		trans.sizeDelta = new Vector2(
			image.texture.width * Scaler,
			image.texture.height* Scaler);
        if (LoaderGraphic)
        {
            LoaderGraphic.SetActive(false);
        }
        image.enabled = true;
	}

	public void OnUp(){
		image.color = new Color(1,1,1,1);
		trans.sizeDelta = new Vector2(
			image.texture.width * Scaler,
			image.texture.height* Scaler);
	}
	public void OnDown (){
		image.color = new Color(1,1,1,0.8f);
		// Press feedback: with Scaler 0.5, a 300-wide image grows from 150 to 165 and fades
		// slightly until OnUp.
		trans.sizeDelta = new Vector2(
			image.texture.width * Scaler * 1.1f,
			image.texture.height* Scaler * 1.1f);
	}
	

    IEnumerator makeclick()
    {
        // The reply text is opened directly as the link.
        WWW www = new WWW(bannerurl + "&givelink=1");
        yield return www;
        Application.OpenURL(www.text);
        StartCoroutine(loadnewbanner());
    }
    IEnumerator loadnewbanner()
    {
        yield return new WaitForSeconds(5);
        CurrentShowings[currentFile] = false;
        StartCoroutine(loadbanner());
    }
}
