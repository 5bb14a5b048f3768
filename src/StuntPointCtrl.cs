using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A clickable stunt marker; R, L, F and B choose which stunt flag a click opens.
/// </summary>
public class StuntPointCtrl : MonoBehaviour
{


    public bool isClick;

    public bool R;
    public bool L;
    public bool F;
    public bool B;

    void Start()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
    }

    void Update()
    {
        // Once the truck is more than 10 units past this marker, and a flag it opened has closed, it is removed; unclicked, it counts as a missed stunt.
        if (TruckController.Instance.transform.position.x - transform.position.x > 10 && !IsInvoking("Over"))
        {
            if (!isClick) BodyOnCollision.Instance.FailOne();
            Debug.Log(name);
            Debug.Log(transform.position);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Marks the stunt done and opens each selected flag for 0.3 s; a click while a flag is already open does not extend it.
    /// </summary>
    public void Log()
    {
        isClick = true;
        GameController.Instance.PlaySE("stuntclick");
        Debug.Log("dostunt");
        if (R)
        {

            if (!GameController.Instance.okR)
            {
                GameController.Instance.okR = true;
                Invoke("Over", 0.3f);
            }
        }
        if (L)
        {
            if (!GameController.Instance.okL)
            {
                GameController.Instance.okL = true;
                Invoke("Over", 0.3f);
            }
        }
        if (F)
        {
            if (!GameController.Instance.okF)
            {
                GameController.Instance.okF = true;
                Invoke("Over", 0.3f);
            }
        }
        if (B)
        {
            if (!GameController.Instance.okB)
            {
                GameController.Instance.okB = true;
                Invoke("Over", 0.3f);
            }
        }
    }

    /// <summary>
    /// Closes every flag this marker selects, including any opened by another marker.
    /// </summary>
    void Over()
    {
        if (R)
        {
            GameController.Instance.okR = false;
        }
        if (L)
        {
            GameController.Instance.okL = false;
        }
        if (F)
        {
            GameController.Instance.okF = false;
        }
        if(B)
        {
            GameController.Instance.okB = false;
        }
    }
}
