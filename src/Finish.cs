/*
 * Starts the finish object's animation once the shared hasEnded flag is raised. On level 12, it
 * also stops the object's body and makes col a trigger after it drops below a set height.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    public static bool hasEnded = false;
    public Rigidbody2D rb;
    public Collider2D col;
    public Collider2D col2;
    bool lvlTwelve;
    public Animator anim;
    
    // Start is called before the first frame update
    void Start()
    {
        anim.enabled=false;
        if (PlayerPrefs.GetInt("level") == 12){    
                lvlTwelve = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // hasEnded works as a one-shot signal: the first Finish that sees it turns the animator on
        // and clears it.
        if(hasEnded == true){
            anim.enabled = true;
            hasEnded = false;
        }

        if (lvlTwelve == true){
            // Once below -1.8 the body is frozen in place and col stops blocking.
            if (this.gameObject.transform.position.y < -1.8f){
                rb.bodyType = RigidbodyType2D.Static;
                col.isTrigger = true;
            }
        }
    }

    public void DestroyYourself(){
        Destroy(this.gameObject);
    }
}
