// The start: it plays the engine's part. It builds the scene's two GameObjects, sets the manager's
// inspector strings from name=value arguments, sends Awake, OnEnable and Start, then for each line of
// standard input one Update and the named call ("ShowAdmobRewardBasedVideo 2"), as a button would.
using System;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;

class Program
{
	static void Main(string[] args)
	{
		GameObject game = new GameObject();
		game.AddComponent<GameStateManager>();
		game.AddComponent<TimeChallenge>();
		GameObject ads = new GameObject();
		AdsManager manager = ads.AddComponent<AdsManager>();
		foreach (string arg in args)
		{
			int at = arg.IndexOf('=');
			typeof(AdsManager).GetField(arg.Substring(0, at)).SetValue(manager, arg.Substring(at + 1));
		}
		GameObject[] scene = { game, ads };
		Send(scene, "Awake");
		Send(scene, "OnEnable");
		Send(scene, "Start");

		Stopwatch frame = Stopwatch.StartNew();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			Time.deltaTime = (float)frame.Elapsed.TotalSeconds;
			frame.Restart();
			Send(scene, "Update");
			ads.SendMessage(words[0], words.Length > 1 ? int.Parse(words[1]) : null);

			// What Unity's inspector would show: the reward flags that are set.
			foreach (FieldInfo field in typeof(AdsManager).GetFields())
			{
				if (field.FieldType == typeof(bool) && (bool)field.GetValue(manager))
				{
					Console.WriteLine("[inspector] " + field.Name + " = true");
				}
			}
		}
	}

	// The engine sends its messages only to the components that have them.
	static void Send(GameObject[] scene, string message)
	{
		foreach (GameObject gameObject in scene)
		{
			gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
