/*
 * Checks three smaller scripts: a ragdoll prize that rescales itself and rewires its joints when
 * instantiated, the title background letting go of its texture on leaving the scene, and panel
 * buttons that blink by state.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PartsTests : Harness
	{
		[Fact]
		public void PrizeTestRescalesARagdollAndRejoinsItsJoints()
		{
			GameObject ragdoll = EngineHost.Asset(new GameObject("ragdoll"));
			GameObject bone = new GameObject("boneRoot");
			bone.transform.parent = ragdoll.transform;
			GameObject limb = new GameObject("limb");
			limb.transform.parent = bone.transform;
			Rigidbody boneBody = bone.AddComponent<Rigidbody>();
			bone.AddComponent<FixedJoint>();
			limb.AddComponent<Rigidbody>();
			limb.AddComponent<CharacterJoint>().connectedBody = boneBody;
			ragdoll.AddComponent<Rigidbody>();
			ragdoll.AddComponent<S_PrizeTest>().boneRoot = bone;

			// The copy must come out at half scale, with its joints pointing at the copy's own
			// bodies rather than the template's, and with no body left kinematic.
			GameObject made = (GameObject)Object.Instantiate(ragdoll, Vector3.zero, Quaternion.identity);
			Transform madeBone = made.transform.Find("boneRoot");
			Assert.Equal(0.5f, made.transform.localScale.x);
			Assert.Same(madeBone.GetComponent<Rigidbody>(), madeBone.Find("limb").GetComponent<CharacterJoint>().connectedBody);
			Assert.Same(made.rigidbody, madeBone.GetComponent<FixedJoint>().connectedBody);
			Assert.All(made.GetComponentsInChildren<Rigidbody>(), body => Assert.False(body.isKinematic));
			Assert.Contains("Number of CharacterJoints: 1", Printed());
		}

		[Fact]
		public void TitleBackgroundLetsGoOfItsTextureWhenTheSceneGoes()
		{
			// The texture is set by hand so the assert shows it being released, not merely never
			// set.
			GUITexture background = GameObject.Find("gTitleManager").transform.Find("pGUITexture").GetComponent<GUITexture>();
			background.texture = new Texture();
			Run("tap 320 400", "tap 150 220");
			Assert.Null(background.texture);
		}

		[Fact]
		public void PanelButtonsBlinkByState()
		{
			EnterPlay(0);
			S_Blinker start = Manager.bt_start_0.GetComponent<S_Blinker>();
			Material material = Manager.bt_start_0.renderer.material;
			// Red is sampled before the wait so the blink in state 1 shows as a change within 0.8
			// to 1.3, while SetState(0) returns the material to plain white.
			float red = material.color.r;
			Run("wait 0.5");
			Assert.Equal(1, start.pState);
			Assert.InRange(material.color.r, 0.8f, 1.3f);
			Assert.NotEqual(red, material.color.r);
			start.SetState(0);
			Assert.Equal(Color.white, material.color);
		}
	}
}
