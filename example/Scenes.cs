// The scene stand-ins: Unity scenes are not written, so the host adds each scene's content when it loads.
using UnityEngine;

public static class Scenes
{
	public static void Build(string scene)
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		bool direct = scene == "ExtraLevel" || scene.StartsWith("Level");
		if (direct || scene.StartsWith("Time")) new GameObject("RoadCtrl").AddComponent<RoadCtrl>();
		if (direct) Object.Instantiate(Resources.Load("T0"), new Vector3(0, 1, 0), Quaternion.identity);
		if (scene.StartsWith("Level")) Object.Instantiate(Resources.Load(scene), Vector3.zero, Quaternion.identity);
		if (scene == "ExtraLevel") Object.Instantiate(Resources.Load("m8-e1"), Vector3.zero, Quaternion.identity);
		if (direct || scene == "Default") Object.Instantiate(Resources.Load("GameController"));
	}
}
