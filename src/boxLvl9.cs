using UnityEngine;

public class boxLvl9 : MonoBehaviour
{
    public static bool isTrigered = false;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // The static flag outlives the scene, so it is reset on each start.
        isTrigered = false;
    }

    // Update is called once per frame
    void Update()
    {
      if(isTrigered == true){
          anim.SetTrigger("box");
      }
    }
}
