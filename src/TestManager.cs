/*
 * Draws a test panel at the right edge of the screen that can show a measured frame rate, cycle
 * through test players and test actions, and start game resets through GameManager. Start caches
 * GameManager.instens only if it exists, hides every test player and records the array lengths
 * that OnGUI uses as cycle limits. Update starts the FPS coroutine whenever fpsCheck is on and
 * none is running, and the coroutine clears its flag on exit so it can be started again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestManager : MonoBehaviour
{
    [SerializeField] bool offGUI;

    [SerializeField] bool fpsCheck;

    [SerializeField] PlayerCtrl[] testPlayers;
    [SerializeField] int playerCount ;
    /// <summary>
    /// Stays zero unless Start finds both a GameManager and players, and OnGUI treats zero as
    /// having no players.
    /// </summary>
    int playerCountMax;

    [SerializeField] ActionEvent[] testAction;
    [SerializeField] int actionCount;
    int actionCountMax;
    [SerializeField] int sceneCount ;

    GameManager gameManager ;
    [SerializeField] int fpsHold;

    [SerializeField] float testTimeScale = 1;
    /// <summary>
    /// x is the panel's distance from the right edge, y its top, z its width and w its height.
    /// </summary>
    [SerializeField] Vector4 rectVector = new Vector4(400 , 0 , 400 , 200); 
    [SerializeField] float btnHeight = 20;

    public GUIStyle[] Style;
    public string loadTag;
    public float frequency = 0.5f;
    public int FramesPerSec { get; protected set; }
    private bool isFPSCheck;
    void Start()
    {
        if (gameManager == null&& GameManager.instens != null)
        {
            gameManager = GameManager.instens;

            if (testPlayers != null && testPlayers.Length > 0)
            {
                playerCountMax = testPlayers.Length;
                for (int a = 0; a < testPlayers.Length; a++)
                {
                    testPlayers[a].gameObject.SetActive(false);
                }
            }
            if (testAction != null && testAction.Length > 0)
            {
                actionCountMax = testAction.Length;
            }
        }
    }

    private void OnGUI()
    {
        sceneCount = SceneManager.sceneCount;
        GUILayout.BeginArea(new Rect(Screen.width - rectVector.x, rectVector.y, rectVector.z, rectVector.w));
        // Style needs at least one entry; when fpsCheck is off the label is blank.
        GUILayout.Label( fpsCheck? FramesPerSec + " FPS": "　", Style[0]);
        // offGUI hides only the buttons and keeps the frame-rate label, and the area is closed
        // before returning.
        if (offGUI) { GUILayout.EndArea(); return; }
        if (GUILayout.Button("ChangePlayer", GUILayout.Height(btnHeight)))
        {
            if (playerCountMax == 0)
            {
                Debug.Log("테스트용 플레이어가 없음.");
                return;
            }
            // The index wraps after the last player: with three players the order is 0, 1, 2, 0.
            gameManager.changePlayer(testPlayers[playerCount], true, true, true);
            playerCount++;
            if (playerCount >= playerCountMax) playerCount = 0;
        }
        if (GUILayout.Button("ChangeAction"))
        {
            if (actionCountMax == 0)
            {
                Debug.Log("테스트용 액션이 없음.");
                return;
            }
            // Advances and wraps the index; the ActionCall label shows which action is selected.
            actionCount++;
            if (actionCount >= actionCountMax) actionCount = 0; 
        }
        if (GUILayout.Button("ActionCall" + actionCount))
        {
            testAction[actionCount].action();
        }
        if (GUILayout.Button("OptionAction"))
        {
            // OptionAction stores loadTag in the static sectionTag before its reset, while ReGame
            // clears it to null first.
            GameManager.sectionTag = loadTag;
            GameManager.instens.deathResetGameCall();
        }

        if (GUILayout.Button("ReGame"))
        {
            GameManager.sectionTag = null;
            GameManager.instens.resetGameCall();
        }
       
        GUILayout.EndArea();
    }

    IEnumerator FPS()
    {
        while (fpsCheck)
        {
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            // A realtime wait keeps the sample independent of Time.timeScale; example: 30 frames
            // over 0.5 s rounds to 60.
            yield return new WaitForSecondsRealtime(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
        }
        // Lets Update start a new coroutine once fpsCheck is turned on again, which can only
        // happen after the current sample ends.
        isFPSCheck = false;
    }

    private void Update()
    {
        if(fpsCheck && !isFPSCheck)
        {
            isFPSCheck = true;
            StartCoroutine(FPS());
        }
    }
}
