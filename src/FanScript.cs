using UnityEngine;

public class FanScript : MonoBehaviour
{
    /// <summary>
    /// Static, so every fan shares it and it survives scene loads.
    /// </summary>
    public static bool isRolling = true;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
