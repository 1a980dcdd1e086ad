/*
 * Tries out the SolidName attribute on serialized fields of many kinds (bool, string, float, int,
 * enum, GameObject, Vector3, array, list, a nested serializable class and a component reference),
 * most set beside a plain field so the inspector results can be compared. Update logs two of the
 * values every frame.
 */
using System;
using System.Collections.Generic;
using SolidLibray;
using UnityEngine;


public class TestCustomAttibutesComponent : MonoBehaviour
{
    [Header("Boolean 이름 변경")]
    [SerializeField, SolidName("불" , false)  ,Tooltip("툴팁 표시됩니다.")] bool testBoolSolidName;
    [SerializeField, SolidName("불 개발자용", true)] bool testBoolSolidNameDve;
    /// <summary>
    /// Has no name, so the drawer shows the field's own label capitalized, with the development
    /// prefix.
    /// </summary>
    [SerializeField, SolidName( true)] bool testBoolSolidDve;
    [SerializeField] bool testBool;

    [Header("String 이름 변경")]
    [SerializeField, SolidName("스트링", false)] string testStringSolidName;
    /// <summary>
    /// Private and without SerializeField, so Unity neither saves nor draws this field.
    /// </summary>
    [SolidName("스트링 개발자용", false)] string testStringSolidNameDve;
    [SerializeField] string testString;
    [Header("Float 이름 변경")]
    [Range(1, 4), SolidName("플롯", false)] public float testFloatSolidName;
    /// <summary>
    /// The range constructor makes the drawer show a slider from 1 to 4.
    /// </summary>
    [SolidName("플롯레인지", 1, 4, false)] public float testFloatSolidNameRange;
    [SolidName("플롯레인지 개발자용", 1, 4, true)] public float testFloatSolidNameRangeDve;
    [Range(1, 4)] public float testFloatRange;
    [Header("Int 이름 변경")]
    [SolidName("인트", false)] public int testIntSolidName;
    [SolidName("인트 개발자용", false)] public int testIntSolidNameDve;
    [SolidName("인트레인지", 1 , 40, false)] public int testIntSolidNameRange;
    [Range(1, 40)] public int testIntRange;
    [Header("Int 이름 변경")]
    [SerializeField, SolidName("이넘", false)] Enums enumsName;
    [SerializeField] Enums enums;

    [Header("오브젝트 이름 변경")]
    [SolidName("오브젝트", false)] public GameObject objName;
    [SerializeField] public GameObject obj;

    [System.Serializable]
    class TestSerializable
    {
        /// <summary>
        /// These attributes take effect when the nested class is drawn as part of a field that
        /// holds it.
        /// </summary>
        [SolidName("스트링", false)] public string testString;
        [SolidName("인트", false)] public int testInt;
        [SolidName("플롯", false)] public float testFloat;
        [SolidName("오브젝트", false)] public GameObject testGameObject;
        [SolidName("이넘", false)] public Enums enumsName;
    }
    [Header("특수한경우 이름 변경")]
    [SerializeField, SolidName("테스트 시리얼리제이블", false)] TestSerializable testSer1;
    [SerializeField] TestSerializable testSer2;

    [Space(10)]
    [SerializeField, SolidName("벡터", false)] Vector3 vector3Name;
    [SerializeField] Vector3 vector3_1;
    /// <summary>
    /// Unity applies a property drawer to each element of an array or list, not to the collection
    /// as a whole.
    /// </summary>
    [SerializeField, SolidName("배열형", false)] string[] componentSolidNameArray;

    [Space(10)]
    [SerializeField, SolidName("컴포넌트", false)] TestCustomAttibutesComponent componentName;
    [SerializeField] TestCustomAttibutesComponent component;

    [Space(10)]
    [SerializeField, SolidName("리스트형", false)] List<string> testStringList = new List<string>(3);


    void Update()
    {
        Debug.Log(testStringSolidName);
        // Adds 3 before logging, so a slider value of 2.5 logs 5.5.
        Debug.Log(testFloatSolidNameRange + 3);
        // Logs the name only while objName is assigned.
        if (objName != null)
            Debug.Log(objName.name);
    }
}
