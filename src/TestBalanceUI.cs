/*
 * Keeps one persistent debug panel for editing numeric values on components reached through
 * BalaceListDelay. The first instance survives scene loads and reads each target's values into a
 * label-to-value dictionary. A later instance from a newly loaded scene passes its component
 * references to the first one, which pushes its stored values into those components, and then the
 * later instance destroys itself. OnGUI switches between an open button, a menu of targets and an
 * edit form for the target at choiceTarget.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestBalanceUI : MonoBehaviour
{
    private static TestBalanceUI instence;
    [SerializeField]
    private bool isMenu = false;
    [SerializeField]
    private List<TagObjectBalance> balanceParents = new List<TagObjectBalance>();

    [SerializeField]
    private int choiceTarget = -1;

    /// <summary>
    /// Matches entries by index, so the persistent balanceParents must hold at least list.Count
    /// items. A component that doesn't cast to BalaceListDelay leaves I_target null and skips the
    /// write-back.
    /// </summary>
    public void setBalanceParents(List<TagObjectBalance> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            balanceParents[i].targetComponent = list[i].targetComponent;
            balanceParents[i].I_target = balanceParents[i].targetComponent as BalaceListDelay;
            for (int j = 0; balanceParents[i].I_target != null && j < balanceParents[i].contents.Count; j++)
            {
                balanceParents[i].I_target.setBalanceDelay(j, balanceParents[i].balanceValues[balanceParents[i].contents[j]]);
            }
        }
    }

    private void Awake()
    {
        if (instence != null)
        {
            instence.setBalanceParents(balanceParents);

            Destroy(gameObject);
        }
        else
        {
            instence = this;
            DontDestroyOnLoad(gameObject);
            choiceTarget = -1;
            isMenu = true;

            for (int i = 0; i < balanceParents.Count; i++)
            {
                balanceParents[i].I_target = balanceParents[i].targetComponent as BalaceListDelay;
                // Builds one label per value the target reports. For example, a target with 3
                // values and contents ["speed"] ends with the labels "speed", "1번 값" and "2번 값".
                for (int j = 0; balanceParents[i].I_target != null && j < balanceParents[i].I_target.getListCount(); j++)
                {
                    if (j >= balanceParents[i].contents.Count)
                    {
                        balanceParents[i].contents.Add(j + "번 값");
                    }
                    else if (string.IsNullOrEmpty(balanceParents[i].contents[j]))
                    {
                        balanceParents[i].contents[j] = j + "번 값";
                    }

                    // Dictionary.Add throws on a repeated key, so the labels of one target must be
                    // unique.
                    balanceParents[i].balanceValues.Add(balanceParents[i].contents[j], balanceParents[i].I_target.gatListValue(j));
                }
            }
        }
    }

    private void OnGUI()
    {
        if (choiceTarget >= 0)
        {
            GUIStyle btnStyle = GUI.skin.button;
            GUIStyle labelStyle = GUI.skin.label;
            GUIStyle fieldStyle = GUI.skin.textField;

            btnStyle.fontSize = TestEnableObject.btnFontSize;

            if (GUILayout.Button("닫기", GUILayout.Height(TestEnableObject.Height), GUILayout.Width(TestEnableObject.rectWidth)))
            {
                choiceTarget = -1;
            }
            // Re-checking choiceTarget skips saving in a frame where the close button already
            // reset it.
            if (choiceTarget >= 0 && GUILayout.Button("저장", GUILayout.Height(TestEnableObject.Height)))
            {
                for (int i = 0; i < balanceParents[choiceTarget].contents.Count; i++)
                {
                    balanceParents[choiceTarget].I_target.setBalanceDelay(i, balanceParents[choiceTarget].balanceValues[balanceParents[choiceTarget].contents[i]]);
                }
                choiceTarget = -1;
            }
            // The choiceTarget test stops the form from drawing, and from indexing with -1, once
            // close or save has reset it in this frame.
            for (int i = 0; choiceTarget >= 0 && i < balanceParents[choiceTarget].contents.Count; i++)
            {
                labelStyle.fontSize = TestEnableObject.labelFontSize;
                GUILayout.Label(balanceParents[choiceTarget].contents[i], GUILayout.Height((int)(TestEnableObject.Height * 0.5f)));
                fieldStyle.fontSize = TestEnableObject.fieldFontSize;
                float parsedValue;
                // Only text that parses as a float is stored. Input such as an empty field or a
                // lone "-" is dropped, and the field shows the stored value again next frame.
                if (float.TryParse(GUILayout.TextField(balanceParents[choiceTarget].balanceValues[balanceParents[choiceTarget].contents[i]].ToString(), GUILayout.Height((int)(TestEnableObject.Height * 0.5f))), out parsedValue))
                {
                    balanceParents[choiceTarget].balanceValues[balanceParents[choiceTarget].contents[i]] = parsedValue;
                }
            }
        }
        else if (isMenu)
        {
            GUIStyle btnStyle = GUI.skin.button;
            btnStyle.fontSize = (int)(TestEnableObject.btnFontSize / 1.2f);
            if (GUILayout.Button("닫기", GUILayout.Height(TestEnableObject.Height), GUILayout.Width(TestEnableObject.rectWidth)))
            {
                // Deactivating the whole object stops OnGUI, so the panel vanishes; isMenu stays
                // true.
                gameObject.SetActive(false);
            }
            btnStyle.fontSize = TestEnableObject.btnFontSize;

            for (int i = 0; i < balanceParents.Count; i++)
            {
                if (balanceParents[i].I_target != null)
                {
                    if (GUILayout.Button(balanceParents[i].tag, GUILayout.Height(TestEnableObject.Height)))
                    {
                        choiceTarget = i;
                    }
                }
            }
        }
        else
        {
            GUIStyle btnStyle = GUI.skin.button;
            btnStyle.fontSize = (int)(TestEnableObject.btnFontSize / 1.2f);
            if (GUILayout.Button("밸런스", GUILayout.Height(TestEnableObject.Height)))
            {
                isMenu = true;
            }
        }
    }
}

/// <summary>
/// One editable target: tag labels its menu button, contents lists the value labels in index order,
/// and balanceValues maps each label to its current value. Unity does not serialize Dictionary
/// fields, so balanceValues is filled only at runtime by Awake.
/// </summary>
[System.Serializable]
public class TagObjectBalance
{
    public string tag;
    public Component targetComponent;
    public BalaceListDelay I_target;
    public List<string> contents = new List<string>();
    public Dictionary<string, float> balanceValues = new Dictionary<string, float>();
}
