/*
 * Snaps a road piece into place so that its start point meets another piece's end point. It can
 * also build a chain of 10 random pieces under one shared RoadRoot object, which the first
 * instance to wake creates. Instance refers to the most recently awoken piece.
 */
using UnityEngine;

public class RoadInst : MonoBehaviour
{

    public static RoadInst Instance;
    public static GameObject root;
    public bool created;
    public GameObject player;
    private float createPosX;
    public bool inited;
    public Transform startPoint;
    public Transform endPoint;

    void Awake()
    {
        Instance = this;
        if (root == null)
        {
            root = new GameObject();
            root.name = "RoadRoot";
            root.isStatic = true;
        }
    }

	void Start () {
        
	}

    /// <summary>
    /// The start point is detached, the piece is hung under it, the start point is moved onto the
    /// target, and then the parents are restored. The piece keeps its rotation and its offset from
    /// its start point.
    /// </summary>
    public void FixRoadToPoint(Transform endPoint)
    {
        startPoint.transform.parent = transform.root;
        transform.parent = startPoint.transform;
        startPoint.transform.position = endPoint.position;
        transform.parent = transform.root;
        startPoint.parent = transform;
    }
    public void CreatScene()
    {
        RoadInst last = null;
        for (int i = 0; i < 10; i++)
        {
            int instNum = GameController.Instance.GetNowSceneData().roads[Random.Range(0, GameController.Instance.GetNowSceneData().roads.Length)];
            GameObject go = Instantiate(Resources.Load<GameObject>("PartsRoad" + instNum), new Vector3(0, 0, Resources.Load<GameObject>("PartsRoad" + instNum).transform.localPosition.z),
                 Resources.Load<GameObject>("PartsRoad" + instNum).transform.localRotation) as GameObject;
            // Pieces go under RoadRoot, and each after the first is snapped onto the previous one's endPoint.
            go.transform.parent = root.transform;
            if (last != null) go.GetComponent<RoadInst>().FixRoadToPoint(last.endPoint);
            last = go.GetComponent<RoadInst>();
        }
    }


	void Update () {
	
	}

    public void InitAfterPlayerSpawn()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        createPosX = 141;
        inited = true;
    }



}
