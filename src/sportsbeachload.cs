/*
 * Waits one second after the object starts, then loads the sports beach scene.
 */
using System;
using UnityEngine;

[Serializable]
public class sportsbeachload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("sports beach");
	}

	public virtual void Main()
	{
	}
}
