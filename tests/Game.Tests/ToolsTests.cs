// J30: the editor tools in the host's Tools scene, each on its own copy of the data folder they write into.
// J31: the effects that the game spawns and the scenery of the house.
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Each test that writes files builds its own temporary folders through Assets, so nothing one test
/// writes is seen by another; results are read back from those files, the run log or the screen
/// dump.
/// </summary>
public class ToolsTests
{
    /// <summary>A fresh Assets folder holding only the pet data file that TxtResolve's text comes from.</summary>
    static string Assets(string petConfig)
    {
        // CreateTempSubdirectory gives a new, uniquely named folder on every call, so each test
        // starts from an empty Assets copy.
        string assets = Directory.CreateTempSubdirectory("assets").FullName;
        Directory.CreateDirectory(Path.Combine(assets, "StreamingAssets"));
        File.WriteAllText(Path.Combine(assets, "StreamingAssets/petConfig.txt"), petConfig);
        return assets;
    }

    /// <summary>
    /// Sets Application.dataPath to the given folder before the Tools scene starts, so every path
    /// the tools derive from dataPath lands in that copy; any options go to GameRun unchanged.
    /// </summary>
    static GameRun Tools(string assets, params string[] options)
    {
        return new GameRun(scene: "Tools", before: game => game.Set("UnityEngine.Application", "dataPath", assets), options: options);
    }

    [Fact]
    public void TxtResolveEncodesThePetDataThatItsDecodeGivesBack()
    {
        // Two CRLF-joined records, one with a non-ASCII name, so the round trip checks that both
        // line breaks and multibyte text survive.
        string plain = "{\"petId\":\"1\",\"name\":\"小天使\"}\r\n{\"petId\":\"2\",\"name\":\"Pet 2\"}", assets = Assets(plain);
        Tools(assets).Run("click encodeTxt");
        // Encoding rewrites petConfig.txt in place, so the plain key no longer appears in it.
        Assert.DoesNotContain("petId", File.ReadAllText(Path.Combine(assets, "StreamingAssets/petConfig.txt")));
        // A second run on the same folder decodes the encoded file and logs the text, which must
        // contain the original exactly.
        GameRun decode = Tools(assets);
        decode.Run("click decodeTxt");
        Assert.Contains(plain, decode.Log.ToString());
    }

    [Fact]
    public void TxtResolveEncodesTheNamedPlainRecordsIntoPetDataThatTheNextStartShows()
    {
        // The record is a template: every capital N, in the id, the name and the model ids, is
        // replaced by the record's number.
        const string record = "{\"petId\":\"N\",\"name\":\"Bee N\",\"price\":\"100\",\"hatchHoney\":\"2\",\"hatchTime\":\"1\",\"upGradeApple\":\"2\","
            + "\"upGradeTime\":\"1\",\"addHatchPrice\":\"10\",\"addUpGradePrice\":\"10\",\"maxLevel\":\"5\",\"defend\":\"1\",\"revive\":\"0\",\"gold\":\"0\","
            + "\"score\":\"0\",\"egg1ModelId\":\"biHeDanN_1\",\"egg2ModelId\":\"fenKaiDanN_1\",\"petModelId\":\"petN_1\",\"petVersion\":\"1\","
            + "\"dropProply\":\"100\",\"dropAfterGameCount\":\"1\"}";
        string assets = Assets("shipped"), records = Path.Combine(assets, "pets.txt");
        // Writes six records joined by CRLF; for n = 3 the record has petId "3", name "Bee 3" and
        // petModelId "pet3_1".
        File.WriteAllText(records, string.Join("\r\n", Enumerable.Range(1, 6).Select(n => record.Replace("N", n.ToString()))));
        // --text makes the encoder read this records file, so the next start shows these pets and
        // not the placeholder "shipped" text.
        GameRun tools = Tools(assets, "--text", records);
        tools.Run("click encodeTxt");
        // The next start on that Assets folder, which also holds the shipped config.
        string shipped = Path.Combine((string)tools.Type("Scenes").GetMethod("AssetsFolder").Invoke(null, null), "Resources/Config");
        // Copies the real Resources/Config files into the copy so the main scene has its other
        // config; only the pet data differs.
        Directory.CreateDirectory(Path.Combine(assets, "Resources/Config"));
        foreach (string file in Directory.GetFiles(shipped)) File.Copy(file, Path.Combine(assets, "Resources/Config", Path.GetFileName(file)));
        string screen = new GameRun(before: g => g.Set("UnityEngine.Application", "dataPath", assets)).Run("wait 10", "press MainUI OnPet", "screen");
        // The first and last of the six records both appear, so none were dropped at either end.
        Assert.Contains("NewPetUI/itemParent/1/Name: Bee 1\n", screen);
        Assert.Contains("NewPetUI/itemParent/6/Name: Bee 6\n", screen);
    }

