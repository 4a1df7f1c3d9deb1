using UnityEngine;

public class lvl39Red : MonoBehaviour
{
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// Fires the Animator trigger "red" every time a "ball" collider enters.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "ball")
        {
            anim.SetTrigger("red");
            
        }


    }
}
