using System;
using System.Collections;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Boots the example's scenes on a fresh engine (PlayerPrefs cleared, Random seeded) for each
	/// test, and captures what the game prints.
	/// </summary>
	public abstract class Harness : IDisposable
	{
		readonly StringWriter output = new StringWriter();
		readonly TextWriter console = Console.Out;

		protected Harness() : this(new Options { Prefs = null }) { }

		protected Harness(Options options)
		{
			Console.SetOut(output);
			Scenes.Boot(options, 7);
		}

		/// <summary>Every test also fails when a script threw, as Unity's console would show.</summary>
		public void Dispose()
		{
			Console.SetOut(console);
			Billing.Store.AnswerPaidForTest(false);
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>What the game printed since the last call.</summary>
		protected string Printed()
		{
			string text = output.ToString();
			output.GetStringBuilder().Clear();
			return text;
		}

		protected static void Run(params string[] commands)
		{
			foreach (string command in commands) Commands.Run(command);
		}

		protected static T Find<T>(string tag) where T : Component => GameObject.FindWithTag(tag).GetComponent<T>();
		protected static S_ValueHolder Holder => Find<S_ValueHolder>("ValueHolder");
		protected static S_PrizeManager Prizes => Find<S_PrizeManager>("PrizeManager");
		protected static S_SoundMachine Sound => Find<S_SoundMachine>("SoundMachine");
		protected static S_OnScreenCatalog Catalog => Find<S_OnScreenCatalog>("OnScreenCatalog");
		protected static S_GameManager Manager => GameObject.Find("GameManager").GetComponent<S_GameManager>();

		protected static bool Drawn(string name) => EngineHost.Drawn.Any(d => d.Kind == "texture" && d.Name == name);

		protected static Hashtable PrizeRow(int index) => (Hashtable)Holder.prizeTable[index];

		/// <summary>The sound machine's sources: 0 BGM, 1 jingle, 2 effects.</summary>
		protected static AudioSource Source(int index) => Sound.transform.Cast<Transform>().ElementAt(index).GetComponent<AudioSource>();

		/// <summary>The day key CheckBonus compares: (year % 100) * 1000 + day of year.</summary>
		protected static int Today => DateTime.Now.Year % 100 * 1000 + DateTime.Now.DayOfYear;

		/// <summary>From the title through the root menu to a cabinet, ready once its prizes settle.</summary>
		protected static void EnterPlay(int cabinet)
		{
			Run("tap 320 400", cabinet == 1 ? "tap 150 220" : "tap 450 220", "wait 15");
			Assert.Equal(10, Manager.gameState);
		}
	}
}
