using UnityEngine;

public class boxLvl9 : MonoBehaviour
{
    public static bool isTriggered = false;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // The static flag outlives the scene, so it is reset on each start.
        isTriggered = false;
    }

    // Update is called once per frame
    void Update()
    {
      if(isTriggered == true){
          anim.SetTrigger("box");
      }
    }
}
