/*
 * Builds the level's road from prefab pieces when Init is called, choosing by GameController's
 * game mode. Mode 1 lays 20 pieces picked at random from the current scene data, each snapped end
 * to start with RoadInst.FixRoadToPoint. Mode 2 lays the same chain from the challenge data, then
 * places 5 more pieces from the RoadDate resource in a run along x. In mode 2, Update keeps that
 * run at 5 pieces by destroying the oldest once the player passes its End point and appending a
 * new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadCtrl : MonoBehaviour
{
    public GameObject player;
    public RoadInst lastRoad;
    public List<RoadInst> roadList;
    private GameObject nowRoad;
    /// <summary>
    /// Mode 2 pieces in placement order, oldest first, so index 0 is the next one removed.
    /// </summary>
    public List<GameObject> loadedRoad = new List<GameObject>();
    /// <summary>
    /// x where the first mode 2 piece goes; afterwards it holds the End x of the last placed piece.
    /// </summary>
    public float distance = 17.0f;
    /// <summary>
    /// Current lane z for mode 2 pieces, toggled between 0 and -4 by lane-change pieces.
    /// </summary>
    public float nowW;
    public RoadListDate roadate;

    public  void Init()
    {
        // The player is looked up here, so Init must run after the Player-tagged object exists.
        player = GameObject.FindGameObjectWithTag("Player");
        if (GameController.Instance.GameMode == 1)
        {
            CreatScene();
        }
        if(GameController.Instance.GameMode == 2)
        {
            roadate = ((GameObject)Resources.Load("RoadDate")).GetComponent<RoadListDate>();
            CreatChallengeScene();
        }

    }

    void Update()
    {
        if (GameController.Instance.GameMode == 2&&loadedRoad.Count>0 )
        {
            // Once the player's x passes the oldest piece's End x, that piece is removed and
            // AddRoad appends one after the newest, so the count stays the same.
            if (loadedRoad[0].transform.FindChild("End").transform.position.x < player.transform.position.x)
            {
                Destroy(loadedRoad[0]);
                loadedRoad.RemoveAt(0);
                AddRoad();
            }
        }
    }

    public  void CreatScene()
    {
        for (int i = 0; i < 20; i++)
        {
            int instNum = GameController.Instance.GetNowSceneData().roads[Random.Range(0, GameController.Instance.GetNowSceneData().roads.Length)];
            // The x offset i*142 only decides where the first piece sits; every later piece is
            // moved by FixRoadToPoint.
            GameObject go = Instantiate(Resources.Load<GameObject>("PartsRoad" + instNum), new Vector3(0 + (i * 142), 0, Resources.Load<GameObject>("PartsRoad" + instNum).transform.localPosition.z),
                Resources.Load<GameObject>("PartsRoad" + instNum).transform.localRotation) as GameObject;
            go.transform.parent = transform;
            if (roadList.Count == 0)
            {
                roadList.Add(go.GetComponent<RoadInst>());
            }
            else
            {
                go.GetComponent<RoadInst>().FixRoadToPoint(roadList[roadList.Count - 1].endPoint);
                roadList.Add(go.GetComponent<RoadInst>());
            }
        }
        StaticBatchingUtility.Combine(gameObject);
    }

    public void CreatChallengeScene()
    {
        for (int i = 0; i < 20; i++)
        {
            int instNum = GameController.Instance.GetNowChanlengeSceneData().roads[Random.Range(0, GameController.Instance.GetNowChanlengeSceneData().roads.Length)];
            GameObject go = Instantiate(Resources.Load<GameObject>("PartsRoad" + instNum), new Vector3(0 + (i * 142), 0, Resources.Load<GameObject>("PartsRoad" + instNum).transform.localPosition.z),
                 Resources.Load<GameObject>("PartsRoad" + instNum).transform.localRotation) as GameObject;
            go.transform.parent = transform;
            if (roadList.Count == 0)
            {
                roadList.Add(go.GetComponent<RoadInst>());
            }
            else
            {
                go.GetComponent<RoadInst>().FixRoadToPoint(roadList[roadList.Count - 1].endPoint);
                roadList.Add(go.GetComponent<RoadInst>());
            }
        }

        for (int i = 0; i < 5; i++)
        {
            if (i != 0)
            {
                // Each piece after the first starts at the x of the previous piece's End child.
                distance = nowRoad.transform.FindChild("End").transform.position.x;
            }
            // About one placement in ten is a lane change. From lane 0 the r piece is placed and
            // later pieces shift to z -4; from any other lane the l piece brings them back to 0.
            // Lane-change pieces themselves sit at z 0.
            if (Random.Range(0.0f, 1.0f) < 0.1f)
            {
                if (nowW == 0)
                {
                    nowRoad = Instantiate(roadate.r);
                    nowRoad.transform.position = new Vector3(distance, 0, 0);
                    nowW = -4;
                }
                else
                {
                    nowRoad = Instantiate(roadate.l);
                    nowRoad.transform.position = new Vector3(distance, 0, 0);
                    nowW = 0;
                }
            }
            else
            {
                nowRoad = Instantiate(roadate.roadList[Random.Range(0, roadate.roadList.Length)]);
                nowRoad.transform.position = new Vector3(distance, 0, nowW);
            }
            loadedRoad.Add(nowRoad);
        }

        // Pieces from the loop above are not parented to this object, so this combine covers only
        // the chained pieces.
        StaticBatchingUtility.Combine(gameObject);
    }

    private void AddRoad()
    {
        // Same placement rule as the second loop of CreatChallengeScene, using nowRoad as the
        // newest piece.
        distance = nowRoad.transform.FindChild("End").transform.position.x;
        if (Random.Range(0.0f, 1.0f) < 0.1f)
        {
            if (nowW == 0)
            {
                nowRoad = Instantiate(roadate.r);
                nowRoad.transform.position = new Vector3(distance, 0, 0);
                nowW = -4;
            }
            else
            {
                nowRoad = Instantiate(roadate.l);
                nowRoad.transform.position = new Vector3(distance, 0, 0);
                nowW = 0;
            }
        }
        else
        {
            nowRoad = Instantiate(roadate.roadList[Random.Range(0, roadate.roadList.Length)]);
            nowRoad.transform.position = new Vector3(distance, 0, nowW);
        }
        loadedRoad.Add(nowRoad);
    }

}
