// Stand-in for the Google Universal Analytics service: records each event hit and prints it.
using System.Collections.Generic;
using UnityEngine;

public class Analytics
{
	public static Analytics gua = new Analytics();
	public List<string> Events = new List<string>();

	public void sendEventHit(string category, string action, string label, int value)
	{
		string hit = category + " / " + action;
		Events.Add(hit);
		Engine.Print("analytics: " + hit);
	}
}
