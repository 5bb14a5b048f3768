using UnityEngine;

/**
 *  AdControl should exist in your first scene's first frame (usually a logo or splash screen).
 *
 * Holds the ad settings and ids for the current build.
 *
 * Attach to EMPTY GameObject in your beginning scene
 */

public class AdControl : MonoBehaviour {

	[Header("Ad options")]
	public	bool 	IsAmazonBuild 	= false;
	public	bool	UseMobileCore	= false;

    [Header("SuperSonic")]
    public string SuperSonicID;
    
    [Header("Admob")]
    public string GoogleAdID;
    public string AmazonAdID;
    public string iOsAdID;

    [Header("Mobilcore")]
    public string DevHash;

    [Header("Cross Promo")]
    public string iOsCrossPromoID;
	public string GoogleCrossPromoID;
    static bool dirty = false;

    private static AdControl instance = null;

    public static AdControl Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject();

                AdControl ad = go.AddComponent<AdControl>();

                ad.AmazonAdID           = "-vg- Using -vg- placeholder -vg-";
                ad.GoogleAdID           = "-vg- Using -vg- placeholder -vg-";
                ad.GoogleCrossPromoID   = "-vg- Using -vg- placeholder -vg-";
                ad.iOsAdID              = "-vg- Using -vg- placeholder -vg-";
                ad.iOsCrossPromoID      = "-vg- Using -vg- placeholder -vg-"; 

                instance    = ad;
                dirty       = true;

                Object.Destroy(ad);
            }
            return instance;
        }
    }

    void Awake()
    {

        if (instance == null || dirty)
        {
            instance = this;
            dirty = false;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }

    void Start() {
    
    }

    public string GetPlatformID(){
        if (IsAmazonBuild)
        {
            return AmazonAdID;
        }
        return GoogleAdID;
    }
    public string GetSuperSonicID()
    {
        return SuperSonicID;
    }

	public string GetCrossID(){
		#if UNITY_ANDROID
		return GoogleCrossPromoID;
		#else
		return iOsCrossPromoID;
		#endif
	}

}
