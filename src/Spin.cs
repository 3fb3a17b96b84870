/*
 * Turns the object about one chosen axis at spinSpeed degrees per second, so 90 gives a quarter
 * turn each second, and sets the other two angles to zero every frame.
 */
using UnityEngine;

public class Spin : MonoBehaviour {
    public float spinSpeed;
    public Axis axis = Axis.Z;

    public enum Axis {
        X,
        Y,
        Z
    }
    
    // Update is called once per frame
    void Update () {
        transform.eulerAngles = new Vector3(
            axis == Axis.X ? transform.eulerAngles.x + spinSpeed * Time.deltaTime : 0,
            axis == Axis.Y ? transform.eulerAngles.y + spinSpeed * Time.deltaTime : 0,
            axis == Axis.Z ? transform.eulerAngles.z + spinSpeed * Time.deltaTime : 0
        );
    }
}
