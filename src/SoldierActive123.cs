/*
 * Hands a soldier from its landing script to its ground script. Start clears the static enemyDead
 * and enables beforeLanding. On each Update within distanceFromGround of terrainGround, while
 * enemyDead is false, it enables afterLanding and disables beforeLanding.
 */
using System;
using UnityEngine;
[Serializable]
public class SoldierActive123 : MonoBehaviour {
    public StairSoldierAI beforeLanding;
    public RocketSoldierAI afterLanding;
    public Transform terrainGround;
    public float distanceFromGround;
    [NonSerialized]
    public static bool enemyDead = false;
    public SoldierActive123(){
    }
    public virtual void Start() {
        SoldierActive123.enemyDead = false;
        beforeLanding.enabled = true;
    }
    public virtual void Update() {
        if (Vector3.Distance(this.gameObject.transform.position, terrainGround.position) <= distanceFromGround && !SoldierActive123.enemyDead) {
            afterLanding.enabled = true;
            beforeLanding.enabled = false;
        }
    }
    public virtual void Main() {
    }
}
