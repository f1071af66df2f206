/*
 * The static rotateTowardPoint turns objectPos's forward toward target's position by at most 2
 * radians per second, keeping the vector's length. The component's own Start and Update do
 * nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class RotatetowardsTarget : MonoBehaviour {
    GameObject target;
    public RotatetowardsTarget(){
    }
    public virtual void Start() {
    }
    public virtual void Update() {
    }
    public static void rotateTowardPoint(GameObject target, GameObject objectPos) {
        Vector3 direction = target.transform.position - objectPos.transform.position;
        float speed = 2 * Time.deltaTime;
        Vector3 curDirection = Vector3.RotateTowards(objectPos.transform.forward, direction, speed, 0);
        objectPos.transform.rotation = Quaternion.LookRotation(curDirection);
    }
    public virtual void Main() {
    }
}
