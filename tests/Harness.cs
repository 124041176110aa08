using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Puts the engine stand-in and the game's statics back as a new process has them, with an empty
// data folder (or the given one, for a restart), for one test.
static class Harness
{
	static List<(FieldInfo field, object value)> initial;

	// The server stand-in shared by the tests; the game reads SERVER_URL / EXCHANGE_URL once, so they are set first.
	public static readonly StubServer.GameServer Server = new StubServer.GameServer(0);

	static Harness()
	{
		Server.Start();
		Environment.SetEnvironmentVariable("SERVER_URL", Server.BaseUrl);
		Environment.SetEnvironmentVariable("EXCHANGE_URL", Server.ExchangeUrl);
	}

	public static string Fresh(Local nation = Local.China, string dataPath = null)
	{
		Host.DataPath = dataPath ?? Directory.CreateTempSubdirectory("runner-test").FullName;
		Host.Reset();
		// The touch plugin's static events are emptied too, as in a new process (Host.Reset sends no OnDisable).
		foreach (FieldInfo f in typeof(Gesture).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		if (initial == null) {
			initial = new List<(FieldInfo, object)>();
			foreach (Type t in typeof(Clogo).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !t.IsGenericTypeDefinition && (!f.IsInitOnly || f.FieldType.IsArray))
						initial.Add((f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
		}
		foreach ((FieldInfo f, object v) in initial)
			if (f.IsInitOnly) Array.Copy((Array)v, (Array)f.GetValue(null), ((Array)v).Length);
			else f.SetValue(null, v is Array a ? a.Clone() : v);
		Localized.currentNation = nation;
		typeof(Localized).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return Host.DataPath;
	}

	// Kakao: a fresh data folder (or the given one) for the stand-in's local account KAKAO_USER_ID = kakaoId.
	public static string FreshKakao(string kakaoId, string dataPath = null)
	{
		Environment.SetEnvironmentVariable("KAKAO_USER_ID", kakaoId);
		return Fresh(Local.Korea, dataPath);
	}

	// The server stand-in's account for that Kakao id (null when it has none).
	public static StubServer.User ServerUser(string id) { lock (Server.Gate) return Server.Users.GetValueOrDefault(id); }

	// How `show` prints the alert with that text.
	public static string Alert(string text) => "alert: " + text.Replace("\n", "\\n");

	// Boots the start's scenes as the player does and runs the given commands, returning what they print.
	public static string Play(Local nation, params string[] commands)
	{
		Example.Start.Boot(nation);
		return Run(commands);
	}

	public static string Run(params string[] commands)
	{
		var o = new System.Text.StringBuilder();
		foreach (string c in commands) o.Append(Example.Start.Command(c));
		return o.ToString();
	}
}
