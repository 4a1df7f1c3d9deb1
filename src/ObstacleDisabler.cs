/*
 * Hides the assigned obstacle by deactivating it when a "ball"-tagged collider enters this
 * object's 2D trigger. Start stores this object's Rigidbody2D in Body, replacing any value set in
 * the Inspector.
 */
using UnityEngine;

public class ObstacleDisabler : MonoBehaviour
{
    public GameObject obstacle;
    public Rigidbody2D Body;
    // Start is called before the first frame update
    void Start()
    {
        Body = GetComponent<Rigidbody2D>();

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "ball")
        {
            obstacle.SetActive(false);
        }
    }
    private void fallingSpikes(Collider2D collision)
    {
        if(collision.tag == "ball")
        {
            Debug.Log(Body.bodyType);
            Body.bodyType = RigidbodyType2D.Dynamic;
            Debug.Log(Body.bodyType);
        }
    }
}
