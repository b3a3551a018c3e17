/*
 * Lets other code swap the main texture on this object's materials by index. Awake copies the
 * thirty inspector slots into textureArray at indices 0 to 29, skipping empty slots. SetTexture
 * later reads that array, so it must run after Awake. OnDestroy drops every reference.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class S_ChangeTexture : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture tex_00;
	public UnityEngine.Texture tex_01;
	public UnityEngine.Texture tex_02;
	public UnityEngine.Texture tex_03;
	public UnityEngine.Texture tex_04;
	public UnityEngine.Texture tex_05;
	public UnityEngine.Texture tex_06;
	public UnityEngine.Texture tex_07;
	public UnityEngine.Texture tex_08;
	public UnityEngine.Texture tex_09;
	public UnityEngine.Texture tex_10;
	public UnityEngine.Texture tex_11;
	public UnityEngine.Texture tex_12;
	public UnityEngine.Texture tex_13;
	public UnityEngine.Texture tex_14;
	public UnityEngine.Texture tex_15;
	public UnityEngine.Texture tex_16;
	public UnityEngine.Texture tex_17;
	public UnityEngine.Texture tex_18;
	public UnityEngine.Texture tex_19;
	public UnityEngine.Texture tex_20;
	public UnityEngine.Texture tex_21;
	public UnityEngine.Texture tex_22;
	public UnityEngine.Texture tex_23;
	public UnityEngine.Texture tex_24;
	public UnityEngine.Texture tex_25;
	public UnityEngine.Texture tex_26;
	public UnityEngine.Texture tex_27;
	public UnityEngine.Texture tex_28;
	public UnityEngine.Texture tex_29;
	[UnityEngine.HideInInspector]
	public UnityScript.Lang.Array textureArray;
	public S_ChangeTexture()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Awake()
	{
		this.textureArray = new UnityScript.Lang.Array();
		// The index matches the slot number, so callers of SetTexture rely on this fixed mapping;
		// unassigned slots are not compacted.
		if (this.tex_00 != null)
		{
			this.textureArray[0] = this.tex_00;
		}
		if (this.tex_01 != null)
		{
			this.textureArray[1] = this.tex_01;
		}
		if (this.tex_02 != null)
		{
			this.textureArray[2] = this.tex_02;
		}
		if (this.tex_03 != null)
		{
			this.textureArray[3] = this.tex_03;
		}
		if (this.tex_04 != null)
		{
			this.textureArray[4] = this.tex_04;
		}
		if (this.tex_05 != null)
		{
			this.textureArray[5] = this.tex_05;
		}
		if (this.tex_06 != null)
		{
			this.textureArray[6] = this.tex_06;
		}
		if (this.tex_07 != null)
		{
			this.textureArray[7] = this.tex_07;
		}
		if (this.tex_08 != null)
		{
			this.textureArray[8] = this.tex_08;
		}
		if (this.tex_09 != null)
		{
			this.textureArray[9] = this.tex_09;
		}
		if (this.tex_10 != null)
		{
			this.textureArray[10] = this.tex_10;
		}
		if (this.tex_11 != null)
		{
			this.textureArray[11] = this.tex_11;
		}
		if (this.tex_12 != null)
		{
			this.textureArray[12] = this.tex_12;
		}
		if (this.tex_13 != null)
		{
			this.textureArray[13] = this.tex_13;
		}
		if (this.tex_14 != null)
		{
			this.textureArray[14] = this.tex_14;
		}
		if (this.tex_15 != null)
		{
			this.textureArray[15] = this.tex_15;
		}
		if (this.tex_16 != null)
		{
			this.textureArray[16] = this.tex_16;
		}
		if (this.tex_17 != null)
		{
			this.textureArray[17] = this.tex_17;
		}
		if (this.tex_18 != null)
		{
			this.textureArray[18] = this.tex_18;
		}
		if (this.tex_19 != null)
		{
			this.textureArray[19] = this.tex_19;
		}
		if (this.tex_20 != null)
		{
			this.textureArray[20] = this.tex_20;
		}
		if (this.tex_21 != null)
		{
			this.textureArray[21] = this.tex_21;
		}
		if (this.tex_22 != null)
		{
			this.textureArray[22] = this.tex_22;
		}
		if (this.tex_23 != null)
		{
			this.textureArray[23] = this.tex_23;
		}
		if (this.tex_24 != null)
		{
			this.textureArray[24] = this.tex_24;
		}
		if (this.tex_25 != null)
		{
			this.textureArray[25] = this.tex_25;
		}
		if (this.tex_26 != null)
		{
			this.textureArray[26] = this.tex_26;
		}
		if (this.tex_27 != null)
		{
			this.textureArray[27] = this.tex_27;
		}
		if (this.tex_28 != null)
		{
			this.textureArray[28] = this.tex_28;
		}
		if (this.tex_29 != null)
		{
			this.textureArray[29] = this.tex_29;
		}
	}

	public virtual void SetTexture(int theIndex)
	{
		// Indices at or past the array length are ignored and the call returns quietly.
		if (this.textureArray.length <= theIndex)
		{
			return;
		}
		// An unfilled slot is also ignored; for example, SetTexture(3) does nothing when tex_03
		// was left empty in the inspector.
		if (RuntimeServices.EqualityOperator(this.textureArray[theIndex], null))
		{
			return;
		}
		int i = 0;
		// The material count is read once, and every material of this renderer is visited.
		int length = this.gameObject.renderer.materials.Length;
		while (i < length)
		{
			UnityEngine.Material material = this.gameObject.renderer.materials[i];
			// Only materials that already show a main texture are changed, so untextured materials
			// keep none. With tex_05 set, SetTexture(5) puts it on each textured material.
			if (material.mainTexture != null)
			{
				// Array elements are untyped, so the entry is coerced to Texture before
				// assignment.
				material.mainTexture = (UnityEngine.Texture)RuntimeServices.Coerce(this.textureArray[theIndex], typeof(UnityEngine.Texture));
			}
			i++;
		}
	}

	public virtual void OnDestroy()
	{
		// Clears the array and all thirty slots so this component holds no texture references
		// after destruction.
		this.textureArray = null;
		this.tex_00 = null;
		this.tex_01 = null;
		this.tex_02 = null;
		this.tex_03 = null;
		this.tex_04 = null;
		this.tex_05 = null;
		this.tex_06 = null;
		this.tex_07 = null;
		this.tex_08 = null;
		this.tex_09 = null;
		this.tex_10 = null;
		this.tex_11 = null;
		this.tex_12 = null;
		this.tex_13 = null;
		this.tex_14 = null;
		this.tex_15 = null;
		this.tex_16 = null;
		this.tex_17 = null;
		this.tex_18 = null;
		this.tex_19 = null;
		this.tex_20 = null;
		this.tex_21 = null;
		this.tex_22 = null;
		this.tex_23 = null;
		this.tex_24 = null;
		this.tex_25 = null;
		this.tex_26 = null;
		this.tex_27 = null;
		this.tex_28 = null;
		this.tex_29 = null;
	}

	public virtual void Main()
	{
	}
}
