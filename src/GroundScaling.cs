using UnityEngine;

[ExecuteInEditMode]
public class GroundScaling : MonoBehaviour
{

	RectTransform rectTransform;
	BoxCollider2D boxCollider;

	// Use this for initialization
	void Start()
	{
		// Works only in the editor. In play mode it disables itself.
		if (Application.isPlaying)
		{
			enabled = false;
			return;
		}
		rectTransform = (RectTransform) transform;
		boxCollider = GetComponent<BoxCollider2D>();
	}

	// Update is called once per frame
	void Update()
	{
		// The collider spans from the pivot down by the rect height. Height 4 gives offset -2.
		boxCollider.offset = new Vector2(0, -rectTransform.sizeDelta.y / 2);
		boxCollider.size = rectTransform.sizeDelta;
	}
}
