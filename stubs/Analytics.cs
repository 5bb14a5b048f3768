// Stand-in for the Google Universal Analytics service: prints each event hit.
using UnityEngine;

public class Analytics
{
	public static Analytics gua = new Analytics();

	public void sendEventHit(string category, string action, string label, int value)
	{
		Engine.Print("analytics: " + category + " / " + action);
	}
}
