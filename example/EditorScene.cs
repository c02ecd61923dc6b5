// The flight-path editor's scene, as the host builds it: the objects Unity would load from the scene, with
// ExportConfigTool's serialized fields wired to them, and the two prefabs it loads (MapEditor/Cell,
// MapEditor/PathBtn). The screen works under Application.dataPath, which the caller sets: MapJson/ (the saved
// maps), Resources/UI/Texture/Battle2DMap/ (the backgrounds) and luaScripts/config/data/ (the Lua output).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the editor screen by hand, as loading its scene would: the output folders, the two
/// prefabs, the UI tree under one canvas, and an ExportConfigTool whose private fields point at
/// that tree.
/// </summary>
public static class EditorScene
{
    /// <summary>
    /// Returns the MapEditor root, which holds ExportConfigTool. Prefabs are registered and folders
    /// created before the tool is added, so everything it loads or writes already exists by then.
    /// </summary>
    public static GameObject Build()
    {
        // CreateDirectory does nothing when a folder already exists, so the screen can be built
        // again over the same dataPath.
        Directory.CreateDirectory(Application.dataPath + "/MapJson");
        Directory.CreateDirectory(Application.dataPath + "/Resources/UI/Texture/Battle2DMap");
        Directory.CreateDirectory(Application.dataPath + "/luaScripts/config/data");
        // Registered under the names the tool loads. Each call builds a fresh unparented object to
        // serve as the prefab.
        Resources.Register("MapEditor/Cell", Cell());
        Resources.Register("MapEditor/PathBtn", PathBtn());

        // Without an EventSystem, the buttons, drags and dropdowns below get no pointer input.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        // an overlay canvas sits at the screen's centre
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        // 720 x 1280 is the design resolution, and every child offset below is in that space,
        // measured from the centre.
        Transform root = Node("MapEditor", canvas.transform, 0, 0, 720, 1280).transform;
        Transform image = Node("Image", root, 0, 0, 720, 1280, typeof(Image)).transform;
        // bg is the Image that bgImage is wired to. hpDrag and fazhen are its children, so they
        // move with the map picture.
        Transform bg = Node("bg", image, 0, 0, 720, 1280, typeof(Image)).transform;
        GameObject hpDrag = Node("hpDrag", bg, 0, 560, 200, 30, typeof(Image), typeof(CanvasGroup), typeof(DragEvent));
        GameObject fazhen = Node("fazhen", bg, 0, -560, 80, 80, typeof(Image), typeof(CanvasGroup), typeof(DragEvent));
        // Each DragEvent is pointed at its own GameObject.
        hpDrag.GetComponent<DragEvent>().cellShow = hpDrag;
        fazhen.GetComponent<DragEvent>().cellShow = fazhen;
        Transform arrow = Node("Arrow", image, 0, 0, 720, 1280).transform;
        // Ten icons in a row at y = 600. x = -330 + 60 * i gives -270 for i = 1 and 270 for i =
        // 10.
        for (int i = 1; i <= 10; i++)
        {
            Node("icon" + i, arrow, -330 + 60 * i, 600, 40, 40, typeof(Image));
        }
        // Table is the parent wired as TableImg. It is left empty here.
        Transform table = Node("Table", image, -300, 500, 600, 600).transform;

        Transform pathList = Node("PathList", root, 320, 400, 80, 900).transform;
        Transform popWin = Node("PopWin", root, 0, 0, 400, 300, typeof(Image)).transform;
        Transform levelPanel = Node("LevelPanel", root, 0, -450, 600, 60).transform;
        Transform bgDrop = Drop("BgDrop", root, -200, -520).transform;

        // The fields are set with Wire after the component is added.
        ExportConfigTool tool = root.gameObject.AddComponent<ExportConfigTool>();
        Wire(tool, "TableImg", table);
        // XTxt and YTxt get the Text child that Field made, not the InputField itself.
        Wire(tool, "XTxt", Field("XInput", root, -250, -380).textComponent);
        Wire(tool, "YTxt", Field("YInput", root, -100, -380).textComponent);
        // pathNum, by contrast, gets the InputField's Transform.
        Wire(tool, "pathNum", Field("PathNum", root, 50, -380).transform);
        Wire(tool, "PopWin", popWin);
        Wire(tool, "DropDownBox", Drop("DropDownBox", popWin, 0, 50).transform);
        Wire(tool, "CloseBtn", Btn("CloseBtn", popWin, 150, 120));
        Wire(tool, "YesBtn", Btn("YesBtn", root, 200, -380));
        Wire(tool, "SamplePathBtn", Btn("SamplePathBtn", pathList, 0, 450));
        Wire(tool, "ConsoleTips", Label("ConsoleTips", root, 0, -620, ""));
        Wire(tool, "exitBtn", Btn("exitBtn", root, 300, -620));
        Wire(tool, "LevelPanel", levelPanel);
        // LevelInput and Disk are not wired themselves. They are reachable only as children of
        // LevelPanel, which is wired. Disk starts as "C".
        Field("LevelInput", levelPanel, -150, 0);
        Field("Disk", levelPanel, 0, 0).text = "C";
        Wire(tool, "OutputBtn", Btn("OutputBtn", levelPanel, 150, 0));
        Wire(tool, "ReadBtn", Btn("ReadBtn", root, 200, -520));
        Wire(tool, "clearPathBtn", Btn("clearPathBtn", root, 300, -450));
        // The same dropdown is wired twice: as a Transform for tBgDrop and as its Dropdown
        // component for dBgDrop.
        Wire(tool, "tBgDrop", bgDrop);
        Wire(tool, "dBgDrop", bgDrop.GetComponent<Dropdown>());
        Wire(tool, "bgImage", bg.GetComponent<Image>());
        // toLuaBtn takes the Button component. The other buttons are wired by Transform.
        Wire(tool, "toLuaBtn", Btn("toLuaBtn", root, 300, -520).GetComponent<Button>());
        Wire(tool, "fazhen", fazhen);
        Wire(tool, "MapPathText", Label("MapPathText", root, 0, -580, ""));
        // openDropdown is wired as the Dropdown component.
        Wire(tool, "openDropdown", Drop("OpenDrop", root, 0, -520));
        return root.gameObject;
    }

