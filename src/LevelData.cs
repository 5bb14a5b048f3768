/*
 * Serializable records edited in the inspector and held by MainData: settings per level, road
 * indices per scene, and lists of road prefabs.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelData  {
	public string levelName;
	public int scene = 1;
	public int itemCount;
    public int effectCount;
    public int[] failCount;
}

[Serializable]
public class SceneData
{
    public int[] roads;
}

[Serializable]
public class RoadList
{
    public GameObject[] roads;
}
