using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

/// <summary>Runs the host the way a player does: a new program on a scene, commands typed on its input.</summary>
public class Player
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "truck-prefs-" + Guid.NewGuid().ToString("N") + ".json");
	public string Output = "";

	public string Play(string commands, string scene = "Default", string proxy = null)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll") + " " + scene)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		start.Environment["PLAYERPREFS_FILE"] = Prefs;
		if (proxy != null) start.Environment["http_proxy"] = proxy;
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(string.Join("\n", commands.Split(';').Select(c => c.Trim())) + "\n");
			p.StandardInput.Close();
			Output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
		}
		return Output;
	}

	/// <summary>Changes saved values, after a first start has seeded the save.</summary>
	public void Save(params object[] pairs)
	{
		if (!File.Exists(Prefs)) Play("wait 0.1");
		JsonObject save = JsonNode.Parse(File.ReadAllText(Prefs)).AsObject();
		for (int i = 0; i < pairs.Length; i += 2) save[(string)pairs[i]] = JsonValue.Create(pairs[i + 1]);
		File.WriteAllText(Prefs, save.ToJsonString());
	}

	public static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

	/// <summary>The output from the last line with this command on.</summary>
	public string After(string command)
	{
		int at = Output.LastIndexOf("> " + command, StringComparison.Ordinal);
		return at < 0 ? "" : Output.Substring(at);
	}
}
