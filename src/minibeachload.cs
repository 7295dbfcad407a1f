/*
 * Waits one second after the object starts, then loads the mini beach scene.
 */
using System;
using UnityEngine;

[Serializable]
public class minibeachload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("mini beach");
	}

	public virtual void Main()
	{
	}
}
