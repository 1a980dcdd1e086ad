/*
 * Logs a fixed debug message when RunSound is called and plays no sound.
 */
using UnityEngine;

public class DummyAden : MonoBehaviour
{
    public void RunSound()
    {
        Debug.Log("더미 에이드 발소리");
    }
}
