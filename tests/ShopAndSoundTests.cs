/*
 * Drives the game through the test harness to check purchases, ad removal and its iOS restore, and
 * the music and sound settings. Each test feeds taps and waits to Run, then checks flags on the
 * shared value holder, saved PlayerPrefs, printed lines and drawn textures. In the shop test the
 * first purchase is answered unpaid, and AnswerPaidForTest(true) turns the store to paid for the
 * taps after it.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ShopAndSoundTests : Harness
	{
		[Fact]
		public void ShopSellsOnlyWhenTheStoreAnswersPaid()
		{
			EnterPlay(0);
			// Coins start at zero so that the later count of 50 comes wholly from the paid
			// purchase.
			Holder.coins = 0;
			Run("tap 112 880", "tap 444 520");
			Assert.True(Holder.open_shopping);
			// Printed() is read here and discarded, so the check below sees only what the next tap
			// prints.
			Printed();
			Run("tap 430 230");
			Assert.Contains("store: buy coins20: unpaid", Printed());
			Assert.Equal(0, Holder.coins);
			Assert.False(Holder.open_cutIn_addcoins);

			Billing.Store.AnswerPaidForTest(true);
			Run("tap 430 340");
			Assert.Equal(50, Holder.coins);
			Assert.True(Drawn("GUI/ctin/e/cutin_text_addcoins"));
			Run("tap 480 120");
			Assert.False(Holder.open_cutIn_addcoins);
			Assert.True(Holder.open_shopping);

			Run("tap 430 560");
			Assert.False(Holder.ad);
			Assert.True(Holder.open_cutIn_noad);
			// The removal is saved. The default of 1 makes a missing "ad" key fail this check.
			Assert.Equal(0, PlayerPrefs.GetInt("ad", 1));
			Run("tap 480 120", "wait 0.1");
			Assert.False(Drawn("GUI/ctin/e/cutin_text_shop_removead"));
			Run("tap 480 120");
			Assert.False(Holder.open_shopping);
			// Leaving the shop must hand game speed back from the pause to the holder's timeScale.
			Assert.Equal(Holder.timeScale, Time.timeScale);
		}

		[Fact]
		public void IosRestoreBringsBackTheAdRemoval()
		{
			// Boots afresh as the ios platform with no saved preferences, so the ad removal is not
			// yet owned.
			Scenes.Boot(new Options { Platform = "ios", Prefs = null }, 7);
			Run("tap 575 890", "tap 456 215", "tap 430 680");
			Assert.True(Holder.ad);
			Billing.Store.AnswerPaidForTest(true);
			Run("tap 430 680");
			Assert.False(Holder.ad);
			Assert.True(Holder.open_cutIn_noad);
			Printed();
			Holder.ShowInterstitial();
			// Once the removal is restored, ShowInterstitial prints no ad line.
			Assert.DoesNotContain("ad: interstitial", Printed());
		}

		[Fact]
		public void TitleMusicGoesBehindALowPassWhileTheMenuIsOpen()
		{
			Run("tap 575 890");
			AudioLowPassFilter filter = Source(1).GetComponent<AudioLowPassFilter>();
			Assert.True(filter.enabled);
			Run("tap 540 110");
			Assert.False(filter.enabled);
		}

		[Fact]
		public void PlayMusicIsMutedUnderTheMenuRestartsAfterAndFadesOut()
		{
			EnterPlay(0);
			Run("tap 112 880", "wait 2.5");
			AudioSource bgm = Source(0);
			Assert.Equal("snd/BGM/ready_0", bgm.clip.name);
			Printed();
			Sound.PlayBGM(bgm.clip);
			// Playing the clip that is already playing prints nothing, so the track is not
			// restarted.
			Assert.Equal(string.Empty, Printed());
			Sound.PlaySubBGM(new AudioClip { name = "sub" });
			// Replaying pBGM after a sub track still leaves the main source on the ready track.
			Sound.PlayBGM(Sound.pBGM);
			Assert.Equal("snd/BGM/ready_0", bgm.clip.name);

			Run("tap 575 890");
			Assert.Equal(0, bgm.volume);
			Run("tap 540 110");
			Assert.Equal(1, bgm.volume);
			// Closing the menu brings the volume back to 1 and prints the track again, so it has
			// restarted.
			Assert.Contains("sound: snd/BGM/ready_0", Printed());

			Sound.FadeBGM();
			Run("wait 1");
			// One second into FadeBGM the volume is near half. By 2.5 seconds the source has
			// stopped and pBGM is cleared.
			Assert.InRange(bgm.volume, 0.4f, 0.6f);
			Run("wait 1.5");
			Assert.False(bgm.isPlaying);
			Assert.Null(Sound.pBGM);
		}

		[Fact]
		public void SoundToggleMutesAndTheVolumeWaitsForIt()
		{
			Run("tap 575 890", "tap 590 775");
			Assert.True(AudioListener.pause);
			Assert.Equal(0, AudioListener.volume);
			Assert.Equal(0, PlayerPrefs.GetInt("toggleSound", 1));
			Run("tap 137 392");
			// With sound toggled off, the new 0.25 is kept on the holder, but the listener stays
			// at 0 until sound is toggled back on.
			Assert.Equal(0.25f, Holder.soundVolume, 3);
			Assert.Equal(0, AudioListener.volume);
			Run("tap 590 775");
			Assert.False(AudioListener.pause);
			Assert.Equal(0.25f, AudioListener.volume, 3);
		}

		[Fact]
		public void SoundSettingsWaitForAHolderTheSceneLacks()
		{
			// The scene has a SoundMachine but no ValueHolder. The first frame must log no errors,
			// and ToggleMute must still act once a holder is added later.
			EngineHost.Reset(7);
			EngineHost.AddScene("Bare", () =>
			{
				GameObject sourceBox = EngineHost.Asset(new GameObject("Pf_AudioSource_box"));
				sourceBox.AddComponent<AudioSource>();
				GameObject soundMachine = new GameObject("SoundMachine") { tag = "SoundMachine" };
				soundMachine.AddComponent<S_SoundMachine>().Pf_AudioSource_box = sourceBox;
			});
			EngineHost.Load("Bare");
			EngineHost.Frame(null, new Touch[0]);
			Assert.Empty(EngineHost.Errors);
			new GameObject("ValueHolder") { tag = "ValueHolder" }.AddComponent<S_ValueHolder>().toggleSound = false;
			Sound.ToggleMute();
			Assert.True(AudioListener.pause);
		}
	}
}
