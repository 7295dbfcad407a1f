/*
 * Loads the main menu scene in any frame where Escape is pressed; Start does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class controls : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("escape"))
		{
			Application.LoadLevel("main menu");
		}
	}

	public virtual void Main()
	{
	}
}
