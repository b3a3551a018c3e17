/*
 * Pulses this object's material colour between two preset tints. SetState picks the colour pair
 * and timing, and Update interpolates toward and back every frame while the state is non-zero.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class S_Blinker : UnityEngine.MonoBehaviour
{
	private UnityEngine.Color color_off;
	private UnityEngine.Color color_bright_h;
	private UnityEngine.Color color_bright_m;
	private UnityEngine.Color color_dark;
	[UnityEngine.HideInInspector]
	public int pState;
	private float pDuration;
	private UnityEngine.Color pStart;
	private UnityEngine.Color pEnd;
	public S_Blinker()
	{
		this.color_off = UnityEngine.Color.white;
		this.color_bright_h = new UnityEngine.Color(1.5f, 1.5f, 1.5f, 1f);
		this.color_bright_m = new UnityEngine.Color(1.3f, 1.3f, 1.2f, 1f);
		this.color_dark = new UnityEngine.Color(0.8f, 0.8f, 0.8f, 1f);
	}

	public virtual void Start()
	{
		this.pState = 0;
	}

	public virtual void Update()
	{
		if (this.pState != 0)
		{
			// PingPong runs from 0 up to pDuration and back, so the fraction sweeps 0→1→0. With
			// pDuration 2, one full dark-bright-dark cycle takes 4 seconds; with 0.3 it takes 0.6.
			// State 0 is skipped above, so its zero duration is never divided by.
			float fraction = UnityEngine.Mathf.PingPong(UnityEngine.Time.time, this.pDuration) / this.pDuration;
			this.renderer.material.color = UnityEngine.Color.Lerp(this.pStart, this.pEnd, fraction);
		}
	}

	public virtual void SetState(int theState)
	{
		this.pState = theState;
		// Values other than 0 to 4 store pState but keep the colours and duration from the
		// previous call.
		switch (this.pState)
		{
		case 0:
			this.pDuration = 0f;
			this.renderer.material.color = this.color_off;
			break;
		case 1:
			this.pStart = this.color_dark;
			this.pEnd = this.color_bright_m;
			this.pDuration = 2f;
			break;
		case 2:
			this.pStart = this.color_dark;
			this.pEnd = this.color_bright_h;
			this.pDuration = 2f;
			break;
		case 3:
			this.pStart = this.color_bright_m;
			this.pEnd = this.color_bright_h;
			this.pDuration = 0.3f;
			break;
		case 4:
			this.pStart = this.color_dark;
			this.pEnd = this.color_bright_h;
			this.pDuration = 0.7f;
			break;
		}
	}

	public virtual void Main()
	{
	}
}
