/*
 * Checks the title screen, the root and pause menus, scene changes, full-screen ad timing,
 * platform-specific pages and quit, debug erasing, and the language switch. Each test drives taps
 * through Run and checks the loaded level name, holder fields, PlayerPrefs, printed lines and
 * drawn textures. Several tests reboot with Scenes.Boot to pick a platform or debug mode with
 * empty preferences.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleAndMenuTests : Harness
	{
		[Fact]
		public void TitleBlinksItsPromptAndATapOpensAndClosesTheRootMenu()
		{
			Run("wait 0.2");
			Assert.True(Drawn("logoBase_e") && Drawn("logoText_e") && Drawn("touchscreen_e"));
			Run("wait 0.5");
			// The prompt is drawn at 0.2 seconds and gone at 0.7 seconds, so it blinks rather than
			// staying lit.
			Assert.False(Drawn("touchscreen_e"));

			Run("tap 320 400");
			Assert.True(Drawn("root_menu_base"));
			Run("tap 540 130");
			Assert.False(Drawn("root_menu_base"));

			Printed();
			Run("tap 200 900");
			Assert.Contains("open URL http://www.developer.example/indexe.html", Printed());
		}

		[Fact]
		public void RootMenuPlayButtonsGoThroughSceneLoadToTheCabinetChosen()
		{
			Run("tap 320 400", "tap 150 220");
			Assert.Equal("ScenePlay", Application.loadedLevelName);
			Assert.Equal(1, Holder.gameType);

			// This second route back into play picks the other cabinet, so gameType changes from 1
			// to 0.
			Run("tap 575 890", "tap 180 565", "tap 320 400", "tap 450 220");
			Assert.Equal("ScenePlay", Application.loadedLevelName);
			Assert.Equal(0, Holder.gameType);
		}

		[Fact]
		public void FullScreenAdShowsOnEveryThirdReturnFromTheSecondRunOn()
		{
			// Starting at a run count of 2, four returns must give shown, skipped, skipped, shown:
			// the ad comes on the first return and then on every third.
			Holder.runCount = 2;
			List<bool> shown = new List<bool>();
			for (int i = 0; i < 4; i++)
			{
				Printed();
				Run("tap 320 400", "tap 150 220");
				shown.Add(Printed().Contains("ad: interstitial"));
				Run("tap 575 890", "tap 180 565");
			}
			Assert.Equal(new[] { true, false, false, true }, shown);
		}

		[Fact]
		public void HowToAndOtherAppsOpenThePagesOfThePlatform()
		{
			Scenes.Boot(new Options { Platform = "ios", Prefs = null }, 7);
			Holder.instcount = 0;
			// instcount starts at 0 and these taps must leave 4 saved under "instcount".
			Run("tap 320 400", "tap 150 580", "tap 150 680");
			string printed = Printed();
			Assert.Contains("open URL http://developer.example/prize/howtoe.html", printed);
			Assert.Contains("open URL http://developer.example/apps/ios_e.html", printed);
			Assert.Equal(4, PlayerPrefs.GetInt("instcount", 0));
		}

		[Fact]
		public void DebugTitleErasesAllSavedData()
		{
			Run("tap 320 255");
			Assert.True(PlayerPrefs.HasKey("runCount"));

			// Only a debug boot erases data. The same tap in the normal boot above leaves runCount
			// saved.
			Scenes.Boot(new Options { Debug = true, Prefs = null }, 7);
			Run("tap 320 255");
			Assert.False(PlayerPrefs.HasKey("runCount"));
		}

		[Fact]
		public void SceneLoadKeepsTheOneValueHolderStopsTheMusicAndGoesOn()
		{
			S_ValueHolder first = Holder;
			EnterPlay(0);
			Run("tap 112 880", "wait 2.5");
			Assert.NotNull(Sound.pBGM);

			Run("tap 575 890", "tap 180 565");
			Assert.Equal("SceneTitle", Application.loadedLevelName);
			// Returning to the title keeps the very same holder and exactly one holder in the
			// scene, and the play music is stopped.
			Assert.Same(first, Holder);
			Assert.Single(Object.FindObjectsOfType<S_ValueHolder>());
			Assert.Null(Sound.pBGM);
		}

		[Fact]
		public void PauseMenuStopsTimeAndItsButtonsAnswer()
		{
			EnterPlay(0);
			Run("tap 575 890");
			Assert.True(Holder.open_menu_pause);
			Assert.Equal(0, Time.timeScale);
			Assert.True(Drawn("num_24x40_3") && Drawn("num_24x40_0"));

			Run("tap 499 480", "tap 227 480");
			// The speed buttons change the holder's timeScale and camera speed, but Time.timeScale
			// stays 0 while the pause menu is open.
			Assert.Equal(1.25f, Holder.timeScale, 3);
			Assert.Equal(250, Holder.cameraSpd_h, 1);
			Assert.Equal(0, Time.timeScale);

			Printed();
			Run("tap 184 300", "tap 456 300");
			string printed = Printed();
			Assert.Contains("open URL http://www.game-studio.example/prize/howtoe.html", printed);
			Assert.Contains("open URL http://www.game-studio.example/apps/android_e.html", printed);

			Run("tap 540 110");
			Assert.False(Holder.open_menu_pause);
			// Closing the menu applies the new speed.
			Assert.Equal(1.25f, Time.timeScale, 3);

			Run("tap 575 890", "tap 184 565");
			Assert.Equal("SceneTitle", Application.loadedLevelName);
			// Going back to the title saves the speed coefficient and the first prize's type.
			Assert.Equal(0.75f, PlayerPrefs.GetFloat("timeScaleCoefficient", 0), 3);
			Assert.NotEqual(string.Empty, PlayerPrefs.GetString("prizes0_type", string.Empty));
		}

		[Fact]
		public void QuitIsOfferedOnAndroidOnly()
		{
			Scenes.Boot(new Options { Platform = "ios", Prefs = null }, 7);
			Run("tap 575 890", "tap 456 568");
			Assert.False(EngineHost.QuitRequested);

			Scenes.Boot(new Options { Prefs = null }, 7);
			Run("tap 575 890");
			// On the default platform the same tap requests quit, and Commands.Run returns false
			// for it.
			Assert.False(Commands.Run("tap 456 568"));
			Assert.True(EngineHost.QuitRequested);
		}

		[Fact]
		public void LanguageSwitchReloadsMenuCatalogAndPlayTextures()
		{
			// The first prize is marked as owned before play starts.
			PrizeRow(0)["own"] = 1;
			EnterPlay(0);
			Run("tap 575 890", "tap 456 392");
			Assert.Equal(1, PlayerPrefs.GetInt("language", 0));
			Assert.True(Drawn("GUI/menu/j/menu_text"));
			// Language 1 switches the menu, catalog, instruction and play-button textures to their
			// "j" paths.
			Assert.Equal("Texture/btns_A_j", Manager.bt_start_0.renderer.material.mainTexture.name);

			Run("tap 184 215", "wait 0.1");
			Assert.True(Drawn("GUI/catalog/j/bt_detail"));
			Run("tap 590 130", "tap 540 110", "wait 0.1");
			Assert.True(Drawn("GUI/inst/j/inst_0"));
		}
	}
}
