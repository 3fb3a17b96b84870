using UnityEngine;

public class PlayerStayUpright : MonoBehaviour
{
    public Transform ballTransform;

    // Start is called before the first frame update
    void Start()
    {
        

    }

    private void LateUpdate()
    {
        // Copies position only, so this object follows the ball without spinning.
        transform.position = ballTransform.position;
    }
}
