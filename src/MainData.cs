/*
 * Configuration tables on the Resources prefab "MainData", indexed by LevelNum-1, TruckNum, and
 * piece number minus 1.
 */
using UnityEngine;

public class MainData : MonoBehaviour {

    public LevelData[] levelData;
    public TruckData[] truckData;
    public float[] challengePrefabX;
    public SceneData[] sceneData;

}
