/*
 * Plays the animation four times faster while the primary mouse button is held, through the
 * animator's aniSpeed parameter, and returns it to normal speed on release.
 */
using UnityEngine;

public class StaffSkip : MonoBehaviour
{
    [SerializeField] private Animator ani = null;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ani.SetFloat("aniSpeed", 4.0f);
        }

        else if(Input.GetMouseButtonUp(0))
        {
            ani.SetFloat("aniSpeed", 1.0f);
        }
    }
}
