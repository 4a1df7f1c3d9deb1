/*
 * Removes its own object and asks MenuManager to spawn an animation, or places a copy of go at
 * place's position.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour
{
  public GameObject go;
  public GameObject place;

    public void Destroy()
    {
       Destroy(this.gameObject);
       MenuManager.Instance.SpawnAnim();
    }

    public void InstantNewAnim(){
        Instantiate(go, place.transform.position, place.transform.rotation);
    }
}
