/*
 * Declares a component whose only member is a static flag, false at start.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    public static bool endGameS = false;
}
