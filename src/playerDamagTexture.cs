/*
 * Draws damageTexture over an 800 by 480 virtual screen scaled to the real one whenever
 * MIniTanksBulletCollision.isDrawBloodTexture is set, with alpha copied from time, which Update
 * counts down while positive.
 */
using System;
using UnityEngine;


[ExecuteInEditMode]
[Serializable]
public class playerDamagTexture : MonoBehaviour
{
	public AudioClip painSound;
	public AudioClip die;
	public GUISkin mySkin;
	private GameObject radar;
	public Texture2D damageTexture;
	private float time;
	private float alpha;
	private float native_width = 800;
	private float native_height = 480;

	public virtual void  Start()
	{
		alpha = 0;
	}

	public virtual void  Update()
	{
		if(time > 0)
			time -= Time.deltaTime;

		alpha = time;
	}

	public virtual void  OnGUI()
	{
		GUI.skin = mySkin;
		// A 1600 by 960 screen gives rx and ry of 2, stretching the 800 by 480 layout to fill it.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;

		GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));

		GUI.color = new Color (1.0f, 1.0f, 1.0f, alpha);

		if(MIniTanksBulletCollision.isDrawBloodTexture == true)
		{
			GUI.DrawTexture(new Rect(0,0, native_width, native_height), damageTexture);
			print("Drawing tex");
		}
	}
}
