using UnityEngine;

public class kubekLvl9 : MonoBehaviour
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

    private void OnTriggerEnter2D(Collider2D collision)
    {

        // Each ball contact plays the cup animation and raises the static boxLvl9.isTriggered
        // flag.
        if (collision.tag == "ball")
        {
            anim.SetTrigger("kubek");
            boxLvl9.isTriggered = true;

        }

    }

}
