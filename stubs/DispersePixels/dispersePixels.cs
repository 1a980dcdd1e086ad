// Stand-in for dispersePixels (an outside pixel-dispersing effect component): only its enabled switch is used.
using UnityEngine;

public class dispersePixels : MonoBehaviour
{
}
