/*
 * These facts cover the script readers. ScriptReaderManagerPrevious is fed through GameManager by
 * ActionCallScriptReader and advanced by textClick. ScriptReaderDummy shows a list of lines with
 * fades and delays. Sheets are TextBase rows in which a row keyed -1 ends a turn. The
 * ActionCallWait counter callCount, read by reflection, shows when a pack's action fires.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 50: the script readers.
/// </summary>
public class ScriptReaderTests : GameTest
{
    /// <summary>
    /// A row's KOR strings appear joined by a newline, so Row(1, "Where", "am I?") shows as
    /// "Where\nam I?".
    /// </summary>
    static TextBaseData Row(int key, params string[] kor) => new TextBaseData { Key = key, KOR = kor };

    /// <summary>A stage whose game manager reads through a previous-style reader with a two-turn monologue sheet.</summary>
    static ScriptReaderManagerPrevious MonologueReader(out Text line, out Image back)
    {
        Stage stage = StageBuilder.Build();
        var reader = new GameObject("ScriptReader").AddComponent<ScriptReaderManagerPrevious>();
        var sheet = ScriptableObject.CreateInstance<TextBase>();
        // The sheet holds two monologue turns, rows 1–2 and row 3, each closed by a -1 row.
        sheet.dataArray = new[] { Row(1, "Where", "am I?"), Row(2, "Dark."), Row(-1), Row(3, "A door!"), Row(-1) };
        line = new GameObject("Line").AddComponent<Text>();
        back = new GameObject("Back").AddComponent<Image>();
        Set(reader, "monologueText", sheet);
        Set(reader, "monologueUIText", line);
        Set(reader, "imageView", back);
        // The reader is placed in GameManager's private scriptManager so that
        // ActionCallScriptReader finds it through the game manager.
        Set(stage.GameManager, "scriptManager", reader);
        return reader;
    }

    static ActionCallScriptReader Call(ReaderPack pack)
    {
        var call = new GameObject("call").AddComponent<ActionCallScriptReader>();
        Set(call, "readTyep", ScriptReaderType.againReader);
        Set(call, "readerPack", pack);
        return call;
    }

    [Fact]
    public void Job50_ScriptReaderActionFeedsThePreviousReaderThroughGameManagerOneTurnPerCall()
    {
        ScriptReaderManagerPrevious reader = MonologueReader(out Text line, out Image back);
        var done = new GameObject("done").AddComponent<ActionCallWait>();
        ActionCallScriptReader call = Call(new ReaderPack { callMonologue = true, action = done });
        // This frame lets the new components run Start before the first call.
        Host.Step();

        call.action();
        reader.textClick();
        Assert.Equal("Where\nam I?", line.text);
        Assert.True(back.gameObject.activeSelf);
        reader.textClick();
        Assert.Equal("Dark.", line.text);
        // The third click reaches the -1 row: the turn ends, the back image hides and the pack's
        // action fires once.
        reader.textClick();
        Assert.False(back.gameObject.activeSelf);
        Assert.Equal(1, Get<int>(done, "callCount"));

        // reset() restores the pack's flags; the next call reads the sheet's next turn.
        call.reset();
        call.action();
        reader.textClick();
        Assert.Equal("A door!", line.text);
        reader.textClick();
        // The end of the second turn fires the same action a second time.
        Assert.Equal(2, Get<int>(done, "callCount"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job50_AScriptPackReadAfterMonologuePacksShowsItsRowsFromItsOwnStart()
    {
        ScriptReaderManagerPrevious reader = MonologueReader(out _, out _);
        var script = ScriptableObject.CreateInstance<TextBase>();
        script.dataArray = new[] { Row(1, "Who's there?"), Row(2, "Me."), Row(-1) };
        var scriptLine = new GameObject("ScriptLine").AddComponent<Text>();
        Set(reader, "scriptText", script);
        Set(reader, "scriptUIText", scriptLine);
        ActionCallScriptReader monologue = Call(new ReaderPack { callMonologue = true });
        var done = new GameObject("done").AddComponent<ActionCallWait>();
        ActionCallScriptReader talk = Call(new ReaderPack { callScript = true, action = done });
        Host.Step();
        monologue.action();
        // Three clicks finish the first monologue turn, and the reset and call that follow consume
        // the second, so the monologue sheet is used up.
        for (int click = 0; click < 3; click++)
        {
            reader.textClick();
        }
        monologue.reset();
        monologue.action();
        reader.textClick();
        reader.textClick();

        // The script pack must start at its own first row, not at the position the monologue packs
        // reached.
        talk.action();
        reader.textClick();
        Assert.Equal("Who's there?", scriptLine.text);
        // One click has shown only the first script row, so the turn is still open and the action
        // has not fired.
        Assert.Equal(0, Get<int>(done, "callCount"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job50_APackOfMonologueAndScriptShowsBothKindsThenFiresItsActionOnce()
    {
        ScriptReaderManagerPrevious reader = MonologueReader(out _, out _);
        var script = ScriptableObject.CreateInstance<TextBase>();
        script.dataArray = new[] { Row(1, "Who's there?"), Row(-1) };
        var scriptLine = new GameObject("ScriptLine").AddComponent<Text>();
        Set(reader, "scriptText", script);
        Set(reader, "scriptUIText", scriptLine);
        var done = new GameObject("done").AddComponent<ActionCallWait>();
        // With both flags set, one call reads the monologue turn first and then the script turn.
        ActionCallScriptReader call = Call(new ReaderPack { callMonologue = true, callScript = true, action = done });
        Host.Step();

        call.action();
        for (int click = 0; click < 3; click++)
        {
            reader.textClick();
        }
        Assert.Equal(0, Get<int>(done, "callCount"));  // the monologue turn is over, the script's is next
        reader.textClick();
        Assert.Equal("Who's there?", scriptLine.text);
        reader.textClick();
        Assert.Equal(1, Get<int>(done, "callCount"));
        // An extra click after the pack is done must not fire its action again.
        reader.textClick();
        Assert.Equal(1, Get<int>(done, "callCount"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>An entry of a [Serializable] list whose element class is internal to the game.</summary>
    static object Entry(System.Collections.IList list, params (string field, object value)[] fields)
    {
        // The element type comes from the list's generic argument, and true allows a non-public
        // constructor.
        object entry = System.Activator.CreateInstance(list.GetType().GetGenericArguments()[0], true);
        foreach (var inner in entry.GetType().GetFields())
        {
            // Activator leaves list fields null, while the reader code expects them present, so
            // only non-array lists are filled in.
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
        // The holder stays inactive until its lists are filled, so the reader's Awake sees the
        // finished setup.
        holder.SetActive(false);
        var reader = holder.AddComponent<ScriptReaderDummy>();
        var line = new GameObject("Line").AddComponent<Text>();
        Set(reader, "tuchLogo", new GameObject("Touch").AddComponent<Image>());
        Entry(Get<System.Collections.IList>(reader, "UIList"), ("UIObj", line));
        var sets = Get<System.Collections.IList>(reader, "list");
        var shown = new GameObject("shown").AddComponent<ActionCallWait>();
        // The first entry waits 0.2 s, fires shown and, with nextCall set, moves on to the next
        // entry; the second entry has nextPause set.
        object first = Entry(sets, ("delayTime", 0.2f), ("action", shown), ("nextCall", true));
        object fadeIn = Entry(Get<System.Collections.IList>(first, "list"), ("content", "Long ago..."));
        // fadeType's enum type is not accessible here, so the name is parsed against the type of
        // the field's current value.
        Set(fadeIn, "fadeType", System.Enum.Parse(Get<object>(fadeIn, "fadeType").GetType(), "fadeIn"));
        object second = Entry(sets, ("nextPause", true));
        object plain = Entry(Get<System.Collections.IList>(second, "list"), ("content", "...a temple."));
        Set(plain, "fadeType", System.Enum.Parse(Get<object>(plain, "fadeType").GetType(), "none"));
        holder.SetActive(true);

        // Before onGameManager is called, textRead shows nothing and the line stays inactive.
        reader.textRead();
        Assert.False(line.gameObject.activeSelf);
        reader.onGameManager();
        reader.textRead();
        Assert.Equal("Long ago...", line.text);
        Assert.True(line.gameObject.activeSelf);
        Frames(0.3f);
        // At 0.3 s the fade-in is partway, so the alpha lies between 0.3 and 0.95 and the action
        // has not fired yet.
        Assert.InRange(line.color.a, 0.3f, 0.95f);
        Assert.Equal(0, Get<int>(shown, "callCount"));
        Frames(0.5f);

        // By 0.8 s the first entry has fired shown once and chained to the second entry. That
        // entry uses fade type none, so it shows at full alpha.
        Assert.Equal(1, Get<int>(shown, "callCount"));
        Assert.Equal("...a temple.", line.text);
        Assert.Equal(1f, line.color.a);
        Assert.Empty(Host.Exceptions);
    }
}
