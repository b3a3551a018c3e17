/*
 * Checks that saved values survive destroying the value holder and loading SceneLoad again, which
 * builds a new holder from saved data with the run count advanced.
 */
using System.Collections;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ValueHolderTests : Harness
	{
		[Fact]
		public void SavedValuesAndPrizeColumnsComeBackOnTheNextRun()
		{
			Hashtable prize = (Hashtable)Holder.prizeTable[3];
			prize["own"] = 2;
			prize["size_max"] = 150;
			prize["crown_min"] = 1;
			Holder.language = 1;
			Holder.SaveEverything();
			// AddCoins runs after SaveEverything, yet the reloaded count still includes these 7
			// coins.
			Holder.AddCoins(7);

			Object.Destroy(GameObject.FindWithTag("ValueHolder"));
			Run("wait 0.1");
			EngineHost.Load("SceneLoad");

			Assert.Equal(37, Holder.coins);
			Assert.Equal(1, Holder.language);
			Assert.Equal(2, Holder.runCount);
			Assert.Equal(1, Holder.ownKindNum);
			Hashtable loaded = (Hashtable)Holder.prizeTable[3];
			// The test sets only own, size_max and crown_min. size_min and crown_max must come
			// back as 137 and 0.
			Assert.Equal(new object[] { 2, 150, 137, 0, 1 }, new[] { loaded["own"], loaded["size_max"], loaded["size_min"], loaded["crown_max"], loaded["crown_min"] });
		}
	}
}
