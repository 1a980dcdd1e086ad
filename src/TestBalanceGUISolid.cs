/*
 * Keeps one persistent instance per GameObject name that loads tunable float values from ES2
 * storage, pushes them into components implementing I_BalanceTagDelay and offers an IMGUI editor
 * for them. In Awake, a later copy with an already registered name hands its serialized targets to
 * the registered instance and destroys itself. Otherwise the instance registers itself, survives
 * scene loads and seeds each value from storage, saving the component's current value first when
 * no key exists yet. OnGUI lists one button per target with an I_target; picking one shows its
 * values as text fields, and Save applies and stores them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestBalanceGUISolid : MonoBehaviour
{
    [SerializeField] List<TagObjectBalance2> balanceParents = new List<TagObjectBalance2>();
    /// <summary>
    /// Index into balanceParents of the target being edited, or -1 for the target list view.
    /// </summary>
    [SerializeField] int choiceTarget = -1;
    /// <summary>
    /// Static, so it outlives scene loads and lets a new copy find the instance that already owns
    /// its name.
    /// </summary>
    private static Dictionary<string, TestBalanceGUISolid> instence = new Dictionary<string, TestBalanceGUISolid>();

    /// <summary>
    /// Matches entries by position, so balanceParents needs at least list.Count entries; each
    /// rebound component then gets the values already held here, and every valueName must already
    /// be a key in balanceValues.
    /// </summary>
    public void setBalanceParents(List<TagObjectBalance2> list)
    {
        for (int a = 0; a < list.Count; a++)
        {
            balanceParents[a].targetComponent = list[a].targetComponent;
            balanceParents[a].I_target = list[a].targetComponent as I_BalanceTagDelay;
            if (balanceParents[a].I_target == null)
                continue;

            for (int b = 0; b < balanceParents[a].valueName.Count; b++)
            {
                balanceParents[a].I_target.setBalanceTagDelay(balanceParents[a].valueName[b], balanceParents[a].balanceValues[balanceParents[a].valueName[b]]);
            }
        }
    }

    private void Awake()
    {
        if (instence.ContainsKey(gameObject.name) && instence[gameObject.name] != gameObject)
        {
            // Passes the new scene's component references to the surviving instance so its stored
            // values reach them.
            instence[gameObject.name].setBalanceParents(balanceParents);
            Destroy(gameObject);
            return;
        }
        instence.Add(gameObject.name, this);

        DontDestroyOnLoad(gameObject);

        // Starts in the list view rather than on a target's editor.
        choiceTarget = -1;
        for (int a = 0; a < balanceParents.Count; a++)
        {
            balanceParents[a].I_target = balanceParents[a].targetComponent as I_BalanceTagDelay;
            if (balanceParents[a].I_target == null)
                continue;

            for (int b = 0; b < balanceParents[a].valueName.Count; b++)
            {
                // Pads contents so every valueName has a label; missing or empty ones get a
                // numbered default, so three names with one label gain labels for 1 and 2.
                if (balanceParents[a].contents.Count <= b)
                {
                    balanceParents[a].contents.Add(b + "번 값");
                }
                else if (string.IsNullOrEmpty(balanceParents[a].contents[b]))
                {
                    balanceParents[a].contents[b] = b + "번 값";
                }

                // The key joins tag and value name with no separator, so tag "Enemy" and name
                // "speed" use "balance?tag=Enemyspeed".
                if (ES2.Exists("balance?tag=" + balanceParents[a].tag + balanceParents[a].valueName[b]) == false)
                {
                    // On first run the component's own value becomes the stored default.
                    balanceParents[a].balanceValues.Add(balanceParents[a].valueName[b], balanceParents[a].I_target.getValue(balanceParents[a].valueName[b]));
                    ES2.Save(balanceParents[a].balanceValues[balanceParents[a].valueName[b]], "balance?tag=" + balanceParents[a].tag + balanceParents[a].valueName[b]);
                }
                // Always reloads from storage, so a saved value wins over whatever the component
                // started with.
                balanceParents[a].balanceValues[balanceParents[a].valueName[b]] = ES2.Load<float>("balance?tag=" + balanceParents[a].tag + balanceParents[a].valueName[b]);
                balanceParents[a].I_target.setBalanceTagDelay(balanceParents[a].valueName[b], balanceParents[a].balanceValues[balanceParents[a].valueName[b]]);
            }



        }
    }

    void OnGUI()
    {

        if (choiceTarget >= 0)
        {
            // GUI.skin styles are shared objects, so these fontSize changes affect every later
            // control drawn with the same skin.
            GUIStyle btnstyle = GUI.skin.button;
            GUIStyle style = GUI.skin.label;
            GUIStyle fieldStyle = GUI.skin.textField;

            btnstyle.fontSize = TestEnableObject.btnFontSize;
            if (GUILayout.Button("닫기", GUILayout.Height(TestEnableObject.Height), GUILayout.Width(TestEnableObject.rectWidth)))
            {
                choiceTarget = -1;
                return;
            }
            // Edits live only in balanceValues until this button applies them to the component and
            // writes them to storage.
            if (GUILayout.Button("저장", GUILayout.Height(TestEnableObject.Height)))
            {
                for (int a = 0; a < balanceParents[choiceTarget].valueName.Count; a++)
                {
                    balanceParents[choiceTarget].I_target.setBalanceTagDelay(balanceParents[choiceTarget].valueName[a], balanceParents[choiceTarget].balanceValues[balanceParents[choiceTarget].valueName[a]]);
                    ES2.Save(balanceParents[choiceTarget].balanceValues[balanceParents[choiceTarget].valueName[a]], "balance?tag=" + balanceParents[choiceTarget].tag + balanceParents[choiceTarget].valueName[a]);
                }
                choiceTarget = -1;
                return;
            }
            for (int a = 0; a < balanceParents[choiceTarget].valueName.Count; a++)
            {
                style.fontSize = TestEnableObject.labelFontSize;
                GUILayout.Label(balanceParents[choiceTarget].contents[a], GUILayout.Height((int)(TestEnableObject.Height * 0.5f)));
                fieldStyle.fontSize = TestEnableObject.fieldFontSize;
                float parsed;
                // The field redraws the stored value every frame, so text that fails to parse,
                // such as a lone "-", is dropped on the next frame.
                if (float.TryParse(GUILayout.TextField(balanceParents[choiceTarget].balanceValues[balanceParents[choiceTarget].valueName[a]].ToString(), GUILayout.Height((int)(TestEnableObject.Height * 0.5f))), out parsed))
                    balanceParents[choiceTarget].balanceValues[balanceParents[choiceTarget].valueName[a]] = parsed;
            }

        }
        else
        {
            GUIStyle btnstyle = GUI.skin.button;
            // Shrinks the close button font to about five sixths of the normal size, truncated to
            // an int.
            btnstyle.fontSize = (int)(TestEnableObject.btnFontSize / 1.2f);
            if (GUILayout.Button("닫기", GUILayout.Height(TestEnableObject.Height), GUILayout.Width(TestEnableObject.rectWidth)))
            {
                // Hides the whole persistent object; it stays inactive across scene loads because
                // it is never destroyed.
                gameObject.SetActive(false);
            }

            btnstyle.fontSize = TestEnableObject.btnFontSize;
            for (int a = 0; a < balanceParents.Count; a++)
            {
                // Only targets with an I_target get a button, so choiceTarget only ever selects
                // entries that have one.
                if (balanceParents[a].I_target != null)
                    if (GUILayout.Button(balanceParents[a].tag, GUILayout.Height(TestEnableObject.Height)))
                        choiceTarget = a;
            }

        }
    }

}



/// <summary>
/// valueName and contents are parallel by index and balanceValues is keyed by valueName; Unity does
/// not serialize the Dictionary, so it is filled at runtime.
/// </summary>
[System.Serializable]
public class TagObjectBalance2
{
    public string tag;
    public Component targetComponent;
    public I_BalanceTagDelay I_target;
    public List<string> valueName = new List<string>();
    public List<string> contents = new List<string>();
    public Dictionary<string, float> balanceValues = new Dictionary<string, float>();
}
