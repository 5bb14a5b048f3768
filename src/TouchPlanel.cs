using UnityEngine;
using System.Collections.Generic;

public class TouchPlanel : MonoBehaviour {

    private Vector2 lastPoint;
    private List<Toucher> touchers = new List<Toucher>();

    void CloseTutorial()
    {
    }

    // Update is called once per frame
    void Update()
    {
        #if UNITY_EDITOR

        #else
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    Toucher toucher = new Toucher();
                    toucher.touchId = Input.touches[i].fingerId;
                    toucher.startPosition = Input.touches[i].position;
                    toucher.nowtime = Time.time;
                    touchers.Add(toucher);
                }


                if (Input.touches[i].phase == TouchPhase.Ended)
                {
                    for (int j = 0; j < touchers.Count; j++)
                    {
                        if (touchers[j].touchId == Input.touches[i].fingerId)
                        {
                            if (Time.time - touchers[j].nowtime < 0.5f)
                            {
                                Vector2 direction = Input.touches[i].position - touchers[j].startPosition;
                                float absX = Mathf.Abs(direction.x);
                                float absY = Mathf.Abs(direction.y);

                                if (absX > 50 || absY > 50)
                                {

                                    if (absY > absX)
                                    {
                                        if (direction.y > 0)
                                        {
                                            Debug.Log("Up");
                                            iTweenWithFunction.Instance.DoStunt(3);
                                        }
                                        if (direction.y < 0)
                                        {
                                            Debug.Log("Down");
                                            iTweenWithFunction.Instance.DoStunt(2);
                                        }
                                    }
                                    else
                                    {
                                        if (direction.x > 0)
                                        {
                                            Debug.Log("Right");
                                            iTweenWithFunction.Instance.DoStunt(0);
                                        }
                                        if (direction.x < 0)
                                        {
                                            CloseTutorial();
                                            iTweenWithFunction.Instance.DoStunt(1);
                                        }
                                    }
                                }
                                else
                                {
                                    Debug.Log("TooShort");
                                }
                            }
                            else
                            {
                                Debug.Log("TooSlow");
                            }
                            touchers.Remove(touchers[j]);
                        }
                    }
                }

            }
        }
        #endif
    }

	
}

public class Toucher
{
    public int touchId;
    public Vector2 startPosition;
    public float nowtime;
}
