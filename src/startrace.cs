/*
 * Start launches a countdown coroutine that shows the 3, 2, 1 and start overlays for one second
 * each, in that order, hiding each before the next appears. Only after the last overlay does it
 * deactivate four start collider objects. Separately, a trigger entry tagged finish shows the
 * finish overlay for three seconds and then hides it again.
 */
using System;
using UnityEngine;

[Serializable]
public class startrace : MonoBehaviour
{
	public virtual void Start()
	{
		this.StartCoroutine(this.RaceStart());
	}

	public virtual System.Collections.IEnumerator RaceStart()
	{
		this.start3GUI.SetActive(true);
		yield return (object) new WaitForSeconds(1f);
		this.start3GUI.SetActive(false);
		this.start2GUI.SetActive(true);
		yield return (object) new WaitForSeconds(1f);
		this.start2GUI.SetActive(false);
		this.start1GUI.SetActive(true);
		yield return (object) new WaitForSeconds(1f);
		this.start1GUI.SetActive(false);
		this.startGUI.SetActive(true);
		yield return (object) new WaitForSeconds(1f);
		this.startGUI.SetActive(false);
		// The start colliders are switched off only here, about four seconds after Start, so they
		// stay active through the whole countdown.
		this.startcollider1.SetActive(false);
		this.startcollider2.SetActive(false);
		this.startcollider3.SetActive(false);
		this.startcollider4.SetActive(false);
	}

	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "finish")
		{
			this.finishGUI.SetActive(true);
			yield return (object) new WaitForSeconds(3f);
			this.finishGUI.SetActive(false);
		}
	}

	public GameObject start1GUI;

	public GameObject start2GUI;

	public GameObject start3GUI;

	public GameObject startGUI;

	public GameObject finishGUI;

	public GameObject startcollider1;

	public GameObject startcollider2;

	public GameObject startcollider3;

	public GameObject startcollider4;

	public virtual void Main()
	{
	}
}
