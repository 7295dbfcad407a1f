/*
 * Waits one second after the object starts, then loads the truck beach scene.
 */
using System;
using UnityEngine;

[Serializable]
public class truckbeachload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("truck beach");
	}

	public virtual void Main()
	{
	}
}
