using UnityEngine;

public class Rotate : MonoBehaviour {
    public float angularVelocity;
    float angle;
    float radius;
    
    // Use this for initialization
    void Start () {
        // Keeps the start distance from the parent, so the object circles its parent at that fixed
        // radius.
        angle = MathHelper.getAngle(transform.localPosition);
        radius = transform.localPosition.magnitude;
    }
    
    // Update is called once per frame
    void FixedUpdate () {
        // Run in FixedUpdate so the orbit advances by fixed steps regardless of frame rate.
        angle += angularVelocity * Time.fixedDeltaTime;
        transform.localPosition = MathHelper.getVector2FromAngle(angle, radius);
    }
}
