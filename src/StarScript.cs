using UnityEngine;

public class StarScript : MonoBehaviour
{
    public Rigidbody2D rb;
    public float force;
    // Start is called before the first frame update
    void Start()
    {
        // Single push on spawn along the object's current up direction.
        rb.AddForce(transform.up * force);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
