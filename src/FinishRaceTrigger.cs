/*
 * When a collider tagged finish enters this trigger, shows the finish overlay, waits three
 * seconds, then loads the finish race scene; other tags do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class FinishRaceTrigger : MonoBehaviour
{
	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "finish")
		{
			this.finishGUI.SetActive(true);
			yield return (object) new WaitForSeconds(3f);
			Application.LoadLevel("finish race");
		}
	}

	public GameObject finishGUI;

	public virtual void Main()
	{
	}
}
