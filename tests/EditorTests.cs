/*
 * Drives the flight-path editor screen end to end through its UI. Each test builds the screen with
 * EditorScene.Build, types into the table inputs, and simulates key-held hovers and clicks on grid
 * cells. It then checks the cells' visible markers and texts and the files the editor writes. The
 * constructor copies the shipped EditorData tree to a fresh temp folder and points
 * Application.dataPath at it, so map JSON, backgrounds and Lua output are read and written there,
 * and Dispose removes the folder. Every action helper steps one frame before returning, so
 * handlers and updates have run before anything is asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The flight-path editor screen, built as example/EditorScene.cs builds it, over a data folder of its own.</summary>
public class EditorTests : UiTest
{
    /// <summary>
    /// Field initializers run before the constructor body changes the path, so this keeps the
    /// earlier global value for Dispose.
    /// </summary>
    readonly string oldPath = Application.dataPath;
    readonly string data = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("N"));
    Transform root;

    public EditorTests()
    {
        string shipped = Path.Combine(AppContext.BaseDirectory, "EditorData");
        // Recreates the shipped tree file by file, creating directories as needed, so tests can
        // add or delete maps without touching the originals.
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(data, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        Application.dataPath = data;
    }

    public override void Dispose()
    {
        base.Dispose();
        Application.dataPath = oldPath;
        Directory.Delete(data, true);
    }

    void Open()
    {
        // One frame after building lets the screen's start-up run, which is when the map and
        // background dropdowns are filled from the data folder.
        root = EditorScene.Build().transform;
        Frames(1);
    }

    T Get<T>(string path) { return root.Find(path).GetComponent<T>(); }

    void Click(string path) { Get<Button>(path).onClick.Invoke(); Frames(1); }

    void Table(string x, string y, string paths)
    {
        // Width, height and path count go into their input fields before YesBtn is pressed. A zero
        // path count or an empty size builds nothing.
        Get<InputField>("XInput").text = x;
        Get<InputField>("YInput").text = y;
        Get<InputField>("PathNum").text = paths;
        Click("YesBtn");
    }

    /// <summary>
    /// Inactive children of the table are ignored, so only cells of the current grid are counted.
    /// </summary>
    List<Transform> Cells() { return root.Find("Image/Table").Cast<Transform>().Where(c => c.gameObject.activeSelf).ToList(); }

    /// <summary>
    /// Each cell's text starts with "x,y,", and the trailing comma keeps (3,2) from also matching
    /// text that begins "3,20,".
    /// </summary>
    Transform Cell(int x, int y) { return Cells().First(c => Data(c).StartsWith(x + "," + y + ",")); }

    static string Data(Transform cell, string path = "Text") { return cell.Find(path).GetComponent<Text>().text; }

    static bool Shown(Transform cell, string part) { return cell.Find(part).gameObject.activeSelf; }

    /// <summary>
    /// The sample button stays in the list and is excluded here, so PathBtns()[n-1] is path n.
    /// </summary>
    List<Transform> PathBtns() { return root.Find("PathList").Cast<Transform>().Where(c => c.gameObject.activeSelf && c.name != "SamplePathBtn").ToList(); }

    void SelectPath(int n) { PathBtns()[n - 1].GetComponent<Button>().onClick.Invoke(); Frames(1); }

    // The pointer enters the cells in turn with the key held, as the event system would deliver it.
    void Hover(KeyCode key, params Transform[] cells)
    {
        // The key stays held through the enter events and one frame, then is released so it does
        // not carry into the next action.
        Input.SetKey(key, true);
        // Enter events go straight to each cell's listener in the given order, and that order
        // becomes the drawing order of the path points.
        foreach (Transform c in cells) c.GetComponent<UIEventListener>().OnPointerEnter(new PointerEventData(null));
        Frames(1);
        Input.SetKey(key, false);
    }

    // A click at the cell's screen position.
    void ClickCell(Transform cell, KeyCode key = KeyCode.None)
    {
        Input.SetKey(key, true);
        // The click is delivered to the pointer-click handler found at the cell's screen position
        // rather than to the cell object directly. With KeyCode.None no key is held, which gives a
        // plain click.
        PointerEventData e = DropAt(cell.position.x, cell.position.y);
        Handler<IPointerClickHandler>(e).OnPointerClick(e);
        Frames(1);
        Input.SetKey(key, false);
    }

    // Path 1: (0,0) down to (0,3), then across to (3,3); path 2: (4,4) to (4,2).
    void DrawMap()
    {
        Table("5", "5", "2");
        Hover(KeyCode.Alpha3, Cell(0, 0), Cell(0, 1), Cell(0, 2), Cell(0, 3), Cell(1, 3), Cell(2, 3), Cell(3, 3));
        // A plain click on (0,2) sets the loop start, key 5 on (0,0) places the icon, and key 1 on
        // (4,0) marks an obstacle. The output and read-back tests check all three.
        ClickCell(Cell(0, 2));
        ClickCell(Cell(0, 0), KeyCode.Alpha5);
        ClickCell(Cell(4, 0), KeyCode.Alpha1);
        SelectPath(2);
        Hover(KeyCode.Alpha3, Cell(4, 4), Cell(4, 3), Cell(4, 2));
        // The level number names the output file, here 7.json.
        Get<InputField>("LevelPanel/LevelInput").text = "7";
    }

    string MapFile(string name) { return Path.Combine(data, "MapJson", name); }

    [Fact]
    public void StartListsMapsAndBackgroundsAndABackgroundIsChosen()
    {
        // A non-JSON file in MapJson must not appear in the map dropdown, while 5.json must.
        File.WriteAllText(MapFile("5.json"), "{}");
        File.WriteAllText(MapFile("notes.txt"), "");
        string bgs = Path.Combine(data, "Resources/UI/Texture/Battle2DMap");
        // A second background with another extension is listed first and chosen by default, so
        // both image types are picked up.
        File.Copy(Path.Combine(bgs, "bg.png"), Path.Combine(bgs, "sky.jpg"));
        Open();

        Dropdown maps = Get<Dropdown>("OpenDrop"), bg = Get<Dropdown>("BgDrop");
        // The names are sorted before comparing, so the check does not depend on the order the
        // dropdown lists them.
        Assert.Equal(new[] { "1.json", "5.json" }, maps.options.Select(o => o.text).OrderBy(s => s));
        Assert.Equal(new[] { "sky.jpg", "bg.png" }, bg.options.Select(o => o.text));
        Assert.Equal("sky.jpg", Get<Text>("BgDrop/Label").text);
        Image bgImage = Get<Image>("Image/bg");
        Assert.Equal("sky", bgImage.sprite.name);

        // Changing the dropdown value alone swaps the background sprite, with no frame stepped.
        bg.value = 1;
        Assert.Equal("bg", bgImage.sprite.name);
    }

    [Fact]
    public void YesBuildsTheCellsAndPathButtonsOnlyForACountAndSizes()
    {
        // no map saved yet: the start still finishes
        File.Delete(MapFile("1.json"));
        Open();
        // With no maps saved, the map dropdown label stays empty.
        Assert.Equal("", Get<Text>("OpenDrop/Label").text);
        // A zero path count, and then an empty width, each leave the grid and the path list empty.
        Table("4", "3", "0");
        Table("", "3", "2");
        Assert.Empty(Cells());
        Assert.Empty(PathBtns());

        Table("4", "3", "2");
        // A 4 × 3 grid gives 12 cells.
        Assert.Equal(12, Cells().Count);
        // Cell text ends with one entry per path, separated by |. No entry has an index yet
        // because nothing is drawn.
        Assert.Equal("3,2,12,false,1|2", Data(Cell(3, 2)));
        Assert.Equal(new[] { "路径1", "路径2" }, PathBtns().Select(b => Data(b)));
        // The first path is selected when the grid is built.
        Assert.Equal(new[] { true, false }, PathBtns().Select(b => Shown(b, "Selected")));
    }

    [Fact]
    public void HoveringWithThreeDrawsThePathAndWithFourErasesIt()
    {
        Open();
        Table("3", "3", "2");
        // Hovering with key 3 numbers the cells 1, 2 and 3 in entry order. The active path's entry
        // gains '-' and the index, so (0,1) ends with 1-2.
        Hover(KeyCode.Alpha3, Cell(0, 0), Cell(0, 1), Cell(0, 2));
        Assert.Equal(new[] { "1", "2", "3" }, new[] { 0, 1, 2 }.Select(y => Data(Cell(0, y), "index")));
        Assert.EndsWith(",1-2|2", Data(Cell(0, 1)));

        // Key 4 removes the point: its index marker hides and the entry returns to a bare 1.
        Hover(KeyCode.Alpha4, Cell(0, 1));
        Assert.False(Shown(Cell(0, 1), "index"));
        Assert.EndsWith(",1|2", Data(Cell(0, 1)));
        // A later point continues the count at 3 rather than reusing the erased index 2.
        Hover(KeyCode.Alpha3, Cell(1, 2));
        Assert.EndsWith(",1-3|2", Data(Cell(1, 2)));

        // Hovering with no key held adds no point.
        Hover(KeyCode.None, Cell(2, 2));
        Assert.False(Shown(Cell(2, 2), "index"));
    }

    [Fact]
    public void ClicksWithKeysMarkIconArrowAndObstacle()
    {
        Open();
        Table("8", "8", "2");
        Transform c = Cell(3, 3);
        // Key 5 toggles the icon flag: the first click gives true and a second click gives false
        // again.
        ClickCell(c, KeyCode.Alpha5);
        Assert.True(Shown(c, "icon"));
        Assert.Equal("true|false", Data(c, "icon/Text"));
        ClickCell(c, KeyCode.Alpha5);
        Assert.Equal("false|false", Data(c, "icon/Text"));

        // Key 6 advances the arrow setting on each click, reaching 3 after three clicks, and at 3
        // the arrow is turned to 180 degrees.
        ClickCell(c, KeyCode.Alpha6);
        Assert.Equal("1|8", Data(c, "arrow/Text"));
        ClickCell(c, KeyCode.Alpha6);
        ClickCell(c, KeyCode.Alpha6);
        Assert.Equal("3|8", Data(c, "arrow/Text"));
        Assert.Equal(180, c.Find("arrow").localEulerAngles.z);

        // Key 1 marks (2,4) as a target, which shows the 'avaliable' marker on (7,0) but not on
        // (2,4)'s neighbours (1,4) and (2,5).
        ClickCell(Cell(2, 4), KeyCode.Alpha1);
        Assert.True(Shown(Cell(2, 4), "target"));
        Assert.True(Shown(Cell(7, 0), "avaliable"));
        Assert.False(Shown(Cell(1, 4), "avaliable"));
        Assert.False(Shown(Cell(2, 5), "avaliable"));
        // Key 2 on the same cell removes the target and hides the 'avaliable' marker again.
        ClickCell(Cell(2, 4), KeyCode.Alpha2);
        Assert.False(Shown(Cell(2, 4), "target"));
        Assert.False(Shown(Cell(7, 0), "avaliable"));
    }

    [Fact]
    public void LoopStartClearPathAndSwitchingPaths()
    {
        Open();
        Table("3", "3", "2");
        Hover(KeyCode.Alpha3, Cell(0, 0), Cell(0, 1));
        // A plain click on a drawn cell sets the loop start of the selected path.
        ClickCell(Cell(0, 0));
        Assert.True(Shown(Cell(0, 0), "loopstart"));

        // Switching to path 2 hides path 1's indices and loop start. Drawing there gives (1,1) the
        // entry 2-1, while path 1's entry stays bare.
        SelectPath(2);
        Assert.False(Shown(Cell(0, 0), "index"));
        Assert.False(Shown(Cell(0, 0), "loopstart"));
        Hover(KeyCode.Alpha3, Cell(1, 1));
        Assert.EndsWith(",1|2-1", Data(Cell(1, 1)));

        // Switching back restores path 1's markers from its own stored points.
        SelectPath(1);
        Assert.False(Shown(Cell(1, 1), "index"));
        Assert.True(Shown(Cell(0, 1), "index"));
        Assert.True(Shown(Cell(0, 0), "loopstart"));
        // A plain click on an undrawn cell shows its 'avaliable' marker.
        ClickCell(Cell(2, 2));
        Assert.True(Shown(Cell(2, 2), "avaliable"));
        // clearPathBtn empties only the selected path: path 1's points are gone and its entry is
        // bare again, but path 2's point at (1,1) remains.
        Click("clearPathBtn");
        Assert.False(Shown(Cell(0, 1), "index"));
        Assert.EndsWith(",1|2", Data(Cell(0, 1)));
        SelectPath(2);
        Assert.True(Shown(Cell(1, 1), "index"));
    }

    [Fact]
    public void TheTenthPathIsEditable()
    {
        Open();
        // With ten paths the last entry is two digits, 10-1, and the cell text must still carry
        // it.
        Table("3", "3", "10");
        SelectPath(10);
        Hover(KeyCode.Alpha3, Cell(1, 1));
        Assert.EndsWith(",1|2|3|4|5|6|7|8|9|10-1", Data(Cell(1, 1)));
    }

    [Fact]
    public void OutputWritesTheMapWithCompressedPaths()
    {
        Open();
        DrawMap();
        Click("LevelPanel/OutputBtn");

        MapJsonInfo map = JsonMapper.ToObject<MapJsonInfo>(File.ReadAllText(MapFile("7.json")));
        Assert.Equal(new[] { "7", "2", "5", "5", "bg" }, new[] { map.LevelName, map.PathNum, map.MapX, map.MapY, map.BgName });
        // Path is itself a JSON string inside the map, so it is parsed a second time.
        List<MapPath> paths = JsonMapper.ToObject<List<MapPath>>(map.Path);
        // Only corners are written: path 1's seven hovered cells reduce to the start (0,0), the
        // turn (0,3) and the end (3,3), renumbered 0, 1 and 2.
        Assert.Equal(new[] { "0,0,0", "0,3,1", "3,3,2" }, paths[0].lstPathPoints.Select(p => p.X + "," + p.Y + "," + p.Idx));
        Assert.Equal(new[] { "4,4,0", "4,2,1" }, paths[1].lstPathPoints.Select(p => p.X + "," + p.Y + "," + p.Idx));
        Assert.Equal(new[] { 0, 2, 0, 0 }, new[] { paths[0].loopX, paths[0].loopY, paths[0].iconX, paths[0].iconY });
        // Path 2 has no loop start or icon, and both are written as -1.
        Assert.Equal(new[] { -1, -1, -1, -1 }, new[] { paths[1].loopX, paths[1].loopY, paths[1].iconX, paths[1].iconY });
        Assert.Equal("3", paths[0].dir);
        Assert.Equal(new[] { -270, 600 }, new[] { paths[0].arrowX, paths[0].arrowY });
        SetPoint obstacle = Assert.Single(JsonMapper.ToObject<List<SetPoint>>(map.SetPoints));
        Assert.Equal(new[] { 4, 0 }, new[] { obstacle.X, obstacle.Y });
        Assert.Equal("0", map.HpX);
        Assert.Equal("-560", map.endPosY);
        Assert.StartsWith("输出成功", Get<Text>("ConsoleTips").text);
        // The new file appears in the map dropdown at once, without restarting the screen.
        Assert.Contains(Get<Dropdown>("OpenDrop").options, o => o.text == "7.json");

        // With an empty level name, pressing Output writes no file.
        Get<InputField>("LevelPanel/LevelInput").text = "";
        File.Delete(MapFile("7.json"));
        Click("LevelPanel/OutputBtn");
        Assert.False(File.Exists(MapFile("7.json")));
    }

    [Fact]
    public void PointerDragsTheHpBarAndEndMarkerAndClicksTheCellsUnderIt()
    {
        Open();
        Table("8", "8", "1");
        Drag(360, 1200, 400, 1100);
        // (360, 90): the strip of the end marker that OpenDrop and MapPathText leave uncovered
        Drag(360, 90, 460, 390);
        Hover(KeyCode.Alpha3, Cell(4, 5), Cell(3, 5));
        // These clicks go through the hit test at cell positions after both drags. The saved loop
        // start and icon show that the clicks still reached the cells.
        ClickCell(Cell(3, 5));
        ClickCell(Cell(2, 5), KeyCode.Alpha5);
        Get<InputField>("LevelPanel/LevelInput").text = "7";
        Click("LevelPanel/OutputBtn");

        MapJsonInfo map = JsonMapper.ToObject<MapJsonInfo>(File.ReadAllText(MapFile("7.json")));
        Assert.Equal(new[] { "40", "460", "100", "-260" }, new[] { map.HpX, map.HpY, map.endPosX, map.endPosY });
        Assert.True(Shown(root, "Image/bg/fazhen"));
        MapPath path = JsonMapper.ToObject<List<MapPath>>(map.Path)[0];
        Assert.Equal(new[] { 3, 5, 2, 5 }, new[] { path.loopX, path.loopY, path.iconX, path.iconY });
    }

    [Fact]
    public void ReadingAMapBackAndWritingItGivesTheSameFile()
    {
        Open();
        DrawMap();
        Click("LevelPanel/OutputBtn");
        string written = File.ReadAllText(MapFile("7.json"));
        // The table is shrunk and the level cleared, so the read must restore the size, the path
        // count and the level name. Without the level name, the final output would write nothing.
        Table("2", "2", "1");
        Get<InputField>("LevelPanel/LevelInput").text = "";

        Dropdown maps = Get<Dropdown>("OpenDrop");
        // 7.json is selected by name, so the test does not depend on its place in the dropdown.
        maps.value = maps.options.FindIndex(o => o.text == "7.json");
        Click("ReadBtn");
        Assert.Equal(25, Cells().Count);
        // Reading expands the compressed corners back into every cell. The corners become indices
        // 1, 4 and 7 of the seven points.
        Assert.Equal(new[] { "1", "4", "7" }, new[] { Cell(0, 0), Cell(0, 3), Cell(3, 3) }.Select(c => Data(c, "index")));
        Assert.True(Shown(Cell(0, 2), "loopstart"));
        Assert.True(Shown(Cell(0, 0), "icon"));
        Assert.True(Shown(Cell(4, 0), "target"));
        Assert.Equal("2", Get<InputField>("PathNum").text);
        Assert.StartsWith("读取成功", Get<Text>("ConsoleTips").text);

        Click("LevelPanel/OutputBtn");
        // Output after a read gives a byte-identical file, so the read loses nothing and reorders
        // nothing.
        Assert.Equal(written, File.ReadAllText(MapFile("7.json")));
    }

    [Fact]
    public void ToLuaWritesEveryNumberedMapInOrderAsLuaStrings()
    {
        // LevelName holds a quote and a backslash, and BgName holds non-ASCII text, so the Lua
        // strings must escape them and keep the bytes.
        string json = "{\"LevelName\":\"a\\\"b\\\\c\",\"BgName\":\"背景\"}";
        File.WriteAllText(MapFile("10.json"), json);
        File.WriteAllText(MapFile("2.json"), "{}");
        File.WriteAllText(MapFile("name.json"), "{}");
        Directory.CreateDirectory(MapFile("old"));
        // name.json has no number and is left out. old/3.json in a subfolder is taken as map 3, so
        // the keys come out as 1, 2, 3 and 10 in numeric order.
        File.WriteAllText(MapFile("old/3.json"), "{\"old\":1}");
        Open();
        Click("toLuaBtn");

        string lua = Path.Combine(data, "luaScripts/config/data/BattleMapInfoConfig.lua");
        Assert.Equal(new[] { "M[1]", "M[2]", "M[3]", "M[10]" }, File.ReadAllLines(lua).Where(l => l.StartsWith("M[")).Select(l => l.Substring(0, l.IndexOf(']') + 1)));
        Assert.StartsWith("Lua输出成功", Get<Text>("ConsoleTips").text);
        // The written file is run in a real Lua state, where DoString and DoFile return false on
        // success.
        using (KeraLua.Lua state = new KeraLua.Lua())
        {
            state.OpenLibs();
            // The script is read back through LuaConfigMgr.BattleMapInfoConfig, so that global
            // table is created before the file is loaded.
            Assert.False(state.DoString("LuaConfigMgr = {}"));
            Assert.False(state.DoFile(lua));
            foreach (int key in new[] { 1, 3, 10 })
            {
                state.DoString("return LuaConfigMgr.BattleMapInfoConfig[" + key + "].content");
                string file = key == 3 ? MapFile("old/3.json") : MapFile(key + ".json");
                // ToBuffer yields raw bytes, so each content string must equal its JSON file byte
                // for byte, escapes and non-ASCII text included.
                Assert.Equal(File.ReadAllBytes(file), state.ToBuffer(-1));
                state.Pop(1);
            }
        }
    }
}
