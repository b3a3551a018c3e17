using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>The values a player picks at the start: the prefab's inspector values and the PlayerPrefs file.</summary>
	public sealed class Options
	{
		public string Title = "zoo";
		public string Platform = "android";
		public bool Debug;
		public string Prefs = "playerprefs.txt";
	}

	/// <summary>
	/// What the game's scenes and prefabs would hold in Unity: objects named and tagged as the scripts
	/// look them up, with their inspector values. Art no file provides is a blank placeholder.
	/// </summary>
	public static class Scenes
	{
		const int PanelLayer = 8;
		/// <summary>Each cabinet's buttons (start, reset, H, V, FF) from its panel's middle; at 640x960 they show at x 112, 195, 292, 375 and 472, y 880.</summary>
		static readonly float[] buttonX = { -15, -9, -2, 4, 11 };
		static Options options;
		static GameObject valueHolderPrefab;

		/// <summary>Starts a fresh engine with the game's scenes and loads SceneLoad, as Unity starts the first scene, which goes on to the title.</summary>
		public static void Boot(Options chosen, int seed)
		{
			options = chosen;
			valueHolderPrefab = null;
			EngineHost.Reset(seed);
			EngineHost.UsePrefsFile(chosen.Prefs);
			EngineHost.AddScene("SceneLoad", BuildLoad);
			EngineHost.AddScene("SceneTitle", BuildTitle);
			EngineHost.AddScene("ScenePlay", BuildPlay);
			EngineHost.Load("SceneLoad");
			// SceneLoad passes on in its first frame, before a player could tap.
			EngineHost.Frame(null, new Touch[0]);
		}

		static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
		{
			GameObject made = new GameObject(name);
			if (parent != null) made.transform.parent = parent.transform;
			made.transform.localPosition = new Vector3(x, y, z);
			return made;
		}

		/// <summary>Gives every empty Texture, AudioClip and GUISkin field of a script a blank placeholder named after the field.</summary>
		static T Fill<T>(T script) where T : Component
		{
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.GetValue(script) != null) continue;
				if (field.FieldType == typeof(Texture)) field.SetValue(script, new Texture { name = field.Name });
				else if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
				else if (field.FieldType == typeof(GUISkin)) field.SetValue(script, new GUISkin { name = field.Name });
			}
			return script;
		}

		static void Show(GameObject target, string textureName) =>
			target.AddComponent<Renderer>().materials = new[] { new Material { name = textureName, mainTexture = new Texture { name = textureName } } };

		static void Box(GameObject target, float x, float y, float z, bool trigger = false)
		{
			BoxCollider box = target.AddComponent<BoxCollider>();
			box.size = new Vector3(x, y, z);
			box.isTrigger = trigger;
		}

		/// <summary>SceneLoad: the LoadManager; the first time also the objects that live across scenes and the prefabs.</summary>
		static void BuildLoad()
		{
			bool first = GameObject.FindWithTag("SoundMachine") == null;
			if (first)
			{
				valueHolderPrefab = EngineHost.Asset(new GameObject("Pf_ValueHolder") { tag = "ValueHolder" });
				S_ValueHolder holder = valueHolderPrefab.AddComponent<S_ValueHolder>();
				holder.title = options.Title;
				holder.platform = options.Platform;
				holder.debug = options.Debug;
			}
			Make("LoadManager", null).AddComponent<S_LoadManager>().Pf_ValueHolder = valueHolderPrefab;
			if (!first) return;

			GameObject sourceBox = EngineHost.Asset(new GameObject("Pf_AudioSource_box"));
			sourceBox.AddComponent<AudioSource>();
			GameObject soundMachine = Make("SoundMachine", null);
			soundMachine.tag = "SoundMachine";
			soundMachine.AddComponent<S_SoundMachine>().Pf_AudioSource_box = sourceBox;

			GameObject menu = Make("Menu", null);
			menu.tag = "Menu";
			Fill(menu.AddComponent<S_Menu>());

			GameObject catalog = Make("OnScreenCatalog", null, 0, 1000, 0);
			catalog.tag = "OnScreenCatalog";
			Make("pGUITexture", catalog).AddComponent<GUITexture>();
			Make("pCamera", catalog, 0, 0, -100).AddComponent<Camera>();
			Make("pLight", catalog, 0, 50, -50).AddComponent<Light>();
			Animation animation = Make("pAnimeObject", catalog).AddComponent<Animation>();
			foreach (string clipName in new[] { "Ac_catalog00", "Ac_catalog01", "Ac_catalog02" })
			{
				AnimationClip clip = new AnimationClip { name = clipName, length = 4 };
				animation.AddClip(clip, clipName);
				animation.clip = animation.clip ?? clip;
			}
			Fill(catalog.AddComponent<S_OnScreenCatalog>());

			GameObject hatena = EngineHost.Asset(new GameObject("Pf_Hatena"));
			hatena.AddComponent<Rigidbody>();
			hatena.AddComponent<S_Prize>();
			GameObject prizeManager = Make("PrizeManager", null);
			prizeManager.tag = "PrizeManager";
			prizeManager.AddComponent<S_PrizeManager>().Pf_Hatena = hatena;

			// Every prefab the prize table names (its first column).
			string table = ((TextAsset)Resources.Load("Data/prizeTable_" + options.Title, typeof(TextAsset))).text;
			foreach (string prefab in table.Split('\n').Skip(1).Select(line => line.Split(',')[0].Trim()).Where(name => name.Length > 0).Distinct())
				PrizePrefab(prefab);
		}

		/// <summary>A prize: the root body with S_Prize, a boneRoot body with its joint and a box, and a textured mesh.</summary>
		static void PrizePrefab(string prefab)
		{
			GameObject root = EngineHost.Asset(new GameObject(prefab), "Pf/Prize/" + prefab);
			GameObject bone = Make("boneRoot", root);
			bone.AddComponent<Rigidbody>();
			bone.AddComponent<FixedJoint>();
			GameObject part = Make("collider", bone);
			Box(part, 3, 3, 3);
			GameObject mesh = Make("mesh", root);
			Show(mesh, prefab);
			Fill(mesh.AddComponent<S_ChangeTexture>());
			root.AddComponent<Rigidbody>();
			S_Prize prize = root.AddComponent<S_Prize>();
			prize.boneRoot = bone;
			prize.mesh_0 = mesh;
			prize.colliderObj_0 = part;
		}

		static GameObject MainCamera(GameObject parent, float z)
		{
			GameObject camera = Make("Main Camera", parent, 0, 0, z);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			return camera;
		}

		static void BuildTitle()
		{
			MainCamera(null, -10);
			GameObject title = Make("gTitleManager", null);
			GameObject background = Make("pGUITexture", title);
			background.AddComponent<GUITexture>();
			background.AddComponent<S_GUITexture>();
			Fill(title.AddComponent<S_TitleManager>());
		}

		/// <summary>
		/// ScenePlay: cabinet 0 stands at x 30 and cabinet 1 at x -30, each with its panel of five
		/// buttons at z -50 seen by the sub camera, which shows the bottom strip of the screen.
		/// </summary>
		static void BuildPlay()
		{
			GameObject rootH = Make("camera_root_h", null, 30, 25, 0);
			GameObject rootV = Make("camera_root_v", rootH);
			GameObject camera = MainCamera(rootV, -100);
			GameObject subCamera = Make("SubCamera", null, 30, 0, -60);
			subCamera.AddComponent<Camera>();

			GameObject[,] buttons = new GameObject[2, 5];
			string[] names = { "bt_start", "bt_reset", "bt_H", "bt_V", "bt_FF" };
			for (int cabinet = 0; cabinet < 2; cabinet++)
				for (int i = 0; i < 5; i++)
				{
					GameObject button = Make(names[i] + "_" + cabinet, null, (cabinet == 0 ? 30 : -30) + buttonX[i], 0, -50);
					button.layer = PanelLayer;
					Show(button, "btns");
					button.AddComponent<S_Blinker>();
					Box(button, 4, 2, 2);
					buttons[cabinet, i] = button;
				}

			GameObject crane = Make("Crane_root", null, 51, 50, -21);
			crane.AddComponent<Rigidbody>();
			S_Crane craneScript = crane.AddComponent<S_Crane>();
			craneScript.neck = Make("neck", crane, 0, -5, 0);
			craneScript.pegs = Make("pegs", crane, 0, -5, 0);
			craneScript.arm_L = Make("arm_L", crane, -3, -8, 0);
			craneScript.arm_R = Make("arm_R", crane, 3, -8, 0);
			craneScript.shaft = Make("shaft", crane, 0, -5, 0);
			foreach (GameObject part in new[] { craneScript.neck, craneScript.pegs, craneScript.arm_L, craneScript.arm_R }) part.AddComponent<Rigidbody>();
			craneScript.arm_L.AddComponent<HingeJoint>();
			craneScript.arm_R.AddComponent<HingeJoint>();

			// The chute under the deposit corner; SetUpGame moves it to the cabinet in play.
			GameObject goal = Make("goal", null, 47.5f, -10, -22);
			goal.AddComponent<S_Goal>();
			Box(goal, 16, 10, 16, true);

			GameObject left = Make("kyoutai_L", null, -30, 0, 0), right = Make("kyoutai_R", null, 30, 0, 0), lid = Make("kyoutai_futa", null, 0, 62, 0);
			GameObject barrier = Make("OutletBarrier", null, 47.5f, 5, -22), barrier2 = Make("OutletBarrier2", null, 47.5f, 30, -14);
			foreach (GameObject sheet in new[] { left, right, lid, barrier, barrier2 }) Box(Make("sheet", sheet), 60, 1, 60);
			GameObject dummy = Make("Crane_dummy", null, -51, 50, -21);
			GameObject debugText = Make("DebugMessage", null);

			GameObject managerObject = Make("GameManager", null);
			S_GameManager manager = Fill(managerObject.AddComponent<S_GameManager>());
			manager.OnlyConpaneMask = new LayerMask { value = 1 << PanelLayer };
			manager.DebugMessage = debugText.AddComponent<GUIText>();
			manager.camera_root_h = rootH;
			manager.camera_root_v = rootV;
			manager.gCamera = camera;
			manager.gSubCamera = subCamera;
			manager.kyoutai_L = left;
			manager.kyoutai_R = right;
			manager.kyoutai_futa = lid;
			manager.goal = goal;
			manager.OutletBarrier = barrier;
			manager.OutletBarrier2 = barrier2;
			manager.Crane_dummy = dummy;
			manager.bt_start_0 = buttons[0, 0];
			manager.bt_reset_0 = buttons[0, 1];
			manager.bt_H_0 = buttons[0, 2];
			manager.bt_V_0 = buttons[0, 3];
			manager.bt_FF_0 = buttons[0, 4];
			manager.bt_start_1 = buttons[1, 0];
			manager.bt_reset_1 = buttons[1, 1];
			manager.bt_H_1 = buttons[1, 2];
			manager.bt_V_1 = buttons[1, 3];
			manager.bt_FF_1 = buttons[1, 4];
			manager.camera_dst_ini = 100;
			manager.camera_dst_max = 150;
			manager.camera_dst_min = 60;
			manager.camera_gkk_max = 60;
			manager.camera_gkk_min = 35;
			manager.subcamera_posx_A_0 = manager.subcamera_posx_B_0 = 30;
			manager.subcamera_posx_A_1 = manager.subcamera_posx_B_1 = -30;
		}
	}
}
