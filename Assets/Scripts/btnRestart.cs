/*
 * On click, restores normal time scale, which persists across level loads, then reloads the
 * current level.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class btnRestart : MonoBehaviour
{
	public btnRestart()
	{
	}

	public virtual void  OnClick()
	{
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void  Main()
	{
	}
}
