/*
 * Drives the daily and got-all bonus cut-ins through real taps and waits, then checks the cut-in
 * code held by the value holder, the coins paid and the saved day keys. Day keys are set relative
 * to Today, so every case passes on any date.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BonusTests : Harness
	{
		[Fact]
		public void ANewDayOnCabinet1BringsCoinsAndAFreshPrizeStock()
		{
			EnterPlay(1);
			// With both keys at yesterday, the check that runs once the prizes settle sees a new
			// day for coins and for prizes, so it picks code 3.
			Holder.lastDay_bonusCoin = Holder.lastDay_bonusPrize = Today - 1;
			Run("wait 1.5");
			Assert.Equal(3, Holder.open_cutIn_bonus);
			Assert.True(Drawn("GUI/ctin/e/cutin_text_daily") && Drawn("GUI/ctin/e/cutin_text_bonus") && Drawn("GUI/ctin/e/cutin_text_reset"));
			Assert.Equal(Today, PlayerPrefs.GetInt("lastDay_bonusCoin", 0));

			Run("tap 480 120");
			Assert.Equal(0, Holder.open_cutIn_bonus);
			Assert.Equal(30 + Holder.bonus_daily, Holder.coins);
			Assert.Equal(0, Manager.gameState);
		}

		[Fact]
		public void CheckBonusCodesFollowTheDayKeysAndTheCabinet()
		{
			EnterPlay(1);
			// Check clears the previous code and sets the cabinet, so each answer comes from one
			// CheckBonus call alone.
			int Check(int coinDay, int prizeDay, int cabinet)
			{
				Holder.open_cutIn_bonus = 0;
				Holder.lastDay_bonusCoin = coinDay;
				Holder.lastDay_bonusPrize = prizeDay;
				Holder.gameType = cabinet;
				Manager.CheckBonus();
				return Holder.open_cutIn_bonus;
			}
			// Fresh zero keys give code 0 but are still moved to Today, as the next assert shows.
			Assert.Equal(0, Check(0, 0, 1));
			Assert.Equal((Today, Today), (Holder.lastDay_bonusCoin, Holder.lastDay_bonusPrize));
			Assert.Equal(0, Check(Today, Today, 1));
			Assert.Equal(1, Check(Today - 1, Today - 1, 0));
			Assert.Equal(Today - 1, Holder.lastDay_bonusPrize);
			Assert.Equal(2, Check(Today, Today - 1, 1));
			Assert.Equal(3, Check(Today - 1, Today - 1, 1));
			// A key 999 days back counts the same as yesterday's.
			Assert.Equal(3, Check(Today - 1000 + 1, Today - 1000 + 1, 1));

			// With one play on record and an empty stock, code 4 wins unless a new prize day is
			// also due, which gives 2.
			Holder.playcount_1 = 1;
			Prizes.ClearRealPrizes(1);
			Prizes.prizeArray_1 = new UnityScript.Lang.Array();
			Assert.Equal(4, Check(Today, Today, 1));
			Assert.Equal(2, Check(Today, Today - 1, 1));
		}

		[Fact]
		public void DailyCoinsStopAtTheCap()
		{
			EnterPlay(0);
			// Each pair is the balance before and after closing the cut-in: 85 gains 10, 95 stops
			// at 100, and balances at or above 100 are left alone.
			foreach ((int coins, int after) in new[] { (85, 95), (95, 100), (100, 100), (120, 120) })
			{
				Holder.coins = coins;
				Holder.open_cutIn_bonus = 1;
				Run("tap 480 120");
				Assert.Equal(after, Holder.coins);
			}
		}

		[Fact]
		public void GotAllPaysItsBonusAndRestocks()
		{
			EnterPlay(0);
			Holder.playcount_0 = 1;
			Prizes.ClearRealPrizes(0);
			Prizes.prizeArray_0 = new UnityScript.Lang.Array();
			Run("wait 1.5");
			Assert.Equal(4, Holder.open_cutIn_bonus);
			Assert.True(Drawn("GUI/ctin/e/cutin_text_gotall"));
			Run("tap 480 120");
			Assert.Equal(30 + Holder.bonus_gotall_0, Holder.coins);
			Assert.Equal(0, Manager.gameState);
			Assert.InRange(Prizes.prizeArray_0.length, 5, 7);
		}
	}
}
