/*
 * Shares GUI sizes that are scaled to the screen and offers a menu that shows one named GameObject
 * at a time. The size statics are copied from the inspector fields each Update and scaled against
 * a 900-unit reference, and other debug panels read them. The first instance persists across
 * scenes, turns every target on and then switches them all off half a second later. A later
 * instance only turns its own targets on before it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestEnableObject : MonoBehaviour
{
    static private int btnfontSize = 38;
    static private int labelfontSize = 32;
    static private int fieldfontSize = 29;

    private static TestEnableObject instence;

    [SerializeField]
    private bool isMenu = false;

    [SerializeField]
    private int btnsize = 38;
    [SerializeField]
    private int labelsize = 32;
    [SerializeField]
    private int fieldsize = 29;

    /// <summary>
    /// Scaled by screen height against 900. For example, 38 on a 1080-pixel-high screen gives
    /// 38/900*1080 = 45.6, truncated to 45.
    /// </summary>
    static public int btnFontSize { get { return (int)((btnfontSize / 900.0f) * Screen.height); } }
    static public int labelFontSize { get { return (int)((labelfontSize / 900.0f) * Screen.height); } }
    static public int fieldFontSize { get { return (int)((fieldfontSize / 900.0f) * Screen.height); } }
    static private float height = 80;
    static private Vector4 RectVector;

    /// <summary>
    /// Copies inspector values into the shared statics every frame, so any running instance,
    /// including a duplicate during its last second, sets the sizes that all panels use.
    /// </summary>
    private void Update()
    {
        btnfontSize = btnsize;
        labelfontSize = labelsize;
        fieldfontSize = fieldsize;
        RectVector = rectVector;
        height = heightSize;
    }

    [SerializeField]
    private float heightSize = 80;
    static public float Height { get { return (height / 900.0f) * Screen.height; } }
    [SerializeField]
    private Vector4 rectVector = new Vector4(400, 0, 400, 200);

    /// <summary>
    /// X and width scale by Screen.width and Y and height by Screen.height. The default (400, 0,
    /// 400, 200) on a 1920x1080 screen gives an area about 853 wide starting at x 853, 240 high.
    /// </summary>
    static public float rectX { get { return (RectVector.x / 900f) * Screen.width; } }
    static public float rectY { get { return (RectVector.y / 900.0f) * Screen.height; } }
    static public float rectWidth { get { return (RectVector.z / 900f) * Screen.width; } }
    static public float rectHeight { get { return (RectVector.w / 900.0f) * Screen.height; } }

    [SerializeField]
    private StringUnityGameObjectDictionary enableTargets = new StringUnityGameObjectDictionary();

    private void Awake()
    {
        if (instence != null)
        {
            allActive();
            Destroy(gameObject, 1);
        }
        else
        {
            instence = this;
            DontDestroyOnLoad(gameObject);
            RectVector = rectVector;
            allActive();
            // The method name must match exactly, because Invoke calls it by string.
            Invoke("allUnActive", 0.5f);
        }
    }

    void allUnActive()
    {
        foreach (var item in enableTargets.Keys)
        {
            enableTargets[item].SetActive(false);
        }
    }

    void allActive()
    {
        foreach (var item in enableTargets.Keys)
        {
            enableTargets[item].SetActive(true);
        }
    }

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(rectX, rectY, rectWidth, rectHeight));

        GUIStyle btnStyle = GUI.skin.button;
        btnStyle.fontSize = btnFontSize;

        if (isMenu)
        {
            if (GUILayout.Button("닫기", GUILayout.Height(Height)))
            {
                allUnActive();
                isMenu = false;
            }

            foreach (var item in enableTargets.Keys)
            {
                // Hides every target before showing the chosen one, so at most one target from
                // this menu is visible.
                if (GUILayout.Button(item, GUILayout.Height(Height)))
                {
                    allUnActive();

                    enableTargets[item].SetActive(true);
                }
            }
        }
        else
        {
            if (GUILayout.Button("옵션", GUILayout.Height(Height)))
            {
                isMenu = true;
            }
        }

        GUILayout.EndArea();
    }
}
