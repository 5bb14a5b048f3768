/*
 * Chains the pieces of the challenge-mode track. Each piece waits until InitAfterPlayerSpawn gives
 * it the player. Once the player passes the piece's x plus 1, it spawns one random prefab m8-e1 to
 * m8-e5, with the int Random.Range upper bound being exclusive. The new piece is placed
 * challengePrefabX[p-1] further along, gets its own index and is initialised.
 */
using UnityEngine;

public class MEInst : MonoBehaviour {

    public bool created;
    public GameObject player;
    public static MEInst Instance;
    public bool inited;
    public int p;
	// Use this for initialization
	void Awake () {
        Instance = this;
	}
	
	void Start () {
	
	}

    // Update is called once per frame
    void Update () {
        if (inited)
        {
            // created makes sure each piece spawns only one successor.
            if (transform.localPosition.x + 1 < player.transform.position.x && !created)
            {
                created = true;
                int i = Random.Range(1, 6);
                GameObject go = Instantiate(Resources.Load<GameObject>("m8-e" + i.ToString()), new Vector3(transform.localPosition.x + (Resources.Load<GameObject>("MainData").GetComponent<MainData>().challengePrefabX[p - 1]), transform.localPosition.y, transform.localPosition.z), Quaternion.identity) as GameObject;
                go.GetComponent<MEInst>().p = i;
                go.GetComponent<MEInst>().InitAfterPlayerSpawn();
            }
            // The piece removes itself once the player is past its far end; for example, with x 10
            // and width 20, the next piece spawns at 30 when the player passes 11, and this one is
            // destroyed past 31.
            if (transform.localPosition.x + 1 + Resources.Load<GameObject>("MainData").GetComponent<MainData>().challengePrefabX[p - 1] < player.transform.position.x)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void InitAfterPlayerSpawn () {
        player = GameObject.FindGameObjectWithTag("Player");
        inited = true;
    }
}
