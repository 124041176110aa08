// The start: plays the part of Unity's scenes and player. Unity builds each scene's objects from the scene
// file and runs the frames; here the builders (Scenes*.cs) build the objects and the commands read from
// standard input (Start.cs) run the frames and feed the player's input.
//
//   dotnet run --project example -- [--nation china|korea] [--scene NAME]      (defaults: china, logo)
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Local nation = Local.China;
			string scene = null;   // the logo scene (GlobalData is not touched before the nation is set: its
			                       // static fields read Localized.Instance, which is built once for currentNation)
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				string next = i + 1 < args.Length ? args[i + 1] : null;
				if (a == "--nation" && next != null)
				{
					switch (next.ToLowerInvariant())
					{
						case "china": nation = Local.China; break;
						case "korea": nation = Local.Korea; break;
						default:
							Console.Error.WriteLine("unknown nation: " + next + " (china|korea)");
							return 2;
					}
					i++;
				}
				else if (a == "--scene" && next != null)
				{
					scene = next;
					i++;
				}
				else
				{
					Console.Error.WriteLine("usage: example [--nation china|korea] [--scene NAME]");
					return 2;
				}
			}

			// The servers are the stand-in on this machine unless the settings say otherwise (never the address the code names).
			if (Environment.GetEnvironmentVariable("SERVER_URL") == null) Environment.SetEnvironmentVariable("SERVER_URL", "http://127.0.0.1:8080");
			if (Environment.GetEnvironmentVariable("EXCHANGE_URL") == null) Environment.SetEnvironmentVariable("EXCHANGE_URL", "http://127.0.0.1:8080/exchange?codeid=");
			Start.Boot(nation, scene);
			Start.Run(Console.In, Console.Out);
			return 0;
		}
	}
}
