/*
 * Releases the GUITexture's texture reference on this object by setting it to null when the object
 * is destroyed.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class S_GUITexture : UnityEngine.MonoBehaviour
{
	public S_GUITexture()
	{
	}

	public virtual void OnDestroy()
	{
		UnityEngine.GUITexture component = (UnityEngine.GUITexture)this.GetComponent(typeof(UnityEngine.GUITexture));
		component.texture = null;
	}

	public virtual void Main()
	{
	}
}
