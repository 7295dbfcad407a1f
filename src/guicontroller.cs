using System;
using UnityEngine;

/// <summary>
/// RequireComponent makes sure the AudioSource used for the point sound exists.
/// </summary>
[Serializable]
[RequireComponent(typeof(AudioSource))]
public class guicontroller : MonoBehaviour
{
	public virtual void Start()
	{
	}

	/// <summary>
	/// Shows the jump or drift popup for three seconds with a sound. Each entry starts its own
	/// coroutine, so an earlier one can hide a popup shown later.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "jump point")
		{
			this.jumpGUI.SetActive(true);
			this.audio.PlayOneShot(this.pointget);
			yield return (object) new WaitForSeconds(3f);
			this.jumpGUI.SetActive(false);
		}
		else if (other.gameObject.tag == "drift point")
		{
			this.driftGUI.SetActive(true);
			this.audio.PlayOneShot(this.pointget);
			yield return (object) new WaitForSeconds(3f);
			this.driftGUI.SetActive(false);
		}
	}

	public GameObject jumpGUI;

	public GameObject driftGUI;

	public AudioClip pointget;

	public virtual void Main()
	{
	}
}
