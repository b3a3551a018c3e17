/*
 * Plays the cabinets end to end through taps, drags and pinches: fees and coin shortfalls, the
 * state sequence of one full play, fast-forward, reset, the odds of the return grip, camera
 * limits, switching cabinets, and the routes out of the no-coin popup. Record samples the state
 * every frame, so a state that lasts only a few frames is still caught.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayTests : Harness
	{
		static S_Crane Crane => GameObject.Find("Crane_root").GetComponent<S_Crane>();

		/// <summary>Runs frames for the seconds given, noting each new game state.</summary>
		static void Record(List<int> states, double seconds)
		{
			// Sixty frames make one second. A state is appended only when it differs from the last
			// one noted, so the list holds changes, not frames.
			for (int i = 0; i < seconds * 60; i++)
			{
				Commands.Wait(1);
				if (states[states.Count - 1] != Manager.gameState) states.Add(Manager.gameState);
			}
		}

		[Fact]
		public void APlayPaysTheFeeMovesTheCraneAndWalksBackToReady()
		{
			EnterPlay(0);
			Assert.True(Drawn("GUI/inst/e/inst_0"));
			List<int> states = new List<int> { Manager.gameState };
			// Starting a play takes the fee from 30 to 28, saves the balance to prefs at once, and
			// counts the play and a miss until a prize is won.
			Run("tap 112 880");
			states.Add(Manager.gameState);
			Assert.Equal(28, Holder.coins);
			Assert.Equal(28, PlayerPrefs.GetInt("coins", 0));
			Assert.Equal(1, Holder.playcount_0);
			Assert.Equal(1, Holder.playcount_noprize);
			Assert.Equal(3, Holder.instcount);

			Record(states, 2.5);
			Assert.Equal(2, Manager.bt_H_0.GetComponent<S_Blinker>().pState);
			Run("tap 292 880 1");
			states.Add(Manager.gameState);
			// The first move shifts the crane along x into 46.5 to 47.5. The second moves only z,
			// so x must stay exactly where it was.
			float x = Crane.transform.position.x;
			Assert.InRange(x, 46.5f, 47.5f);
			Run("tap 375 880 1");
			states.Add(Manager.gameState);
			Assert.Equal(x, Crane.transform.position.x);
			Assert.InRange(Crane.transform.position.z, -17.5f, -16.5f);

			Record(states, 40);
			// The full sequence ends back at state 10, with the crane at its home position.
			Assert.Equal(new[] { 10, 11, 20, 40, 60, 70, 80, 90, 100, 10 }, states);
			Assert.Equal(new Vector3(51, 50, -21), Crane.transform.position);
			Assert.Equal(1, Manager.bt_start_0.GetComponent<S_Blinker>().pState);

			// An instruction count of 0 makes the instruction texture stop being drawn.
			Holder.instcount = 0;
			Run("wait 0.1");
			Assert.False(Drawn("GUI/inst/e/inst_0"));
		}

		[Fact]
		public void TooFewCoinsOpenTheNoCoinPopupAndChargeNothing()
		{
			EnterPlay(1);
			// One coin short of either fee opens the popup, charges nothing and counts no play.
			// Exactly the play fee starts the play and leaves 0 coins.
			Holder.coins = Holder.fee_play_1 - 1;
			Run("tap 112 880");
			Assert.True(Holder.open_cutIn_money);
			Assert.Equal(10, Manager.gameState);
			Assert.Equal(0, Holder.playcount_1);

			Run("tap 480 120");
			Holder.coins = Holder.fee_reload_1 - 1;
			Run("tap 195 880");
			Assert.True(Holder.open_cutIn_money);
			Assert.Equal(Holder.fee_reload_1 - 1, Holder.coins);
			Assert.Equal(10, Manager.gameState);

			Run("tap 480 120");
			Holder.coins = Holder.fee_play_1;
			Run("tap 112 880");
			Assert.Equal(0, Holder.coins);
			Assert.Equal(11, Manager.gameState);
		}

		[Fact]
		public void FastForwardSpeedsTheReturnAndTheOpening()
		{
			EnterPlay(0);
			// After 17 seconds the play is in its return, at a state from 90 to 100, and holding
			// fast-forward for 3 seconds reaches ready.
			Run("tap 112 880", "wait 2.5", "tap 292 880 0.5", "tap 375 880 0.5", "wait 17");
			Assert.InRange(Manager.gameState, 90, 100);
			Run("tap 472 880 3");
			Assert.Equal(10, Manager.gameState);
		}

		[Fact]
		public void ResetRestocksTheCabinetForItsFee()
		{
			EnterPlay(0);
			// The first prize is kept to show that reset destroys the old stock, which then equals
			// null under engine equality.
			Object first = (Object)Prizes.prizeArray_0[0];
			Printed();
			Run("tap 195 880");
			// Reset costs 5 coins on cabinet 0, from 30 to 25. State 0 lasts until the new stock
			// of 5 to 7 settles.
			Assert.Equal(25, Holder.coins);
			Assert.Equal(0, Manager.gameState);
			Assert.Contains("sound: jgl_reset", Printed());
			Assert.True(first == null);
			Assert.InRange(Prizes.prizeArray_0.length, 5, 7);
			Run("wait 15");
			Assert.Equal(10, Manager.gameState);
		}

		[Fact]
		public void ReturnGripDependsOnProgressPlaysAndMisses()
		{
			EnterPlay(1);
			// Springs sets the counters, then calls SetOperation("return") 200 times and collects
			// every spring it draws. 15 plays always give 400, and so do 16 plays with 13 misses.
			// 16 plays with 12 misses and 20 kinds give 200, 100 or 0, while 3 misses and no kinds
			// owned give 400, 200 or 100.
			HashSet<float> Springs(int plays, int misses, int owned)
			{
				Holder.playcount_1 = plays;
				Holder.playcount_noprize = misses;
				Holder.ownKindNum = owned;
				HashSet<float> seen = new HashSet<float>();
				for (int i = 0; i < 200; i++)
				{
					Crane.SetOperation("return");
					seen.Add(Crane.arm_L.rigidbody.hingeJoint.spring.spring);
				}
				return seen;
			}
			Assert.Equal(new HashSet<float> { 400 }, Springs(15, 0, 20));
			Assert.Equal(new HashSet<float> { 400 }, Springs(16, 13, 20));
			Assert.Equal(new HashSet<float> { 200, 100, 0 }, Springs(16, 12, 20));
			Assert.Equal(new HashSet<float> { 400, 200, 100 }, Springs(16, 3, 0));
		}

		[Fact]
		public void DragTurnsAndPinchZoomsTheCameraWithinTheirLimits()
		{
			EnterPlay(0);
			Transform turn = Manager.camera_root_h.transform, tilt = Manager.camera_root_v.transform, camera = Manager.gCamera.transform;
			// The view keeps turning briefly after the drag ends, then settles within 5 seconds,
			// so two readings a second apart match.
			Run("drag 320 400 200 0");
			float yaw = turn.localEulerAngles.y;
			Assert.InRange(yaw, 1, 100);
			Run("wait 0.3");
			Assert.True(turn.localEulerAngles.y > yaw);
			Run("wait 5");
			yaw = turn.localEulerAngles.y;
			Run("wait 1");
			Assert.Equal(yaw, turn.localEulerAngles.y);

			// Oversized drags show the clamps: yaw stops at 100 and tilt at 30.
			Run("drag 320 400 3000 0 0.5", "drag 320 100 0 600 0.5");
			Assert.Equal(100, turn.localEulerAngles.y, 1);
			Assert.Equal(30, tilt.localEulerAngles.x, 1);

			// Enough pinches in either direction drive both distance and field of view to their
			// minimum, then to their maximum.
			for (int i = 0; i < 8; i++) Run("pinch 320 400 500");
			Assert.Equal(-Manager.camera_dst_min, camera.localPosition.z, 2);
			Assert.Equal(Manager.camera_gkk_min, Manager.gCamera.GetComponent<Camera>().fieldOfView, 2);
			for (int i = 0; i < 30; i++) Run("pinch 320 400 -400");
			Assert.Equal(-Manager.camera_dst_max, camera.localPosition.z, 2);
			Assert.Equal(Manager.camera_gkk_max, Manager.gCamera.GetComponent<Camera>().fieldOfView, 2);
		}

		/// <summary>
		/// One entry per prize: its hash index with x and z to three decimals, so layouts compare
		/// as strings.
		/// </summary>
		static string Layout(UnityScript.Lang.Array prizes) => string.Join(";", Enumerable.Range(0, prizes.length).Select(i =>
		{
			GameObject prize = (GameObject)prizes[i];
			return prize.GetComponent<S_Prize>().pHashIndex + " " + prize.transform.position.x.ToString("0.000") + " " + prize.transform.position.z.ToString("0.000");
		}));

		[Fact]
		public void SwitchGoesToTheOtherCabinetAndBackToTheSavedLayout()
		{
			EnterPlay(0);
			string cabinet0 = Layout(Prizes.prizeArray_0);
			// Switching builds cabinet 1's stock, while cabinet 0's prizes stay where they were
			// but are held kinematic. Switching back frees them in the same layout.
			Run("tap 70 650", "wait 3");
			Assert.Equal(1, Holder.gameType);
			Run("wait 15");
			Assert.Equal(10, Manager.gameState);
			Assert.InRange(Prizes.prizeArray_1.length, 5, 7);
			Assert.Equal(cabinet0, Layout(Prizes.prizeArray_0));
			Assert.True(((GameObject)Prizes.prizeArray_0[0]).rigidbody.isKinematic);

			Run("tap 570 650", "wait 10");
			Assert.Equal(0, Holder.gameType);
			Assert.Equal(10, Manager.gameState);
			Assert.Equal(cabinet0, Layout(Prizes.prizeArray_0));
			Assert.False(((GameObject)Prizes.prizeArray_0[0]).rigidbody.isKinematic);
		}

		[Fact]
		public void NoCoinPopupClosesOrLeadsToCatalogShopOrTheOtherCabinet()
		{
			// With no coins, each start tap reopens the popup, so each of its routes can be tried
			// in turn: close, catalog, shop and other cabinet.
			EnterPlay(1);
			Holder.coins = 0;
			void Broke()
			{
				Run("tap 112 880");
				Assert.True(Holder.open_cutIn_money);
			}
			Broke();
			Run("tap 480 120");
			Assert.False(Holder.open_cutIn_money);
			Broke();
			Run("tap 444 424");
			Assert.True(Holder.open_catalog);
			Run("tap 590 130");
			Broke();
			Run("tap 444 520");
			Assert.True(Holder.open_shopping);
			Run("tap 480 120");
			Broke();
			Run("tap 444 616");
			Assert.Equal(200, Manager.gameState);

			Run("wait 15");
			Assert.Equal(0, Holder.gameType);
			// From cabinet 0 the other-cabinet choice only closes the popup and stays ready.
			Broke();
			Run("tap 444 616");
			Assert.False(Holder.open_cutIn_money);
			Assert.Equal(10, Manager.gameState);
		}
	}
}
