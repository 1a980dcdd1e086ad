/*
 * Writes "Ver_" followed by Application.version into the Text on the same object, once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionCheckText : MonoBehaviour
{
    [SerializeField] private Text text = null;
    private void Start()
    {
        text = GetComponent<Text>();
        text.text = string.Format("Ver_{0}", Application.version);
    }
}