    // MapEditor/Cell: an 18 x 18 button, its labels of its size; Text keeps the cell's data
    // "x,y,index,avaliable,paths", icon/Text and arrow/Text the per-path marks.
    static GameObject Cell()
    {
        // Made with no parent, like PathBtn, so it can be kept as a prefab.
        GameObject cell = Node("Cell", null, 0, 0, 18, 18, typeof(Image), typeof(Button));
        Label("Text", cell.transform, 0, 0, "", 18, 18).gameObject.SetActive(false);
        Label("index", cell.transform, 0, 0, "", 18, 18).gameObject.SetActive(false);
        // All six overlays start hidden and cover the whole 18 x 18 cell.
        foreach (string name in new[] { "tip", "avaliable", "loopstart", "target", "icon", "arrow" })
        {
            Node(name, cell.transform, 0, 0, 18, 18, typeof(Image)).SetActive(false);
        }
        // Find("icon") and Find("arrow") depend on the loop above having created those children
        // first.
        Label("Text", cell.transform.Find("icon"), 0, 0, "", 18, 18).gameObject.SetActive(false);
        Label("Text", cell.transform.Find("arrow"), 0, 0, "", 18, 18).gameObject.SetActive(false);
        return cell;
    }

    // MapEditor/PathBtn: a button with its caption and a Selected mark.
    static GameObject PathBtn()
    {
        // Btn gives the button an 80 x 40 size with a caption that reads "PathBtn".
        GameObject btn = Btn("PathBtn", null, 0, 0).gameObject;
        // The 80 x 80 Selected mark is larger than the button and centred on it.
        Node("Selected", btn.transform, 0, 0, 80, 80, typeof(Image)).SetActive(false);
        return btn;
    }

    /// <summary>
    /// RectTransform always comes first in the component list, so the cast to RectTransform below
    /// holds for every node. The params list can be empty.
    /// </summary>
    static GameObject Node(string name, Transform parent, float x, float y, float w, float h, params Type[] components)
    {
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        GameObject go = new GameObject(name, all);
        // With worldPositionStays false, the coordinates below are local to the parent. A null
        // parent leaves the node at the root.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    /// <summary>
    /// Default size is 120 x 30. Cell passes 18 x 18 so its labels match the cell.
    /// </summary>
    static Text Label(string name, Transform parent, float x, float y, string text, float w = 120, float h = 30)
    {
        Text label = Node(name, parent, x, y, w, h, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Transform Btn(string name, Transform parent, float x, float y)
    {
        // Every button is 80 x 40, and its caption is the object's own name.
        GameObject btn = Node(name, parent, x, y, 80, 40, typeof(Image), typeof(Button));
        Label("Text", btn.transform, 0, 0, name);
        return btn.transform;
    }

    static InputField Field(string name, Transform parent, float x, float y)
    {
        InputField field = Node(name, parent, x, y, 120, 40, typeof(Image), typeof(InputField)).GetComponent<InputField>();
        // The Text child becomes the field's textComponent, and Field returns it so callers can
        // wire that Text directly.
        field.textComponent = Label("Text", field.transform, 0, 0, "");
        return field;
    }

    static Dropdown Drop(string name, Transform parent, float x, float y)
    {
        // A 160 x 40 dropdown with an empty "Label" Text child.
        Dropdown drop = Node(name, parent, x, y, 160, 40, typeof(Image), typeof(Dropdown)).GetComponent<Dropdown>();
        Label("Label", drop.transform, 0, 0, "");
        return drop;
    }

    // Sets a serialized field, as loading the scene does.
    static void Wire(ExportConfigTool tool, string field, object value)
    {
        // Only non-public instance fields are found. A public or misspelled field name makes
        // GetField return null, and SetValue then throws. A value whose type does not fit the
        // field makes SetValue throw an ArgumentException.
        typeof(ExportConfigTool).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tool, value);
    }
}
