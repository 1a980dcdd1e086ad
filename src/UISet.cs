/*
 * Declares concrete, non-generic subclasses of SerializableDictionary for the inspector to
 * serialize, plus small serializable data classes. When the value type is a list or an array, the
 * three-argument form is used, and a Storage subclass wraps each value in its data field. Other
 * value types use the two-argument form, which stores the values directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class StringStringDictionary : SerializableDictionary<string, string> { }
[System.Serializable]
public class ObjectColorDictionary : SerializableDictionary<Object, Color> { }
/// <summary>
/// Color[] values need this wrapper because Unity does not serialize an array of arrays.
/// </summary>
[System.Serializable]
public class ColorArrayStorage : SerializableDictionary.Storage<Color[]> { }
[System.Serializable]
public class StringColorArrayDictionary : SerializableDictionary<string, Color[], ColorArrayStorage> { }

/// <summary>
/// Plain data pair used as the value of QuaternionMyClassDictionary.
/// </summary>
[System.Serializable]
public class MyClass
{
    public int i;
    public string str;
}
[System.Serializable]
public class QuaternionMyClassDictionary : SerializableDictionary<UnityEngine.Quaternion, MyClass> { }


/// <summary>
/// Text target and images for one UI slot; ScriptReaderManager writes text and alpha to textUI
/// through the uiTag dictionary.
/// </summary>
[System.Serializable]
public class UISet { 
    public Text textUI;
    public List<Image> imageUI;
}


/// <summary>
/// Keyed by the uiTag values of ScodeSet.
/// </summary>
[System.Serializable]
public class StringUISetDictionary : SerializableDictionary<string, UISet> { }

[System.Serializable]
public class StringGameObjectDictionary : SerializableDictionary<string, Object> { }


[System.Serializable]
public class ListStringArrayStorage : SerializableDictionary.Storage<List<string>> { }
/// <summary>
/// Section code to ordered scode list; each list sits in a Storage wrapper because a serialized
/// array of lists cannot be stored directly.
/// </summary>
[System.Serializable]
public class StringLIstStringDictionary : SerializableDictionary<string, List<string>,ListStringArrayStorage> { }
[System.Serializable]
public class TagParameterDictionary : SerializableDictionary<string, AniParameter> { }



[System.Serializable]
public class TransformDisCheckActionDictionary : SerializableDictionary<Transform, DisCheckAction> { }

[System.Serializable]
public class DisCheckActionListStorage : SerializableDictionary.Storage<List<DisCheckAction>> { }
/// <summary>
/// Each Transform maps to a list of DisCheckAction, wrapped like the other list values.
/// </summary>
[System.Serializable]
public class TransformDisCheckActionListDictionary : SerializableDictionary<Transform, List<DisCheckAction>,DisCheckActionListStorage> { }

/// <summary>
/// 트랩 타입과 액션 
/// </summary>
[System.Serializable]
public class TraptypeActionDictionary : SerializableDictionary<GameOverType, ActionEvent> { }
[System.Serializable]
public class IntActionDictionary : SerializableDictionary<int, ActionEvent> { }
[System.Serializable]
public class GameObjectActionEventDictionary : SerializableDictionary<GameObject, ActionEvent> { }

[System.Serializable]
public class LanguageFontStyleDictionary : SerializableDictionary<Language, LanguageSetting> { }
[System.Serializable]
public class LanguageFontSizeDictionary : SerializableDictionary<Language, int> { }

[System.Serializable]
public class LanguageFontDictionary : SerializableDictionary<Language, Font> { }
[System.Serializable]
public class LanguageGameObjectDictionary : SerializableDictionary<Language, GameObject> { }

[System.Serializable]
public class StageNumStringDictionary : SerializableDictionary<StageNum, string> {}
[System.Serializable]
public class CharacterKindObjectDictionary : SerializableDictionary<characterKind, Transform> { }

[System.Serializable]
/// <summary>
/// 태그형태를 트랩 선택에도 이용할 수 있도록 
/// 
/// </summary>
public class TagActionEventDictionary : SerializableDictionary<string, ActionEvent> { }


/// <summary>
/// Wraps a single Sprite so that lists of it can be stored per int key in IntListSpriteDictionary.
/// </summary>
[System.Serializable]
public class SpriteSet
{
    /// <summary>
    /// 이미지로 보는 이미지용 스프라이트
    /// </summary>
    public Sprite sprite;
}

[System.Serializable]
/// <summary>
/// 스프라이트 
/// </summary>
public class ListSpriteStorage : SerializableDictionary.Storage<List<SpriteSet>> { }
[System.Serializable]
public class IntListSpriteDictionary : SerializableDictionary<int, List<SpriteSet>, ListSpriteStorage> { }

[System.Serializable]
public class TransformActionDictionary : SerializableDictionary<Transform, ActionEvent> { }

[System.Serializable]
public class IntTransformDictionary : SerializableDictionary<int, Transform> { }

[System.Serializable]
public class StringUnityGameObjectDictionary : SerializableDictionary<string, GameObject> { }
