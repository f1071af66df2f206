/*
 * Each frame keeps exactly one of the enemy's two scripts enabled: the combat script while the
 * static FPSInputController.attack flag is set, patrolling otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyScriptActiveDeactive : MonoBehaviour
{
	public PatrolBehavior patrolScript;
	public MarineTroopSit AIscript;

	public virtual void Start()
	{
		patrolScript.enabled = true;
		AIscript.enabled = false;
	}

	public virtual void Update()
	{
		if (FPSInputController.attack)
		{
			patrolScript.enabled = false;
			AIscript.enabled = true;
		}
		else
		{
			patrolScript.enabled = true;
			AIscript.enabled = false;
		}
	}
}
