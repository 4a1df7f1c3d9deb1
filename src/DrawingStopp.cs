/*
 * Removes its object when it hits a death-tagged collider and isBallon is 1; drawn shapes are
 * ignored.
 */
using UnityEngine;

public class DrawingStopp : MonoBehaviour
{

    public int isBallon;

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "draw"){}
     
        else if(col.tag == "death" && isBallon == 1)
        {
            
            Destroy(this.gameObject);
        }
    }
}
