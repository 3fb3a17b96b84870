/*
 * Keeps the text the same size on screen as the camera zooms, and moves the score horizontally to
 * suit the monitor's aspect ratio.
 */
using UnityEngine;

public class TextScaler : MonoBehaviour {
    public Camera camera;
    public Transform scoreTransform;
    public Transform match;
    Vector3 initialScale;
    float initialCamSize;
    float initialXPos;
    
    // Use this for initialization
    void Start () {
        initialScale = transform.localScale;
        initialCamSize = camera.orthographicSize;
        initialXPos = scoreTransform.localPosition.x;

        float resolution = (float) Screen.currentResolution.width / Screen.currentResolution.height;
        // The ratio is taken relative to 16:9, so a 4:3 monitor gives 0.75 and moves an x of 8 to
        // 6.
        float multiplier = resolution / (16f / 9f);

        scoreTransform.localPosition = new Vector3(
            initialXPos * multiplier,
            scoreTransform.localPosition.y,
            scoreTransform.localPosition.z
        );
    }

    // Late Update is called once per frame
    void LateUpdate () {
        // LateUpdate runs after every Update call in the frame; doubling the orthographic size
        // from 5 to 10 doubles x and y, while z stays 1.
        transform.localScale = initialScale * (camera.orthographicSize / initialCamSize);
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 1);
    }
}
