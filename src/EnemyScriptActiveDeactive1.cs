/*
 * Each frame enables the combat script only while FPSInputController.attack is true; Start
 * disables it so it stays off until the first Update checks the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyScriptActiveDeactive1 : MonoBehaviour
{
	public MarineTroopSit AIscript;

	public virtual void Start()
	{
		AIscript.enabled = false;
	}

	public virtual void Update()
	{
		if (FPSInputController.attack)
		{
			AIscript.enabled = true;
		}
		else
		{
			AIscript.enabled = false;
		}
	}
}
