/*
 * Each frame, puts this object 50 units above the object named MI24, which is looked up once in
 * Start, and turns it to that object's heading plus 10 degrees; it stays put while no MI24 is
 * found.
 */
using System;

[Serializable]
public class blobScript : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject Heli;
    public blobScript () {}
    public virtual void Start () {
        this.Heli = UnityEngine.GameObject.Find("MI24");
    }
    public virtual void Update () {
        if (this.Heli) {
            var angles = this.transform.eulerAngles;
            angles.y = this.Heli.transform.eulerAngles.y + 10;
            this.transform.eulerAngles = angles;
            this.transform.position = this.Heli.transform.position;
            var position = this.transform.position;
            position.y += 50;
            this.transform.position = position;
        }
    }
    public virtual void Main () {
    }
}