    [Fact]
    public void XmlOperatorWritesItsDefaultRecordOnlyWithoutAFileThenSavesAndLoads()
    {
        // The file lies in the device folder, as on a phone, where the Assets folder is read-only.
        string assets = Assets(""), data = Directory.CreateTempSubdirectory("game").FullName, xml = Path.Combine(data, "CeshiData.xml");
        // Each call starts a new Tools run on the same two folders, so a run sees the XML file
        // left by the one before.
        Func<GameRun> tools = () => new GameRun(data, "Tools", g => g.Set("UnityEngine.Application", "dataPath", assets));
        tools().Run("wait 0.1");
        // With no file present, the first start writes the default record, which holds this
        // element exactly once.
        Assert.Single(File.ReadAllLines(xml), line => line.Contains("<Ceshi1>中文测试</Ceshi1>"));
        // Non-XML content shows whether the next start rewrites an existing file; it must leave it
        // as is.
        File.WriteAllText(xml, "kept");
        tools().Run("wait 0.1");
        Assert.Equal("kept", File.ReadAllText(xml));
        // save rewrites the file as a ten-line record, and load reads it back into the four values
        // that OnGUI shows.
        string screen = tools().Run("click save", "click load", "screen");
        Assert.Equal(10, File.ReadAllLines(xml).Length);
        Assert.Contains("[OnGUI]\nceshi1\n测试2\n1.23\n50\n", screen);
    }

    [Fact]
    public void ExcelReaderFailsWithoutTheDriverAndJsonConfigReaderStillShowsItsConfig()
    {
        string assets = Assets("");
        File.WriteAllText(Path.Combine(assets, "missionConfig"), "{\"detail\":\"\\u8dd1 50 m\"}\n{\"id\":\"2\"}");
        GameRun game = Tools(assets);
        string screen = game.Run("wait 0.1", "screen");
        // The connection string points at Excel/missionInfo.xls under dataPath; without that
        // driver, opening it throws OdbcException, which lands in the log.
        Assert.Contains("Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + assets + "/Excel/missionInfo.xls;", game.Log.ToString());
        Assert.Contains("OdbcException", game.Log.ToString());
        // After that failure, no Resources folder exists in the Assets copy.
        Assert.False(Directory.Exists(Path.Combine(assets, "Resources")));
        Assert.Contains("[OnGUI]\n{\"detail\":\"跑 50 m\"}\\n{\"id\":\"2\"}\\n\n", screen);
    }

    [Fact]
    public void DymFontControllerSetsTheTypedTextOnBothSystemFontLabels()
    {
        // The typed text mixes Chinese and Latin letters, and set copies it to both labels.
        string screen = Tools(Assets("")).Run("type 你好 world", "click set", "screen");
        Assert.Contains("DymFontController/label_ngui: 你好 world\n", screen);
        Assert.Contains("DymFontController/label: 你好 world\n", screen);
    }

    [Fact]
    public void AnAwardSparkDestroysItselfOnceItsParticlesDie()
    {
        var game = new GameRun();
        // Each call scans all scene objects for the spawned copy by its "(Clone)" name.
        Func<bool> spark = () => ((Array)game.Type("UnityEngine.EngineHost").GetMethod("SceneObjects").Invoke(null, null))
            .Cast<dynamic>().Any(g => g.name == "awardSpark(Clone)");
        game.Run("wait 10", "press Player createAwardSpard", "wait 0.5");
        Assert.True(spark());
        // Two more seconds let the particles finish, after which the spark has removed itself.
        game.Run("wait 2");
        Assert.False(spark());
    }

    [Fact]
    public void TheHouseSceneryPlaysItsClipsFollowsThePlayerAndScrollsTheStartButton()
    {
        var game = new GameRun();
        game.Run("wait 10", "press 3DUIHouse StartBtnAnim", "wait 1");
        dynamic bear = game.Find("3DUIHouse/bear").animation, bird = game.Find("3DUIHouse/bird").animation;
        // Either of the two clips counts, since the test accepts both.
        Assert.True(bear.IsPlaying("Eat1") || bear.IsPlaying("Eat2"));
        Assert.True(bird.IsPlaying("Idle1") || bird.IsPlaying("Idle2"));
        Assert.Equal(-10f, game.Find("Sky").transform.position.y);
        dynamic startBtn = game.Find("3DUIHouse/startBtn");
        // One second after the press, the offset sits at exactly 6/7 and TextureMove is disabled,
        // so it no longer moves the texture.
        Assert.Equal(6f / 7, startBtn.renderer.material.mainTextureOffset.x);
        Assert.False(startBtn.GetComponent(game.Type("TextureMove")).enabled);
    }
}
