/*
 * When a drawn shape touches it, it disables the hinge joint holding the chain, removes itself,
 * and plays a sound unless music is set to 1.
 */
using UnityEngine;

public class ChainCutter : MonoBehaviour
{
    public HingeJoint2D hj;
    public GameObject sound;
    private void OnTriggerEnter2D(Collider2D collider) {
        if (collider.tag == "draw"){
            hj.enabled = false;
            Destroy(this.gameObject);
            if(PlayerPrefs.GetInt("music") != 1){
                sound.SetActive(true);
            }
        }
    }
}
