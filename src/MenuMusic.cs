/*
 * Keeps a single music object alive across scene loads and stops its audio when the scene with
 * build index 4 loads.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuMusic : MonoBehaviour
{
	[NonSerialized]
	private static MenuMusic instance;

	public static MenuMusic GetInstance()
	{
		return MenuMusic.instance;
	}

	public virtual void Awake()
	{
		// A copy found in a later scene destroys its whole object, so the first stored instance
		// keeps playing without restarting.
		if (MenuMusic.instance != null && MenuMusic.instance != this)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			MenuMusic.instance = this;
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		}
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		if (level == 4)
		{
			this.audio.Stop();
		}
	}

	public virtual void Main()
	{
	}
}
