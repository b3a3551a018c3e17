/*
 * Exercises the on-screen catalog: opening it from the root menu, how entries split into pages,
 * wrapping page turns, stepping through details, and selling owned prizes. Results are judged by
 * the textures drawn and by the clone names in the catalog array.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

namespace Tests
{
	public class CatalogTests : Harness
	{
		/// <summary>
		/// Names of the objects on the current page, where an entry that is not owned shows as a
		/// Pf_Hatena clone.
		/// </summary>
		static string[] Shown() => Enumerable.Range(0, Prizes.prizeArray_catalog.length).Select(i => ((GameObject)Prizes.prizeArray_catalog[i]).name).ToArray();

		[Fact]
		public void CatalogShowsThePageOfTheLatestPrizeWithHiddenOnesAsUnknown()
		{
			// Owning row 2 and marking it latest makes the catalog open on that prize's page,
			// drawn as page 2.
			PrizeRow(2)["own"] = 1;
			Holder.latestPrizeID = 2;
			Run("tap 320 400", "tap 150 490");
			Assert.True(Holder.open_catalog);
			Assert.Equal(0, Time.timeScale);
			Assert.True(Drawn("num_24x48_2") && Drawn("GUI/catalog/kind/e/01"));
			Assert.Equal(new[] { "zoo_01(Clone)", "Pf_Hatena(Clone)" }, Shown());

			Run("tap 100 448");
			Assert.True(Holder.open_details);
			Assert.True(Drawn("detail_dsp_number") && Drawn("num_24x32_3"));
			Run("tap 496 144");
			Assert.False(Holder.open_details || Holder.open_catalog);
			// The catalog freezes time at 0 while it is open, and closing it puts back the scale
			// the holder keeps.
			Assert.Equal(Holder.timeScale, Time.timeScale);
			Assert.Empty(Shown());
			Assert.False(Catalog.pAnimeTransform.gameObject.active);
		}

		[Fact]
		public void PageTurnsWrapAtBothEnds()
		{
			// Turning back from the opening page wraps to the page drawn with the digits 1 and 0,
			// and turning forward from there returns to page 1.
			Run("tap 320 400", "tap 150 490", "tap 88 132", "wait 0.5");
			Assert.True(Drawn("num_24x48_1") && Drawn("num_24x48_0"));
			Assert.Equal(new[] { "Pf_Hatena(Clone)", "Pf_Hatena(Clone)" }, Shown());
			Run("tap 464 132", "wait 0.5");
			Assert.True(Drawn("num_24x48_1"));
			Assert.False(Drawn("num_24x48_0"));
		}

		[Fact]
		public void PagesStartAtEachNewKindAndAfterSixPrizes()
		{
			// Nine rows of one prefab: eight of kind 1, then one of kind 2.
			Array table = new Array();
			int[] kinds = { 1, 1, 1, 1, 1, 1, 1, 1, 2 };
			for (int i = 0; i < kinds.Length; i++)
				table.Push(new Hashtable { ["index"] = i, ["prefab"] = "zoo_00", ["kind"] = kinds[i], ["color"] = 0, ["size"] = 100, ["own"] = 0, ["crown_max"] = 0, ["crown_min"] = 0 });
			Holder.prizeTable = table;
			// Start is called again so the catalog reads the replaced table.
			Catalog.Start();
			// Index 5 sits on page 1 with six entries, index 7 on page 2 with the two kind-1 rows
			// left over, and index 8 alone on page 3, because a new kind always starts a page.
			foreach ((int index, string page, int shown) in new[] { (5, "num_24x48_1", 6), (7, "num_24x48_2", 2), (8, "num_24x48_3", 1) })
			{
				Catalog.ShowCatalog(index);
				Run("wait 0.1");
				Assert.True(Drawn(page), page);
				Assert.Equal(shown, Shown().Length);
			}
		}

		[Fact]
		public void DetailsStepThroughTheTableAndStopAtItsEnds()
		{
			// Details numbers are shown as index + 1, so stepping from index 0 is refused with the
			// error sound, and stepping forward shows 2.
			Catalog.ShowDetails(0, 0, 0, 0);
			// Reading Printed here discards earlier output, so the Contains check only sees sounds
			// from the next tap.
			Printed();
			Run("tap 140 140");
			Assert.Contains("sound: If_error", Printed());
			Run("tap 396 140");
			Assert.True(Drawn("num_24x32_2"));
			// At index 19 a forward step is refused and a back step shows 19, so the table ends at
			// 20 rows.
			Catalog.ShowDetails(19, 0, 0, 0);
			Printed();
			Run("tap 396 140");
			Assert.Contains("sound: If_error", Printed());
			Run("tap 140 140");
			Assert.True(Drawn("num_24x32_9") && Drawn("num_24x32_1"));
		}

		[Fact]
		public void SellingPaysThePriceDownToTheLastOne()
		{
			// Each sale pays 4 coins, 30 to 34 to 38. The last copy drops the owned kind count to
			// 0, and a tap with none left pays nothing.
			PrizeRow(2)["own"] = 2;
			Holder.ownKindNum = 1;
			Catalog.ShowDetails(2, 0, 0, 0);
			Run("tap 456 444");
			Assert.Equal(34, Holder.coins);
			Assert.Equal(1, PrizeRow(2)["own"]);
			// The saved table keeps one row per '_' segment, with the owned count as its first
			// comma field.
			Assert.Equal("1,", PlayerPrefs.GetString("prizeTable", string.Empty).Split('_')[2].Substring(0, 2));
			Run("tap 456 444");
			Assert.Equal(38, Holder.coins);
			Assert.Equal(0, Holder.ownKindNum);
			Assert.Equal(new[] { "Pf_Hatena(Clone)" }, Shown());
			Run("tap 456 444");
			Assert.Equal(38, Holder.coins);
			Assert.Equal(0, PrizeRow(2)["own"]);

			Run("tap 456 548");
			Assert.True(Holder.open_catalog);
			Assert.True(Drawn("num_24x48_2"));
		}
	}
}
