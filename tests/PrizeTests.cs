/*
 * Follows prizes on the cabinets: winning one (ownership, size records, crowns, saving, the
 * details view, then the catalog), generation within scale bands, draws for new players, removal
 * of prizes that fall out, collider switching by position, saving and reloading layouts, and
 * keeping progress across a restart through a prefs file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PrizeTests : Harness
	{
		static GameObject Prize(int index) => (GameObject)Prizes.prizeArray_0[index];

		[Fact]
		public void APrizeInTheChuteIsOwnedSavedAndShownInDetailsThenInTheCatalog()
		{
			EnterPlay(0);
			S_Prize prize = Prize(0).GetComponent<S_Prize>();
			// Hash, size and count are read before the drop so the asserts below can compare
			// against them.
			int hash = prize.pHashIndex, size = prize.pSize, count = Prizes.prizeArray_0.length;
			int tableSize = (int)PrizeRow(hash)["size"];
			Printed();
			Run("drop 0");

			Hashtable row = PrizeRow(hash);
			Assert.Equal(1, row["own"]);
			// On a first win, the size records take the larger and the smaller of the won size and
			// the row's own size.
			Assert.Equal(Math.Max(size, tableSize), row["size_max"]);
			Assert.Equal(Math.Min(size, tableSize), row["size_min"]);
			Assert.Equal(1, Holder.ownKindNum);
			Assert.Equal(hash, Holder.latestPrizeID);
			// The saved table splits rows on '_', and the won row starts with an owned count of 1.
			Assert.StartsWith("1,", PlayerPrefs.GetString("prizeTable", string.Empty).Split('_')[hash]);
			Assert.Equal(count - 1, Prizes.prizeArray_0.length);
			Assert.True(Holder.open_details);
			Assert.Equal(0, Time.timeScale);
			Assert.True(Drawn("GUI/catalog/e/mes_newprize"));
			Assert.Contains("sound: jgl_prizeGet", Printed());

			Run("tap 496 144", "tap 575 890", "tap 184 215", "wait 0.1");
			Assert.True(Holder.open_catalog);
			Assert.True(Drawn("GUI/catalog/e/bt_detail"));
			Assert.True(Drawn("GUI/catalog/kind/e/" + ((int)row["kind"]).ToString("00")));
		}

		[Fact]
		public void GoaledPrizeKeepsSizeRecordsAndCrownsOnBothSides()
		{
			EnterPlay(0);
			// Row 2 is won seven times in the table below. A size above the current maximum shows
			// sizemax and adds a max crown, a size below the current minimum shows sizemin and
			// adds a min crown, and the first win or a size between the two shows no crown. For
			// example, 159 falls between 180 and the minimum, so it gives gotprize and the crowns
			// stay at 2 and 0.
			Hashtable row = PrizeRow(2);
			(int size, string message, int crownMax, int crownMin)[] wins =
			{
				(127, "mes_newprize", 0, 0),
				(160, "mes_sizemax", 1, 0),
				(180, "mes_sizemax", 2, 0),
				(159, "mes_gotprize", 2, 0),
				(101, "mes_sizemin", 2, 1),
				(88, "mes_sizemin", 2, 2),
				(100, "mes_gotprize", 2, 2),
			};
			foreach ((int size, string message, int crownMax, int crownMin) in wins)
			{
				Manager.PrizeGoaled(0, 2, size);
				Commands.Wait(1);
				Assert.True(Drawn("GUI/catalog/e/" + message), message + " for " + size);
				Assert.Equal(crownMax, row["crown_max"]);
				Assert.Equal(crownMin, row["crown_min"]);
			}
			// Seven wins of one row still count as one owned kind, and every win resets the miss
			// count.
			Assert.Equal(7, row["own"]);
			Assert.Equal(180, row["size_max"]);
			Assert.Equal(88, row["size_min"]);
			Assert.Equal(1, Holder.ownKindNum);
			Assert.Equal(0, Holder.playcount_noprize);
			Assert.True(Drawn("crown_g"));
		}

		[Fact]
		public void GeneratedPrizesFitTheirBandsAndWearTheirTableColour()
		{
			EnterPlay(0);
			Assert.InRange(Prizes.prizeArray_0.length, 5, 7);
			for (int i = 0; i < Prizes.prizeArray_0.length; i++)
			{
				S_Prize prize = Prize(i).GetComponent<S_Prize>();
				Hashtable row = PrizeRow(prize.pHashIndex);
				Assert.Equal(i, prize.pIndex);
				Assert.Equal(row["prefab"] + "(Clone)", Prize(i).name);
				Assert.Equal("tex_0" + row["color"], prize.mesh_0.renderer.material.mainTexture.name);
				Assert.InRange(prize.pScale, Holder.scale_min, Holder.scale_max);
				// No scale falls inside the gap from small_border to the midpoint between
				// small_border and big_border.
				Assert.False(prize.pScale > Holder.small_border && prize.pScale < Holder.small_border + (Holder.big_border - Holder.small_border) / 2);
				// The shown size is scale times the row size, rounded half to even. Local scale is
				// the scale times the kind's factor, and mass is 10 times the scale.
				Assert.Equal((int)Math.Round(prize.pScale * (int)row["size"], MidpointRounding.ToEven), prize.pSize);
				Assert.Equal(prize.pScale * Prizes.kindScale[(int)row["kind"]], Prize(i).transform.localScale.x, 4);
				Assert.Equal(10 * prize.pScale, Prize(i).rigidbody.mass, 4);
			}
		}

		[Fact]
		public void NewPlayersCabinet1DrawsOnlyTheCommonestUnownedPrizes()
		{
			EnterPlay(1);
			for (int i = 0; i < Prizes.prizeArray_1.length; i++)
			{
				Hashtable row = PrizeRow(((GameObject)Prizes.prizeArray_1[i]).GetComponent<S_Prize>().pHashIndex);
				// The key is spelled rarelity, as the table uses it.
				Assert.Equal(5, row["rarelity"]);
			}
		}

		[Fact]
		public void EarlyPlaysNeverReachTheTwoLargestBands()
		{
			EnterPlay(0);
			// Counts regenerates the stock 60 times with a frame between draws. A stock of 7 never
			// appears at 49 plays and appears within 60 draws at 50.
			HashSet<int> Counts(int plays)
			{
				Holder.playcount_0 = plays;
				HashSet<int> counts = new HashSet<int>();
				for (int i = 0; i < 60; i++)
				{
					Prizes.GeneratePrizes(0);
					counts.Add(Prizes.prizeArray_0.length);
					Commands.Wait(1);
				}
				return counts;
			}
			Assert.DoesNotContain(7, Counts(49));
			Assert.Contains(7, Counts(50));
		}

		[Fact]
		public void PrizesThatFallOutAreErasedAndTheRestRenumbered()
		{
			EnterPlay(0);
			GameObject second = Prize(1), third = Prize(2);
			int count = Prizes.prizeArray_0.length;
			// A y of -200 is below the room. Within 0.1 seconds the prize is destroyed, and the
			// later ones shift down one slot and take their new index.
			second.transform.position = new Vector3(30, -200, 0);
			Run("wait 0.1");
			Assert.True(second == null);
			Assert.Equal(count - 1, Prizes.prizeArray_0.length);
			Assert.Same(third, Prize(1));
			Assert.Equal(1, third.GetComponent<S_Prize>().pIndex);
		}

		[Fact]
		public void CollidersSwitchOffOutsideTheRoomAndInTheDepositCorner()
		{
			EnterPlay(0);
			GameObject prize = Prize(0);
			Rigidbody bone = prize.GetComponent<S_Prize>().boneRoot.rigidbody;
			void Check(float x, float y, float z, bool detects)
			{
				prize.transform.position = new Vector3(x, y, z);
				Prizes.CheckColliders();
				Assert.Equal(detects, bone.detectCollisions);
			}
			// Colliders stay on inside the room and go off past x 60, below y 0 or past z 30. In
			// the corner at x 50, z -25 they go off at y 2 and come back on at y 6.
			Check(30, 20, 0, true);
			Check(61, 20, 0, false);
			Check(30, -1, 0, false);
			Check(30, 20, 31, false);
			Check(50, 2, -25, false);
			Check(50, 6, -25, true);
		}

		[Fact]
		public void SavedLayoutsComeBackLiveOrAsDummies()
		{
			EnterPlay(0);
			// Saving first lets LoadPrizes rebuild the same hash, scale and position: as new live
			// objects when true, and as kinematic dummies without colliders when false.
			Holder.SaveEverything();
			S_Prize before = Prize(0).GetComponent<S_Prize>();
			Vector3 position = Prize(0).transform.position;
			Prizes.LoadPrizes(0, true);
			S_Prize live = Prize(0).GetComponent<S_Prize>();
			Assert.NotSame(before, live);
			Assert.Equal((before.pHashIndex, before.pScale, position), (live.pHashIndex, live.pScale, Prize(0).transform.position));
			Assert.False(Prize(0).rigidbody.isKinematic);

			Prizes.LoadPrizes(0, false);
			Commands.Wait(1);
			Assert.True(Prize(0).rigidbody.isKinematic);
			Assert.False(Prize(0).rigidbody.detectCollisions);
			Assert.Empty(Prize(0).GetComponentsInChildren<Collider>());

			// RestrainPrizes zeroes the velocity. After SetMass(true), ReleasePrizes leaves the
			// mass at 10 times the scale.
			Prize(0).rigidbody.velocity = new Vector3(1, 2, 3);
			Prizes.RestrainPrizes(0);
			Assert.Equal(Vector3.zero, Prize(0).rigidbody.velocity);
			Prize(0).GetComponent<S_Prize>().SetMass(true);
			Prizes.ReleasePrizes(0);
			Assert.Equal(10 * live.pScale, Prize(0).rigidbody.mass, 4);
		}

		[Fact]
		public void QuittingAndStartingAgainKeepsCoinsPlaysAndOwnedPrizes()
		{
			// A temporary prefs file carries coins, plays and owned prizes from one boot to the
			// next, and the finally block deletes it.
			string file = Path.GetTempFileName();
			try
			{
				Scenes.Boot(new Options { Prefs = file }, 7);
				EnterPlay(0);
				Run("tap 112 880", "drop 0");
				int hash = Holder.latestPrizeID;
				Assert.False(Commands.Run("quit"));
				// Saving after quit makes sure the file holds the played state before the second
				// boot reads it.
				PlayerPrefs.Save();

				Scenes.Boot(new Options { Prefs = file }, 7);
				Assert.Equal(28, Holder.coins);
				Assert.Equal(1, Holder.playcount_0);
				Assert.Equal(1, PrizeRow(hash)["own"]);
				Assert.Equal(1, Holder.ownKindNum);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
