/*
 * Spins the assigned topfan about its local z axis every frame at wingsSpeed degrees per second,
 * which defaults to 1000.
 */
using System;
using UnityEngine;
[Serializable]
public class HeliMainWing : MonoBehaviour {
    public GameObject topfan;
    public float wingsSpeed;
    public HeliMainWing(){
        wingsSpeed = 1000;
    }
    public virtual void Update() {
        topfan.transform.Rotate(0, 0, wingsSpeed * Time.deltaTime);

    }
    public virtual void Main() {
    }
}
