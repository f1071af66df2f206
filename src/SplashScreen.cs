/*
 * Draws splashTexture across the whole screen and, through a call scheduled from OnGUI, loads
 * scene index 1 five seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScreen : MonoBehaviour
{
	public Texture splashTexture;

	public virtual void  Start(){}

	public virtual void  OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), splashTexture);
		Invoke ("LoadMenueScene", 5.0f);
	}

	public virtual void  LoadMenueScene() {Application.LoadLevel(1);}
}
