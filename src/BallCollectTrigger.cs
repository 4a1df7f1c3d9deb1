/*
 * When a "ball"-tagged collider enters, destroys the object in the ball field and calls
 * GameManager.Instance.ActivateButtons.
 */
using UnityEngine;

public class BallCollectTrigger : MonoBehaviour
{
    public GameObject ball;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "ball")
        {
            Destroy(ball);

            GameManager.Instance.ActivateButtons();
        }
    }
 
}
