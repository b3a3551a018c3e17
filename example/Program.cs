using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The player's commands, one a line: tap X Y [S], drag X Y DX DY [S], pinch X Y D [S], wait S,
	/// drop N, screen, quit. Points are screen pixels with a top-left origin; S is seconds.
	/// </summary>
	public static class Commands
	{
		const float FrameTime = 1f / 60;

		static int Frames(string[] part, int index, int fallback) =>
			part.Length > index ? Math.Max(1, (int)Math.Round(Number(part[index]) / FrameTime)) : fallback;

		static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

		static Touch Finger(int id, float x, float y, float dx, float dy, TouchPhase phase) =>
			new Touch { fingerId = id, position = new Vector2(x, Screen.height - y), deltaPosition = new Vector2(dx, -dy), phase = phase };

		public static void Wait(int frames)
		{
			for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.Frame(null, new Touch[0]);
		}

		/// <summary>Runs one command; false once the game is to end.</summary>
		public static bool Run(string line)
		{
			string[] part = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (part.Length == 0) return true;
			switch (part[0])
			{
				case "tap":
				{
					// The GUI click comes on the first frame; the finger stays down for the held frames.
					float x = Number(part[1]), y = Number(part[2]);
					int frames = Frames(part, 3, 1);
					for (int i = 0; i < frames; i++)
						EngineHost.Frame(i == 0 ? new Vector2(x, y) : (Vector2?)null, new[] { Finger(0, x, y, 0, 0, i == 0 ? TouchPhase.Began : TouchPhase.Stationary) });
					EngineHost.Frame(null, new[] { Finger(0, x, y, 0, 0, TouchPhase.Ended) });
					break;
				}
				case "drag":
				{
					float x = Number(part[1]), y = Number(part[2]), dx = Number(part[3]), dy = Number(part[4]);
					int frames = Frames(part, 5, 10);
					EngineHost.Frame(null, new[] { Finger(0, x, y, 0, 0, TouchPhase.Began) });
					for (int i = 1; i <= frames; i++)
						EngineHost.Frame(null, new[] { Finger(0, x + dx * i / frames, y + dy * i / frames, dx / frames, dy / frames, TouchPhase.Moved) });
					EngineHost.Frame(null, new[] { Finger(0, x + dx, y + dy, 0, 0, TouchPhase.Ended) });
					break;
				}
				case "pinch":
				{
					// Two fingers either side of the point move apart by D in all (together when D is negative).
					float x = Number(part[1]), y = Number(part[2]), d = Number(part[3]);
					int frames = Frames(part, 4, 10);
					float gap = 100 + Math.Max(0, -d), step = d / 2 / frames;
					EngineHost.Frame(null, new[] { Finger(0, x - gap / 2, y, 0, 0, TouchPhase.Began), Finger(1, x + gap / 2, y, 0, 0, TouchPhase.Began) });
					for (int i = 1; i <= frames; i++)
					{
						float half = gap / 2 + step * i;
						EngineHost.Frame(null, new[] { Finger(0, x - half, y, -step, 0, TouchPhase.Moved), Finger(1, x + half, y, step, 0, TouchPhase.Moved) });
					}
					float end = gap / 2 + d / 2;
					EngineHost.Frame(null, new[] { Finger(0, x - end, y, 0, 0, TouchPhase.Ended), Finger(1, x + end, y, 0, 0, TouchPhase.Ended) });
					break;
				}
				case "wait":
					Wait(Frames(part, 1, 1));
					break;
				case "drop":
					Drop(int.Parse(part[1], CultureInfo.InvariantCulture));
					break;
				case "screen":
					ShowScreen();
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("commands: tap X Y [S] | drag X Y DX DY [S] | pinch X Y D [S] | wait S | drop N | screen | quit");
					break;
			}
			return !EngineHost.QuitRequested;
		}

		static string Show(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "{0:0.#} {1:0.#} {2:0.#}", v.x, v.y, v.z);

		/// <summary>What a renderer would show: the scene's main camera, crane and prizes, then the GUI drawn in the last frame.</summary>
		static void ShowScreen()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			GameObject camera = GameObject.Find("Main Camera"), crane = GameObject.Find("Crane_root");
			if (camera != null)
				Console.WriteLine("camera: position " + Show(camera.transform.position) + ", angles " + Show(camera.transform.rotation.eulerAngles)
					+ ", field of view " + camera.GetComponent<Camera>().fieldOfView.ToString("0.#", CultureInfo.InvariantCulture));
			if (crane != null)
			{
				S_Crane craneScript = crane.GetComponent<S_Crane>();
				S_PrizeManager prizes = GameObject.FindWithTag("PrizeManager").GetComponent<S_PrizeManager>();
				Console.WriteLine("crane: " + craneScript.mode_function + " at " + Show(crane.transform.position) + ", pegs open "
					+ craneScript.pegs.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
				Console.WriteLine("prizes: cabinet 0 " + prizes.prizeArray_0.length + ", cabinet 1 " + prizes.prizeArray_1.length);
			}
			foreach (Drawn drawn in EngineHost.Drawn) Console.WriteLine(drawn);
		}

		/// <summary>
		/// Stands in for the physics that would carry a prize off the edge: prize N of the cabinet in
		/// play is put in the chute, whose trigger reports it on the next physics step.
		/// </summary>
		static void Drop(int n)
		{
			S_ValueHolder holder = GameObject.FindWithTag("ValueHolder").GetComponent<S_ValueHolder>();
			S_PrizeManager prizes = GameObject.FindWithTag("PrizeManager").GetComponent<S_PrizeManager>();
			GameObject managerObject = GameObject.Find("GameManager");
			UnityScript.Lang.Array cabinet = holder.gameType == 0 ? prizes.prizeArray_0 : prizes.prizeArray_1;
			if (managerObject == null || cabinet == null || n < 0 || cabinet.length <= n)
			{
				Console.WriteLine("no prize " + n + " in the cabinet in play");
				return;
			}
			GameObject prize = (GameObject)cabinet[n];
			S_Prize script = prize.GetComponent<S_Prize>();
			Vector3 chute = managerObject.GetComponent<S_GameManager>().goal.transform.position;
			prize.transform.position = prize.transform.position + (chute - script.colliderObj_0.transform.position);
			Console.WriteLine("dropped prize " + n + ": " + ((System.Collections.Hashtable)holder.prizeTable[script.pHashIndex])["prefab"]);
			Wait(6);
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			Options options = new Options();
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--title": options.Title = args[++i]; break;
					case "--platform": options.Platform = args[++i]; break;
					case "--debug": options.Debug = true; break;
					case "--prefs": options.Prefs = args[++i]; break;
					default:
						Console.Error.WriteLine("usage: dotnet run --project example [-- --title zoo|cat|sweets|dog] [--platform android|ios|amazon] [--debug] [--prefs FILE]");
						return 2;
				}
			}
			Scenes.Boot(options, Environment.TickCount);
			string line;
			while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
			PlayerPrefs.Save();
			return 0;
		}
	}
}
