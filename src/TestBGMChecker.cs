using UnityEngine;

/// <summary>
/// 빌드시 음악이 재생 되지 않음 
/// 체크용
/// </summary>
public class TestBGMChecker : MonoBehaviour
{
    /// <summary>
    /// Plays only when music is not muted in the game data.
    /// </summary>
    void Start()
    {
        AudioSource player = GetComponent<AudioSource>();

        if (!UISceneManager.instens.GameDataManager().IsMusicMute)
        {
            player.Play();
        }
    }
}
