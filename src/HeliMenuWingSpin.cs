/*
 * Spins two assigned parts every frame at wingsSpeed degrees per second, which defaults to 1000:
 * backFan about its local x axis and topfan about its local z axis.
 */
using System;
using UnityEngine;
[Serializable]
public class HeliMenuWingSpin : MonoBehaviour {
    public GameObject backFan;
    public GameObject topfan;
    public float wingsSpeed;
    public HeliMenuWingSpin(){
        wingsSpeed = 1000;
    }
    public virtual void Update() {
        backFan.transform.Rotate(wingsSpeed * Time.deltaTime, 0, 0);
        topfan.transform.Rotate(0, 0, wingsSpeed * Time.deltaTime);

    }
    public virtual void Main() {
    }
}
