using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 50: the script readers.
/// </summary>
public class ScriptReaderTests : GameTest
{
    static TextBaseData Row(int key, params string[] kor) => new TextBaseData { Key = key, KOR = kor };

    [Fact]
    public void Job50_ScriptReaderActionFeedsThePreviousReaderThroughGameManagerOneTurnPerCall()
    {
        Stage stage = StageBuilder.Build();
        var reader = new GameObject("ScriptReader").AddComponent<ScriptReaderManagerPrevious>();
        var sheet = ScriptableObject.CreateInstance<TextBase>();
        sheet.dataArray = new[] { Row(1, "Where", "am I?"), Row(2, "Dark."), Row(-1), Row(3, "A door!"), Row(-1) };
        var line = new GameObject("Line").AddComponent<Text>();
        var back = new GameObject("Back").AddComponent<Image>();
        Set(reader, "monologueText", sheet);
        Set(reader, "monologueUIText", line);
        Set(reader, "imageView", back);
        Set(stage.GameManager, "scriptManager", reader);

        var done = new GameObject("done").AddComponent<ActionCallWait>();
        var call = new GameObject("call").AddComponent<ActionCallScriptReader>();
        Set(call, "readTyep", ScriptReaderType.againReader);
        Set(call, "readerPack", new ReaderPack { callMonologue = true, action = done });
        Host.Step();

        call.action();
        reader.textClick();
        Assert.Equal("Where\nam I?", line.text);
        Assert.True(back.gameObject.activeSelf);
        reader.textClick();
        Assert.Equal("Dark.", line.text);
        reader.textClick();
        Assert.False(back.gameObject.activeSelf);
        Assert.Equal(1, Get<int>(done, "callCount"));

        // reset() restores the pack's flags; the next call reads the sheet's next turn.
        call.reset();
        call.action();
        reader.textClick();
        Assert.Equal("A door!", line.text);
        reader.textClick();
        Assert.Equal(2, Get<int>(done, "callCount"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>An entry of a [Serializable] list whose element class is internal to the game.</summary>
    static object Entry(System.Collections.IList list, params (string field, object value)[] fields)
    {
        object entry = System.Activator.CreateInstance(list.GetType().GetGenericArguments()[0], true);
        foreach (var inner in entry.GetType().GetFields())
        {
            if (typeof(System.Collections.IList).IsAssignableFrom(inner.FieldType) && !inner.FieldType.IsArray)
            {
                inner.SetValue(entry, System.Activator.CreateInstance(inner.FieldType)); // as the serializer leaves it
            }
        }
        foreach (var (field, value) in fields)
        {
            Set(entry, field, value);
        }
        list.Add(entry);
        return entry;
    }

    [Fact]
    public void Job50_DummyReaderFadesInALineThenItsActionChainsToTheNextLine()
    {
        var holder = new GameObject("Dummy");
        holder.SetActive(false);
        var reader = holder.AddComponent<ScriptReaderDummy>();
        var line = new GameObject("Line").AddComponent<Text>();
        Set(reader, "tuchLogo", new GameObject("Touch").AddComponent<Image>());
        Entry(Get<System.Collections.IList>(reader, "UIList"), ("UIObj", line));
        var sets = Get<System.Collections.IList>(reader, "list");
        var shown = new GameObject("shown").AddComponent<ActionCallWait>();
        object first = Entry(sets, ("delayTime", 0.2f), ("action", shown), ("nextCall", true));
        object fadeIn = Entry(Get<System.Collections.IList>(first, "list"), ("content", "Long ago..."));
        Set(fadeIn, "fadeType", System.Enum.Parse(Get<object>(fadeIn, "fadeType").GetType(), "fadeIn"));
        object second = Entry(sets, ("nextPause", true));
        object plain = Entry(Get<System.Collections.IList>(second, "list"), ("content", "...a temple."));
        Set(plain, "fadeType", System.Enum.Parse(Get<object>(plain, "fadeType").GetType(), "none"));
        holder.SetActive(true);

        reader.textRead();
        Assert.False(line.gameObject.activeSelf);
        reader.onGameManager();
        reader.textRead();
        Assert.Equal("Long ago...", line.text);
        Assert.True(line.gameObject.activeSelf);
        Frames(0.3f);
        Assert.InRange(line.color.a, 0.3f, 0.95f);
        Assert.Equal(0, Get<int>(shown, "callCount"));
        Frames(0.5f);

        Assert.Equal(1, Get<int>(shown, "callCount"));
        Assert.Equal("...a temple.", line.text);
        Assert.Equal(1f, line.color.a);
        Assert.Empty(Host.Exceptions);
    }
}
