/*
 * On start, puts the assigned movie on this object's material and plays it along with the movie's
 * own audio clip.
 */
using System;
using UnityEngine;

[Serializable]
public class MovieScreenPlayer : MonoBehaviour
{
	public virtual void Start()
	{
		this.renderer.material.mainTexture = this.movTexture;
		this.audio.clip = this.movTexture.audioClip;
		this.audio.Play();
		this.movTexture.Play();
	}

	public MovieTexture movTexture;

	public virtual void Main()
	{
	}
}
