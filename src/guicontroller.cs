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
	/// coroutine; only the one of the latest entry hides the popup, three seconds after it.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "jump point")
		{
			int jumpEntry = ++this.jumpEntries;
			this.jumpGUI.SetActive(true);
			this.audio.PlayOneShot(this.pointget);
			yield return (object) new WaitForSeconds(3f);
			if (jumpEntry == this.jumpEntries)
			{
				this.jumpGUI.SetActive(false);
			}
		}
		else if (other.gameObject.tag == "drift point")
		{
			int driftEntry = ++this.driftEntries;
			this.driftGUI.SetActive(true);
			this.audio.PlayOneShot(this.pointget);
			yield return (object) new WaitForSeconds(3f);
			if (driftEntry == this.driftEntries)
			{
				this.driftGUI.SetActive(false);
			}
		}
	}

	public GameObject jumpGUI;

	public GameObject driftGUI;

	public AudioClip pointget;

	private int jumpEntries;

	private int driftEntries;

	public virtual void Main()
	{
	}
}
