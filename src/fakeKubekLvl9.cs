using UnityEngine;

public class fakeKubekLvl9 : MonoBehaviour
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
    /// Each time a ball enters, the animation trigger fires again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "ball"){
            anim.SetTrigger("fakeKubek");
        }
    }
}
