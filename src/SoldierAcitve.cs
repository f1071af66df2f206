/*
 * Switches a soldier from the climbing AI to the landed AI once it comes within distanceFromGround
 * of terrainGround.
 */
using UnityEngine;

[System.Serializable]
public class SoldierAcitve : MonoBehaviour {
	public StairSoldierAI beforeLanding;
	public StaticEnemyAI1 afterLanding;
	public Transform terrainGround;
	public float distanceFromGround = 0;
	
	public virtual void  Start (){
		beforeLanding.enabled = true;
	}
	
	public virtual void  Update (){
		if(Vector3.Distance(gameObject.transform.position,terrainGround.position) <= distanceFromGround)
		{
			afterLanding.enabled=true;
			beforeLanding.enabled=false;
		}
	}
	
	public virtual void  Main (){
	}
}
