/*
 * Provides a Unity screen for laying out battle maps on a grid and exporting them. It builds an X
 * by Y set of cell objects. The user then marks obstacles, reachable area, several numbered paths
 * with turn arrows, enemy icon spots and loop starts by holding number keys while clicking or
 * hovering. Each cell keeps its whole state in its child Text as "x,y,index,flag,paths", where the
 * paths field has one '|'-separated slot per path, and most methods read or rewrite that string.
 * Saving sorts each path by step number, keeps only its ends and turns, and writes JSON under the
 * Assets map folder; reading expands the segments again and rebuilds through the same create-table
 * call. A separate action bundles every numbered map JSON into one Lua table file, and
 * curPathIndex picks which path slot the click, hover and display methods use.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ExportConfigTool : MonoBehaviour
{
    /// <summary>
    /// Parent transform for every cell instance made by InitCell, so cell local positions are
    /// measured from it.
    /// </summary>
    [SerializeField]
    private Transform TableImg;

    /// <summary>
    /// Grid column count parsed from XTxt; InitCellsIndex also uses it as the row stride when
    /// numbering cells.
    /// </summary>
    private int X;

    [SerializeField]
    private Text XTxt;

    /// <summary>
    /// Grid row count parsed from YTxt; X and Y must both be positive before a grid is built.
    /// </summary>
    private int Y;

    [SerializeField]
    private Text YTxt;

    [SerializeField]
    private Transform PopWin;

    [SerializeField]
    private Transform DropDownBox;

    [SerializeField]
    private Transform CloseBtn;

    [SerializeField]
    private Transform YesBtn;

    [SerializeField]
    private Transform SamplePathBtn;

    [SerializeField]
    private Text ConsoleTips;

    [SerializeField]
    private Transform exitBtn;

    [SerializeField]
    private Transform LevelPanel;

    [SerializeField]
    private Transform OutputBtn;

    [SerializeField]
    private Transform ReadBtn;

    [SerializeField]
    private Transform clearPathBtn;

    [SerializeField]
    private Transform tBgDrop;

    [SerializeField]
    private Dropdown dBgDrop;

    [SerializeField]
    private Image bgImage;

    [SerializeField]
    private Button toLuaBtn;

    [SerializeField]
    private GameObject fazhen;

    [SerializeField]
    private Text MapPathText;

    /// <summary>
    /// The folder.
    /// </summary>
    string folder = "/MapJson/";

    /// <summary>
    /// The bg path.
    /// </summary>
    string bgPath = "/Resources/UI/Texture/Battle2DMap/";

    Dropdown dropDown;

    [SerializeField]
    private Dropdown openDropdown;

    /// <summary>
    /// The cells.
    /// </summary>
    List<Transform> cells = new List<Transform>();

    /// <summary>
    /// The path buttons.
    /// </summary>
    List<Transform> pathBtns = new List<Transform>();

    /// <summary>
    /// The file name content dic.
    /// </summary>
    Dictionary<int, string> fileNameContentDic = new Dictionary<int, string>();

    /// <summary>
    /// The path nums.
    /// </summary>
    int pathNums = 1;

    /// <summary>
    /// The current bg sprite path.
    /// </summary>
    string curBgName = "";

    /// <summary>
    /// Added to the fixed 18-unit cell size, so the default of 1 gives a 19-unit step between
    /// neighbouring cells.
    /// </summary>
    [SerializeField]
    private int Spaces = 1;//每个格子的间隔距离 默认会有1的距离

    /// <summary>
    /// Input field holding the number of paths; OnClickCreateTableBtn reads it, and ReadTxtToTable
    /// fills it before rebuilding.
    /// </summary>
    [SerializeField]
    private Transform pathNum;

    /// <summary>
    /// The lua path.
    /// </summary>
    string luaPath = "/luaScripts/config/data/";

    /// <summary>
    /// The character list.
    /// </summary>
    List<Transform> characterList = new List<Transform>();

    /// <summary>
    /// The disk location.
    /// </summary>
    string DiskLocation = "C";

    /// <summary>
    /// The drag hp.
    /// </summary>
    DragEvent dragHp;

    /// <summary>
    /// The current selected path button.
    /// </summary>
    Transform curSelectedPathBtn;

    /// <summary>
    /// The current path index.
    /// </summary>
    int curPathIndex = 0;//用来指示当前选的是第几条路径

    /// <summary>
    /// The loop dic.
    /// </summary>
    Dictionary<int, SetPoint> _loopDic = new Dictionary<int, SetPoint>();

    /// <summary>
    /// The arrow dic.
    /// </summary>
    Dictionary<int, Transform> _arrowDic = new Dictionary<int, Transform>();

    /// <summary>
    /// The arrow default pos.
    /// </summary>
    Dictionary<int, Vector3> _arrowDefaultPos = new Dictionary<int, Vector3>();

    /// <summary>
    /// The current path.
    /// </summary>
    List<GameObject> curPath = new List<GameObject>();

    /// <summary>
    /// All path.
    /// </summary>
    List<List<GameObject>> allPath = new List<List<GameObject>>();

    // Use this for initialization
    void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        // Application.dataPath + folder is also where Save writes and where ReadFile and
        // InitDropDown look.
        MapPathText.GetComponent<Text>().text = "默认路径:Asset" + folder;
        CloseBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            ClosePopWin();
        });
        dropDown = DropDownBox.GetComponent<Dropdown>();

        YesBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickCreateTableBtn();
        });

        OutputBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickOutputBtn();
        });

        ReadBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickReadBtn();
        });

        exitBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickExitBtn();
        });

        clearPathBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickClearPathBtn();
        });

        toLuaBtn.onClick.AddListener(OnClickToLuaBtn);

        // Changing the background selection updates curBgName, which TransToJsonFormat stores as
        // BgName.
        dBgDrop.onValueChanged.AddListener(OnBgImageChange);

        // The map list is filled first. The background list then applies option 0, so a background
        // and curBgName are set before any save.
        InitDropDown();
        InitBgDropDown();
        // The hp marker and fazhen share the same end-of-drag handler. Their local positions are
        // later saved as HpX/HpY and endPosX/endPosY.
        dragHp = gameObject.transform.Find("Image/bg/hpDrag").gameObject.GetComponent<DragEvent>();
        dragHp.onEndDrag = OnHpDragEnd;
        fazhen.GetComponent<DragEvent>().onEndDrag = OnHpDragEnd;

        Transform allArrow = gameObject.transform.Find("Image/Arrow");
        // Children icon1 to icon10 must exist under Image/Arrow. Key i+1 belongs to path index i,
        // and the starting local positions are kept so ResetArrow can put the icons back.
        for (int i = 0; i < 10; i++)
        {
            Transform tempTra = allArrow.Find("icon" + (i + 1));
            _arrowDic.Add(i + 1, tempTra);
            _arrowDefaultPos.Add(i + 1, tempTra.localPosition);
        }
    }

    void ResetArrow()
    {
        // Moves all ten arrow icons back to the positions recorded in InitUI. It runs before a new
        // grid is built and before a loaded file places them.
        for (int i = 0; i < 10; i++)
        {
            _arrowDic[i + 1].localPosition = _arrowDefaultPos[i + 1];
        }
    }

    private void OnHpDragEnd(GameObject go, GameObject tar)
    {
        // After a drag ends, the dragged object is made fully opaque and active again.
        go.GetComponent<CanvasGroup>().alpha = 1f;
        go.gameObject.SetActive(true);
    }

    /// <summary>
    /// Raises the click to lua button event.
    /// </summary>
    void OnClickToLuaBtn()
    {
        // Emptied first so the export holds only the files found on this run.
        fileNameContentDic.Clear();

        string tarDir = Application.dataPath + folder;
        if (Directory.Exists(tarDir))
        {
            // Subfolders are searched as well as the map folder itself.
            FileInfo[] files = new DirectoryInfo(tarDir).GetFiles("*", SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                // The file name without ".json" must be a whole number, for example "12.json"
                // gives key 12; any other name is skipped.
                string fileName = files[i].Name.Replace(".json", "");
                // A number already read (the map folder's own files come before its subfolders') is kept.
                if (files[i].Extension.Equals(".json") && int.TryParse(fileName, out int result) && !fileNameContentDic.ContainsKey(result))
                {
                    string fileContent = File.ReadAllText(files[i].FullName, ASCIIEncoding.UTF8);

                    fileNameContentDic.Add(result, fileContent);
                }
            }
        }

        // 使用Linq进行排序
        fileNameContentDic = fileNameContentDic.OrderBy(o => o.Key).ToDictionary(p => p.Key, o => o.Value);
        // ConvertToLuaTable reads the sorted field, so entries are written in ascending key order.
        ConvertToLuaTable();
    }

    /// <summary>
    /// Converts to lua table.
    /// </summary>
    void ConvertToLuaTable()
    {
        StringWriter strWriter = new StringWriter();
        strWriter.WriteLine("local M = {}");

        foreach (var kv in this.fileNameContentDic)
        {
            string key = kv.Key.ToString();
            // Backslashes are escaped before quotes. Escaping quotes first would add backslashes
            // that the next step would then double. For example {"a":"b\c"} becomes
            // {\"a\":\"b\\c\"} inside the Lua string.
            string content = kv.Value.Replace("\\", "\\\\");
            content = content.Replace("\"", "\\\"");

            // For key 12 this writes: M[12] = { key = 12, content = "...", }.
            string line = "M[" + key + "] = { key = " + key + ", content = \"" + content + "\", }";
            strWriter.WriteLine(line);
        }

        strWriter.WriteLine("LuaConfigMgr.BattleMapInfoConfig = M");

        string resultString = strWriter.ToString();
        strWriter.Flush();
        strWriter.Close();

        string fileName = "BattleMapInfoConfig.lua";

        // Writes Assets/luaScripts/config/data/BattleMapInfoConfig.lua, replacing any earlier
        // contents. The folder must already exist for the writer to open the file.
        using (StreamWriter sw = new StreamWriter(Application.dataPath + luaPath + fileName))
        {
            sw.Write(resultString);
            sw.Close();
            sw.Dispose();
        }
        // "t" is the short time pattern, so the tip shows when the export finished.
        ConsoleTips.text = "Lua输出成功" + System.DateTime.Now.ToString("t");
    }

    /// <summary>
    /// Raises the bg image change event.
    /// </summary>
    /// <param name="value">Value.</param>
    void OnBgImageChange(int value)
    {
        // Option texts are file names from DoInit. The extension is removed because Resources.Load
        // takes paths without one, so "forest.png" becomes "forest".
        string name = dBgDrop.options[value].text;
        name = name.Replace(".jpg", "");
        name = name.Replace(".png", "");
        curBgName = name;
        // This Resources-relative folder is the same one bgPath lists under Assets/Resources, so
        // listed images load by name; the result is null if no Sprite of that name is found.
        bgImage.sprite = Resources.Load("UI/Texture/Battle2DMap/" + name, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Init the bg drop down.
    /// </summary>
    void InitBgDropDown()
    {
        // Passing ".jpg" makes DoInit add .png files too, after the .jpg ones.
        DoInit(Application.dataPath + bgPath, dBgDrop, ".jpg");
        // Option 0 is read directly, so the background folder needs at least one image.
        OnBgImageChange(0);
    }

    /// <summary>
    /// Init the drop down.
    /// </summary>
    void InitDropDown()
    {
        // Lists the .json files directly in the map folder; Save calls this again so a new file
        // shows up.
        DoInit(Application.dataPath + folder, openDropdown, ".json");
    }

    /// <summary>
    /// Dos the init.
    /// </summary>
    /// <param name="path">Path.</param>
    /// <param name="drop">Drop.</param>
    /// <param name="ext">Ext.</param>
    void DoInit(string path, Dropdown drop, string ext)
    {
        List<FileInfo> allFile;
        // ".jpg" also signals an image list: jpg files come first, then png files.
        if (ext == ".jpg")
        {
            allFile = GetAllFile(path, ext);
            allFile.AddRange(GetAllFile(path, ".png"));
        }
        else
        {
            allFile = GetAllFile(path, ext);
        }

        Dropdown.OptionData temData;

        // The options are rebuilt from scratch on each call, so deleted files drop out.
        drop.options.Clear();
        allFile.ForEach((f) =>
        {
            temData = new Dropdown.OptionData();
            temData.text = f.Name;
            drop.options.Add(temData);
        });
        // The label is set by hand because the option list was changed directly. It shows the
        // selected option, or empty text when there are no options.
        drop.transform.Find("Label").GetComponent<Text>().text = drop.options.Count > 0 ? drop.options[drop.value].text : "";
    }

    /// <summary>
    /// Gets the current dropdown name.
    /// </summary>
    void GetCurDropdownName()
    {
        var tempName = openDropdown.options[openDropdown.value].text;
    }

    /// <summary>
    /// Gets all file.
    /// </summary>
    /// <returns>The all file.</returns>
    /// <param name="path">Path.</param>
    List<FileInfo> GetAllFile(string path, string extension)
    {
        // GetFiles with no pattern looks only at the top folder. The Extension comparison is
        // case-sensitive, so ".JPG" does not match ".jpg".
        FileInfo[] allFile = new DirectoryInfo(path).GetFiles();
        List<FileInfo> allFilePath = new List<FileInfo>();
        foreach (FileInfo f in allFile)
        {
            if (f.Extension.Equals(extension) && !allFilePath.Contains(f))
            {
                allFilePath.Add(f);
            }
        }
        return allFilePath;
    }

    /// <summary>
    /// Raises the click clear path button event.
    /// </summary>
    void OnClickClearPathBtn()
    {
        // Hides the step marks of each cell on the selected path. It resets only that path's slot
        // to its bare number, so other paths' slots in the same cells stay as they are.
        curPath.ForEach((u) => 
        {
            u.transform.Find("index").gameObject.SetActive(false);
            u.transform.Find("tip").gameObject.SetActive(false);
            WriteSinglePathCell(u.gameObject, 0, curPathIndex, true);
        });
        curPath.Clear();
    }

    /// <summary>
    /// Raises the click exit button event.
    /// </summary>
    void OnClickExitBtn()
    {
        Application.Quit();
    }

    /// <summary>
    /// Raises the click output button event.
    /// </summary>
    void OnClickOutputBtn()
    {
        // The level name also serves as the file name; with an empty name nothing is written.
        string fileName = LevelPanel.Find("LevelInput").GetComponent<InputField>().text;
        string diskString = LevelPanel.Find("Disk").GetComponent<InputField>().text;
        if (fileName != "")
        {
            DiskLocation = diskString;

            // Availability is written into the cell texts before the JSON is built.
            UpdateTextData();

            string jsonString = TransToJsonFormat();

            // Writes Assets/MapJson/<level name>.json.
            Save(fileName, jsonString);
        }
    }

    /// <summary>
    /// Updates the text data.
    /// </summary>
    void UpdateTextData()
    {
        cells.ForEach((u) =>
        {
            var availableTra = u.Find("avaliable");
            var indexTra = u.Find("index");
            string[] result = GetCellStrArray(u.transform);

            // Only cells whose "avaliable" marker is showing are rewritten, with field 3 set to
            // "true". Hidden ones keep their earlier value, which InitCell starts as "false".
            if (availableTra.gameObject.activeSelf)
            {
                result[3] = "true";
                SetCellText(u, result);
            }
            
        });
    }

    /// <summary>
    /// Sets the cell text.
    /// </summary>
    /// <param name="t">T.</param>
    /// <param name="array">Array.</param>
    void SetCellText(Transform t, string[] array)
    {
        t.Find("Text").GetComponent<Text>().text = array[0] + "," + array[1] + "," + array[2] + "," + array[3] + "," + array[4];
    }

    /// <summary>
    /// Raises the click read button event.
    /// </summary>
    void OnClickReadBtn()
    {
        // The file loaded is the one selected in openDropdown, not the typed level name, so the
        // list must have at least one option.
        string fileName = LevelPanel.Find("LevelInput").GetComponent<InputField>().text;
        string diskString = LevelPanel.Find("Disk").GetComponent<InputField>().text;

        DiskLocation = diskString;

        ReadFile(openDropdown.options[openDropdown.value].text);
    }

    /// <summary>
    /// Inits the number path button.
    /// </summary>
    void InitNumPathBtn()
    {
        // 每次生成的时候需要先清除上次生成的东西
        ClearPathList();
        // Old buttons are removed first, so the count always matches pathNums.
        if (pathNums > 0)
        {
            Vector3 defaultBtnPos = SamplePathBtn.transform.localPosition;
            // Buttons are stacked 85 units apart, starting one step below SamplePathBtn. If the
            // sample is at y 0, they land at -85, -170, and so on.
            float offsetY = 85f;
            for (int i = 0; i < pathNums; i++)
            {
                defaultBtnPos -= new Vector3(0, offsetY, 0);
                // The label's digits are what OnClickPathBtnCell turns back into curPathIndex.
                InitPathBtnCell(defaultBtnPos, "路径" + (i + 1));
            }

            // Selecting the first button sets curPathIndex to 0 and redraws the grid for that
            // path.
            OnClickPathBtnCell(pathBtns[0].gameObject);
        }
    }

    /// <summary>
    /// Raises the click create table button event.
    /// </summary>
    void OnClickCreateTableBtn()
    {
        // 每次生成的时候需要先清除上次生成的东西
        curPath.Clear();
        ResetArrow();
        // A failed parse leaves pathNums at 0, so the method returns before touching the grid.
        int.TryParse(pathNum.GetComponent<InputField>().text, out pathNums);
        if (pathNums <= 0)
        {
            return;
        }
        // TryParse writes X and Y even when it fails, leaving them 0 while the existing cells
        // remain.
        if (int.TryParse(XTxt.text, out X)
            && int.TryParse(YTxt.text, out Y)
            && X > 0 && Y > 0)
        {
            // 每次生成的时候需要先清除上次生成的东西
            ClearTables();
            // CreateTables sizes each cell's path field from pathNums, which is why the path count
            // is parsed first.
            CreateTables();
        }
        else
        {
            return;
        }

        // Path buttons are built last; selecting the first one redraws the display from the new
        // cell texts.
        InitNumPathBtn();
    }

    /// <summary>
    /// Clears the path list.
    /// </summary>
    void ClearPathList()
    {
        // Runs from the end of the list. Each button is hidden at once because Destroy only takes
        // effect at the end of the frame.
        for (int i = pathBtns.Count - 1; i >= 0; i--)
        {
            pathBtns[i].gameObject.SetActive(false);
            Destroy(pathBtns[i].gameObject);
        }
        pathBtns.Clear();
    }

    /// <summary>
    /// Clears the tables.
    /// </summary>
    void ClearTables()
    {
        // Cells are hidden before Destroy so they disappear this frame; the list is emptied
        // afterwards.
        for (int i = cells.Count - 1; i >= 0; i--)
        {

            cells[i].gameObject.SetActive(false);
            Destroy(cells[i].gameObject);
        }
        cells.Clear();
    }

    /// <summary>
    /// Closes the pop window.
    /// </summary>
    void ClosePopWin()
    {
        PopWin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Creates the tables.
    /// </summary>
    public void CreateTables()
    {
        // tempX moves negative once per column i and tempY moves positive once per row j. InitCell
        // receives tempY as its posX and tempX as its posY.
        int tempY = 0;
        int tempX = 0;

        // Since the width and the height of the cell are 18, so we set them at a distance of 18
        for (int i = 0; i < X; i++)
        {
            tempY = 0;
            // With Spaces = 1, column 0 gets -19 and column 1 gets -38.
            tempX -= 18 + Spaces;
            for (int j = 0; j < Y; j++)
            {
                tempY += 18 + Spaces;
                // For i = 1 and j = 2 with Spaces = 1, tempY is 57 and tempX is -38, so the cell
                // sits at local (57, -38).
                Transform t = InitCell(i, j, tempY, tempX);
                cells.Add(t);
            }
        }

        // InitCell gave each cell a provisional index equal to its list position; this pass
        // replaces it.
        InitCellsIndex();//初始化格子的index
    }

    /// <summary>
    /// Inits the cells index.
    /// </summary>
    void InitCellsIndex()
    {
        foreach (var cell in cells)
        {
            Transform t = cell.transform;
            Text txt = t.Find("Text").GetComponent<Text>();
            string[] array = txt.text.Split(',');
            int.TryParse(array[0], out int resultX);
            int.TryParse(array[1], out int resultY);
            // Index = x + 1 + y * X, counted from 1. With X = 4, cell (2,3) gets 2 + 1 + 12 = 15.
            array[2] = (resultX + 1 + resultY * X).ToString();
            txt.text = array[0] + "," + array[1] + "," + array[2] + "," + array[3] + "," + array[4];
        }
    }

    /// <summary>
    /// Raises the click path button cell event.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnClickPathBtnCell(GameObject go)
    {
        //按下路径方块的时候表示，编辑对象切换了
        //当选中编辑对象的时候显示或隐藏，对应的表格数据
        //隐藏显示不同路径数上画的箭头
        ResetSelectedStatus();

        curSelectedPathBtn = go.transform;
        curSelectedPathBtn.Find("Selected").gameObject.SetActive(true);

        string str = curSelectedPathBtn.Find("Text").GetComponent<Text>().text;
        // Only the digits of the label are kept. "路径3" gives 3 and curPathIndex 2; "路径10" gives
        // curPathIndex 9.
        int.TryParse(new string(str.Where(char.IsDigit).ToArray()), out int num);
        curPathIndex = num - 1;
        RefreshTablePathShow();
    }

    /// <summary>
    /// Determines whether this instance is path cell the specified t indexNum.
    /// </summary>
    /// <returns><c>true</c> if this instance is path cell the specified t indexNum; otherwise, <c>false</c>.</returns>
    bool IsPathCell(Transform t, out int indexNum)
    {
        // The slot at curPathIndex reads "k-n" for step n, which gives n and true, or a bare "k"
        // when the cell is off the path. curPathIndex must be below the slot count.
        indexNum = 0;
        string[] array = GetCellStrArray(t);
        string[] arrayStr = array[4].Split('|');
        if (arrayStr[curPathIndex].Contains("-"))
        {
            string[] tempTar = arrayStr[curPathIndex].Split('-');
            int.TryParse(tempTar[1], out indexNum);
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Refreshs the table path show.
    /// </summary>
    void RefreshTablePathShow()
    {
        // ClearPathOnUI also empties curPath. The loop below refills it in cell creation order,
        // not in step order.
        ClearPathOnUI();

        cells.ForEach((u) => 
        {
            int result = 0;
            // 隐藏起点航标
            u.transform.Find("loopstart").gameObject.SetActive(false);
            // The step number from the slot is shown on the cell, and the cell is added back to
            // curPath.
            if (IsPathCell(u, out result))
            {
                //do {path(1-24)} ==> 显示路径方块  index + tip
                Component tempTar = u.transform.Find("index");
                tempTar.gameObject.SetActive(true);
                tempTar.GetComponent<Text>().text = result.ToString();

                u.transform.Find("tip").gameObject.SetActive(true);
                curPath.Add(u.gameObject);
            }

            // do {path(1) loop ==> 显示该路径的起点航标}
            if (_loopDic.ContainsKey(curPathIndex) && 
                _loopDic[curPathIndex].X >= 0 && 
                _loopDic[curPathIndex].Y >= 0)
            {
                // The loop start shows only on the cell whose text coordinates match the stored
                // point. A stored (-1,-1) means no loop start, and the guard above skips it.
                string[] array = GetCellStrArray(u.transform);
                if (_loopDic[curPathIndex].X.ToString().Equals(array[0]) &&
                    _loopDic[curPathIndex].Y.ToString().Equals(array[1]))
                {
                    u.transform.Find("loopstart").gameObject.SetActive(true);
                }
            }

            // do {bearing(1-9) == true ==> 显示敌军出现点}
            if (IsIcon(u, curPathIndex))
            {
                // The icon shows when this path's slot in the icon text is "true".
                u.transform.Find("icon").gameObject.SetActive(true);
            }

            string value = "";
            // 拐弯标签
            if (IsArrow(u, out value, curPathIndex) && !value.Equals(""))
            {
                // Slot codes 1 to 4 become rotations of 0, 90, 180 and 270 degrees. In
                // "5|2|3|4|8", path index 1 holds "2", giving 90 degrees.
                Transform tempTar = u.transform.Find("arrow");
                tempTar.gameObject.SetActive(true);
                //"5|2|3|4|8"
                //"5|0|0|0|0"
                //"4|4|4|4|4"
                if (value == "1")
                {
                    tempTar.localEulerAngles = new Vector3(tempTar.localEulerAngles.x, tempTar.localEulerAngles.y, 0);
                }
                else if (value == "2")
                {
                    tempTar.localEulerAngles = new Vector3(tempTar.localEulerAngles.x, tempTar.localEulerAngles.y, 90);
                }
                else if (value == "3")
                {
                    tempTar.localEulerAngles = new Vector3(tempTar.localEulerAngles.x, tempTar.localEulerAngles.y, 180);
                }
                else if (value == "4")
                {
                    tempTar.localEulerAngles = new Vector3(tempTar.localEulerAngles.x, tempTar.localEulerAngles.y, 270);
                }
            }
        });
    }

    /// <summary>
    /// Determines whether this instance is arrow the specified t value.
    /// </summary>
    /// <returns><c>true</c> if this instance is arrow the specified t value; otherwise, <c>false</c>.</returns>
    /// <param name="t">T.</param>
    /// <param name="value">Value.</param>
    bool IsArrow(Transform t, out string value, int curpath)
    {
        // The arrow text holds one code per path: 1 to 4 for a direction and 8 for none. Empty
        // text means the arrow was never set on this cell.
        var tempStr = t.Find("arrow").Find("Text").GetComponent<Text>().text;
        
        if (tempStr != "")
        {
            string[] arrayStr = tempStr.Split('|');
            value = arrayStr[curpath];
            if (value == "8")
            {
                value = "";
                return false;
            }

            // Any slot containing a digit from 1 to 4 counts as an arrow for this path.
            if (arrayStr[curpath].Contains("1") ||
                arrayStr[curpath].Contains("2") ||
                arrayStr[curpath].Contains("3") ||
                arrayStr[curpath].Contains("4"))
            {
                return true;
            }
        }

        value = "";
        return false;
    }

    /// <summary>
    /// Determines whether this instance is icon the specified t curPath.
    /// </summary>
    /// <returns><c>true</c> if this instance is icon the specified t curPath; otherwise, <c>false</c>.</returns>
    /// <param name="t">T.</param>
    /// <param name="curPath">Current path.</param>
    bool IsIcon(Transform t, int curPath)
    {
        // The icon text holds one "true" or "false" per path; empty text means no icon on any
        // path.
        var tempString = t.Find("icon").Find("Text").GetComponent<Text>().text;
        if (!tempString.Equals(""))
        {
            string[] array = tempString.Split('|');
            if (array[curPath].Equals("true"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Clears the path on user interface.
    /// </summary>
    void ClearPathOnUI()
    {
        // Hides icons, arrows, step numbers and tips on all cells. The loop-start marker is
        // handled separately in RefreshTablePathShow.
        curPath.Clear();
        cells.ForEach((u) =>
        {
            var indexTra = u.transform.Find("index");
            var iconTra = u.transform.Find("icon");
            var arrowTra = u.transform.Find("arrow");

            iconTra.gameObject.SetActive(false);
            arrowTra.gameObject.SetActive(false);

            if (indexTra.gameObject.activeSelf)
            {
                indexTra.gameObject.SetActive(false);
                u.transform.Find("tip").gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Gets the cell string array.
    /// </summary>
    /// <returns>The cell string array.</returns>
    /// <param name="t">T.</param>
    string[] GetCellStrArray(Transform t)
    {
        // Fields are 0 x, 1 y, 2 index, 3 availability flag, 4 path slots, as in
        // "2,3,15,false,1-4|2|3".
        var txt = t.Find("Text").GetComponent<Text>().text;
        return txt.Split(',');
    }

    /// <summary>
    /// Resets the button selected status.
    /// </summary>
    void ResetSelectedStatus()
    {
        // Clears every button's Selected marker so only the newly chosen one is highlighted.
        foreach(Transform u in pathBtns)
        {
            u.Find("Selected").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Inits the path button cell.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="name">Name.</param>
    void InitPathBtnCell(Vector3 pos, string name)
    {
        // Copies the MapEditor/PathBtn prefab from Resources and places it beside SamplePathBtn
        // under the same parent.
        GameObject o = Resources.Load("MapEditor/PathBtn") as GameObject;
        GameObject pathBtnInst = UnityEngine.Object.Instantiate(o);
        pathBtnInst.gameObject.transform.SetParent(SamplePathBtn.transform.parent);
        pathBtnInst.transform.localScale = Vector3.one;
        pathBtnInst.transform.localPosition = pos;
        pathBtnInst.transform.localEulerAngles = new Vector3(0, 0, -90);

        pathBtnInst.transform.Find("Text").GetComponent<Text>().text = name;
        var btn = pathBtnInst.transform.GetComponent<Button>();
        // The closure captures this button, so clicking it makes this button's path the one being
        // edited.
        btn.onClick.AddListener(() =>
        {
            OnClickPathBtnCell(btn.gameObject);
        });

        pathBtns.Add(pathBtnInst.gameObject.transform);
    }

    /// <summary>
    /// Inits the cell.
    /// </summary>
    /// <returns>The cell.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="posX">Position x.</param>
    /// <param name="posY">Position y.</param>
    Transform InitCell(int x, int y, int posX, int posY)
    {
        GameObject cellObj = Resources.Load("MapEditor/Cell") as GameObject;
        GameObject cellInst = UnityEngine.Object.Instantiate(cellObj);

        cellInst.gameObject.transform.SetParent(TableImg.transform); 
        var textTran = cellInst.transform.Find("Text");
        Text txt = textTran.GetComponent<Text>();
        // Provisional index; InitCellsIndex replaces it once the whole grid exists.
        int index = cells.Count;

        string allPath = "";
        for (int i = 0; i < pathNums; i++)
        {
            // With pathNums = 3 this builds "1|2|3"; a bare number means the cell is not on that
            // path.
            allPath += i == pathNums - 1 ? (i + 1).ToString() : (i + 1).ToString() + "|";
        }

        // A new cell's text reads like "1,2,5,false,1|2|3".
        txt.text = x + "," + y + "," + index + ",false," + allPath;
        cellInst.transform.localPosition = new Vector3(posX, posY, 0);
        cellInst.transform.localEulerAngles = new Vector3(0, 0, -90);
        // A click goes to ClickCell, and hovering goes to OnEnterEvent.
        cellInst.GetComponent<Button>().onClick.AddListener(() =>
        {
            ClickCell(cellInst.gameObject);
        });

        UIEventListener.Get(cellInst).onHover = OnEnterEvent;

        return cellInst.transform;
    }

    /// <summary>
    /// Writes the single path cell.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="index">Index.</param>
    void WriteSinglePathCell(GameObject obj, int index ,int pathIndex, bool isRemove = false)
    {
        Text txt = obj.transform.Find("Text").GetComponent<Text>();
        string[] array = GetCellStrArray(obj.transform);
        string[] arrayStr = array[4].Split('|');
        // With "2,3,15,false,1|2|3", index 4 and pathIndex 1, the slot becomes "2-4"; removing it
        // turns it back into "2".
        arrayStr[pathIndex] = isRemove ? (pathIndex + 1).ToString() : (pathIndex + 1) + "-" + index.ToString();

        string allPath = "";
        // The slots and then the fields are joined back with their separators, keeping the same
        // counts.
        for (int i = 0; i < arrayStr.Length; i++)
        {
            allPath += i == arrayStr.Length - 1 ? arrayStr[i] : arrayStr[i] + "|";
        }

        array[4] = allPath;

        string check = "";
        for (int i = 0; i < array.Length; i++)
        {
            check += i == array.Length - 1 ? array[i] : array[i] + ",";
        }

        txt.text = check;
    }

    /// <summary>
    /// Raises the enter event event.
    /// </summary>
    /// <param name="obj">Object.</param>
    void OnEnterEvent(GameObject obj)
    {
        
        // While key 3 is held, each hovered cell not yet showing a number gets the next step
        // number curPath.Count + 1. If four cells are already painted, the next one is 5.
        if (Input.GetKey(KeyCode.Alpha3)) // path == true 
        {
            var tipTran = obj.transform.Find("tip");
            var indexTra = obj.transform.Find("index");

            if (!indexTra.gameObject.activeSelf)
            {
                tipTran.gameObject.SetActive(true);
                indexTra.gameObject.SetActive(true);
                indexTra.GetComponent<Text>().text = (curPath.Count + 1).ToString();
                WriteSinglePathCell(obj, (curPath.Count + 1), curPathIndex);

                if (!curPath.Contains(obj))
                {
                    curPath.Add(obj);
                }
            }
        }

        // While key 4 is held, the hovered cell leaves the selected path. The other cells keep
        // their step numbers.
        if (Input.GetKey(KeyCode.Alpha4)) // path == false 
        {
            var tipTran = obj.transform.Find("tip");
            var indexTra = obj.transform.Find("index");

            tipTran.gameObject.SetActive(false);
            indexTra.gameObject.SetActive(false);
            WriteSinglePathCell(obj, 0, curPathIndex, true);

            if (curPath.Contains(obj))
            {
                curPath.Remove(obj);
            }
        }
    }

    /// <summary>
    /// Writes the single icon data.
    /// </summary>
    /// <param name="t">T.</param>
    /// <param name="isactive">If set to <c>true</c> isactive.</param>
    void WriteSingleIconData(Transform t, bool isactive, int pathindex)
    {
        Text txt = t.Find("Text").GetComponent<Text>();
        string allFalse = "";

        // When the text is empty, a new list of pathNums slots is built with only pathindex set to
        // "true". With pathNums 3 and pathindex 1 this gives "false|true|false".
        if (txt.text == "")
        {
            for (int i = 0; i < pathNums; i++)
            {
                if (i == pathindex)
                {
                    allFalse += i == pathNums - 1 ? "true" : "true|";
                }
                else
                {
                    allFalse += i == pathNums - 1 ? "false" : "false|";
                }
            }
        }
        else
        {
            // Otherwise only the selected path's slot is replaced, and the rest are rejoined
            // unchanged.
            string[] array = txt.text.Split('|');
            array[pathindex] = isactive ? "true" : "false";

            for (int i = 0; i < array.Length; i++)
            {
                if (i == array.Length - 1)
                {
                    allFalse += array[i];
                }
                else
                {
                    allFalse = allFalse + array[i] + "|";
                }
            }
        }

        txt.text = allFalse;
    }

    /// <summary>
    /// Writes the single arrow data.
    /// </summary>
    /// <param name="t">T.</param>
    /// <param name="ang">Ang.</param>
    /// <param name="isactive">If set to <c>true</c> isactive.</param>
    void WriteSingleArrowData(Transform t, int ang, bool isactive, int pathindex)
    {
        Text txt = t.Find("Text").GetComponent<Text>();
        int result = ang;
        string allZeros = "";

        // When the text is empty, the other paths get "8". With pathNums 3, path 0 and angle 90,
        // this gives "2|8|8".
        if (txt.text == "")
        {
            for (int i = 0; i < pathNums; i++)
            {
                if (i == pathindex)
                {
                    if (result == 0) { allZeros += "1"; }
                    else if (result == 90) { allZeros += "2"; }
                    else if (result == 180) { allZeros += "3"; }
                    else if (result == 270) { allZeros += "4"; }

                    if (i != pathNums - 1)
                    {
                        allZeros += "|";
                    }
                }
                else
                {
                    allZeros += i == pathNums - 1 ? "8" : "8|";
                }
            }
        }
        else
        {
            string[] array = txt.text.Split('|');
            int angleCode = 0;
            if (result == 0) { angleCode = 1; }
            else if (result == 90) { angleCode = 2; }
            else if (result == 180) { angleCode = 3; }
            else if (result == 270) { angleCode = 4; }
            // Otherwise only this path's slot changes: it gets the angle code, or "8" when the
            // arrow is now hidden.
            array[pathindex] = isactive ? angleCode.ToString() : "8";

            for (int i = 0; i < array.Length; i++)
            {
                if (i == array.Length - 1)
                {
                    allZeros += array[i];
                }
                else
                {
                    allZeros = allZeros + array[i] + "|";
                }
            }
        }

        txt.text = allZeros;
    }

    /// <summary>
    /// Clicks the cell.
    /// </summary>
    /// <param name="cell">Cell.</param>
    void ClickCell(GameObject cell)
    {
        // if key == 5 ==> display icon
        if (Input.GetKey(KeyCode.Alpha5))
        {
            // Key 5 toggles the icon and records it for the selected path only.
            Transform mark = cell.transform.Find("icon");
            mark.gameObject.SetActive(!mark.gameObject.activeSelf);
            WriteSingleIconData(mark, mark.gameObject.activeSelf, curPathIndex);
        }

        // if key == 6 ==> display arrow
        if (Input.GetKey(KeyCode.Alpha6))
        {
            Transform mark = cell.transform.Find("arrow");
            // Key 6 cycles the arrow. A hidden arrow is shown at its current rotation, and a shown
            // one turns 90 degrees. A rotation that is not exactly 0, 90, 180 or 270 is reset to 0
            // and hidden.
            if (mark.gameObject.activeSelf)
            {
                if (mark.localEulerAngles.z == 0)
                {
                    mark.localEulerAngles = new Vector3(mark.localEulerAngles.x, mark.localEulerAngles.y, mark.localEulerAngles.z + 90);
                }
                else if (mark.localEulerAngles.z == 90)
                {
                    mark.localEulerAngles = new Vector3(mark.localEulerAngles.x, mark.localEulerAngles.y, mark.localEulerAngles.z + 90);
                }
                else if (mark.localEulerAngles.z == 180)
                {
                    mark.localEulerAngles = new Vector3(mark.localEulerAngles.x, mark.localEulerAngles.y, mark.localEulerAngles.z + 90);
                }
                else if (mark.localEulerAngles.z == 270)
                {
                    mark.localEulerAngles = new Vector3(mark.localEulerAngles.x, mark.localEulerAngles.y, mark.localEulerAngles.z + 90);
                }
                else
                {
                    mark.localEulerAngles = new Vector3(mark.localEulerAngles.x, mark.localEulerAngles.y, 0);
                    mark.gameObject.SetActive(false);
                }
            }
            else
            {
                mark.gameObject.SetActive(true);
            }

            // Only whole rotations of 0, 90, 180 and 270 map to the codes 1 to 4 in
            // WriteSingleArrowData.
            int angle = (int)(mark.transform.localEulerAngles.z);
            WriteSingleArrowData(mark, angle, mark.gameObject.activeSelf, curPathIndex);
        }

        // effective habitat
        if (!Input.GetKey(KeyCode.Alpha1) && !Input.GetKey(KeyCode.Alpha2) && !Input.GetKey(KeyCode.Alpha5) && !Input.GetKey(KeyCode.Alpha6))
        {
            // With none of keys 1, 2, 5 or 6 held, a plain click edits the loop start or the
            // reachable area.
            var tipTra = cell.transform.Find("tip");
            var indexTra = cell.transform.Find("index");
            var availableTra = cell.transform.Find("avaliable");
            var loopTra = cell.transform.Find("loopstart");

            // A visible step number means the cell is on the selected path, so the click toggles
            // that path's loop start.
            if (indexTra.gameObject.activeSelf)
            {
                loopTra.gameObject.SetActive(!loopTra.gameObject.activeSelf);

                if (loopTra.gameObject.activeSelf)
                {
                    //需要参考障碍物坐标和这条路径的坐标
                    Vector2 tarPos = GetLocation(cell);
                    // Each path has one loop point in _loopDic, keyed by path index. (-1,-1) means
                    // none, and LoopInPath saves it as it is.
                    if (_loopDic.ContainsKey(curPathIndex))
                    {
                        _loopDic[curPathIndex].X = (int)tarPos.x;
                        _loopDic[curPathIndex].Y = (int)tarPos.y;
                    }
                    else
                    {
                        SetPoint tempPoint = new SetPoint();
                        tempPoint.X = (int)tarPos.x;
                        tempPoint.Y = (int)tarPos.y;
                        _loopDic[curPathIndex] = tempPoint;
                    }
                }
                else
                {
                    if (_loopDic.ContainsKey(curPathIndex))
                    {
                        _loopDic[curPathIndex].X = -1;
                        _loopDic[curPathIndex].Y = -1;
                    }
                    else
                    {
                        SetPoint tempPoint = new SetPoint();
                        tempPoint.X = -1;
                        tempPoint.Y = -1;
                        _loopDic[curPathIndex] = tempPoint;
                    }
                }
            }
            else
            {
                var status = tipTra.gameObject.activeSelf;
                // A cell off the path toggles its "avaliable" marker. It also hides its loop start
                // and clears the selected path's loop point to (-1,-1).
                availableTra.gameObject.SetActive(!availableTra.gameObject.activeSelf);

                loopTra.gameObject.SetActive(false);
                SetPoint tempPoint = new SetPoint();
                tempPoint.X = -1;
                tempPoint.Y = -1;
                _loopDic[curPathIndex] = tempPoint;
            }
        }

        // edit target(obstacle)
        if (Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.Alpha2))
        {
            // Keys 1 and 2 toggle the obstacle marker "target" and set the area around it to the
            // same state.
            Transform target = cell.transform.Find("target");

            if (Input.GetKey(KeyCode.Alpha1))
            {
                target.gameObject.SetActive(!target.gameObject.activeSelf);
                UpdateSurrounding(cell, target.gameObject.activeSelf);
            }

            if (Input.GetKey(KeyCode.Alpha2))
            {
                target.gameObject.SetActive(!target.gameObject.activeSelf);
                UpdateSurrounding(cell, target.gameObject.activeSelf);
            }
        }


    }

    /// <summary>
    /// Gets the location.
    /// </summary>
    /// <returns>The location.</returns>
    /// <param name="cell">Cell.</param>
    Vector2 GetLocation(GameObject cell)
    {
        // Fields 0 and 1 are the grid coordinates; a field that does not parse gives 0.
        string[] array = GetCellStrArray(cell.transform);
        int.TryParse(array[0], out int resultX);
        int.TryParse(array[1], out int resultY);
        return new Vector2(resultX, resultY);
    }

    /// <summary>
    /// Updates the surrounding.
    /// </summary>
    /// <param name="cell">Cell.</param>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    void UpdateSurrounding(GameObject cell, bool isShow)
    {
        // Marks cells with x from target.x to target.x + 5 and y from target.y - 5 to target.y.
        // For target (2,7) that covers x 2 to 7 and y 2 to 7, and cells outside the grid are
        // simply not found.
        Vector2 target = GetLocation(cell);
        cells.ForEach((u) => 
        {
            Vector2 tempPos = GetLocation(u.gameObject);
            if ((target.x <= tempPos.x && tempPos.x <= target.x + 5) 
                && (tempPos.y <= target.y && target.y <= 5 + tempPos.y))
            {
                u.transform.Find("avaliable").gameObject.SetActive(isShow);
            }
        });
    }

    /// <summary>
    /// Compresses the data.
    /// </summary>
    List<Dictionary<Vector2, int>> CompressData(List<Dictionary<Vector2, int>> sorted)
    {
        //压缩的时候需要同理比较，因为可能不同路径的格子数不一样，最后去除的时候需要对比，得到最终数据
        //for display
        List<Dictionary<Vector2, int>> finall = new List<Dictionary<Vector2, int>>();
        // Each path's dictionary is read in the order its entries were added after sorting by step
        // number.
        for (int i = 0; i < sorted.Count; i++)
        {
            finall.Add(new Dictionary<Vector2, int>());
            List<KeyValuePair<Vector2, int>> tempValue = new List<KeyValuePair<Vector2, int>>();
            foreach (var kv in sorted[i])
            {
                tempValue.Add(kv);
            }

            for (int j = 0; j < tempValue.Count; j++)
            {
                //第一个点和最后一个点总是会被装进去
                if (j == 0 || j == tempValue.Count - 1)
                {
                    // The first and last points are always kept.
                    finall[i].Add(tempValue[j].Key, tempValue[j].Value);
                }
                else
                {
                    var lastPoint = tempValue[j - 1];
                    var curPoint = tempValue[j];
                    var nextPoint = tempValue[j + 1];

                    // A middle point is kept only where the step direction changes. For
                    // (0,0),(1,0),(2,0),(2,1), point (1,0) has steps (1,0) and (1,0) and is
                    // dropped, while (2,0) turns and is kept.
                    Vector2 lastVec = curPoint.Key - lastPoint.Key;
                    Vector2 nextVec = nextPoint.Key - curPoint.Key;

                    if (lastVec != nextVec)
                    {
                        finall[i].Add(tempValue[j].Key, tempValue[j].Value);
                    }
                }
            }
        }

        // A one-point path keeps its single point, since j = 0 is also the last index.
        return finall;
    }

    /// <summary>
    /// Arrows the index of the in path.
    /// </summary>
    /// <returns>The in path.</returns>
    /// <param name="pathIndex">Path index.</param>
    /// <param name="arrowX">Arrow x.</param>
    /// <param name="arrowY">Arrow y.</param>
    string ArrowInPath(int pathIndex, out int x, out int y)
    {
        //按照dir的方向去寻找在整个路径中index 为1的格子，也就是起点
        x = (int)_arrowDic[pathIndex + 1].localPosition.x;
        y = (int)_arrowDic[pathIndex + 1].localPosition.y;

        // The icon's z rotation becomes a direction code: 90 gives "0", 180 gives "2", 270 or -90
        // gives "1", and 0 gives "3". ReadAndInitPath maps these codes back to angles.
        int temp = (int)_arrowDic[pathIndex + 1].localEulerAngles.z;
        if (temp == 90) { return "0"; }
        else if (temp == 180) { return "2"; }
        else if (temp == -90 || temp == 270) { return "1"; }
        else if (temp == 0) { return "3"; }

        // Any other rotation gives an empty direction.
        return "";
    }

    /// <summary>
    /// Loops the index of the in path.
    /// </summary>
    /// <returns>The in path.</returns>
    /// <param name="pathIndex">Path index.</param>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    bool LoopInPath(int pathIndex, out int x, out int y)
    {
        // Returns the stored point, which may be (-1,-1) after a clear, or (-1,-1) and false when
        // the path never had one.
        if (_loopDic.ContainsKey(pathIndex))
        {
            x = _loopDic[pathIndex].X;
            y = _loopDic[pathIndex].Y;
            return true;
        }
        x = -1;
        y = -1;
        return false;
    }

    /// <summary>
    /// Icons the index of the in path.
    /// </summary>
    /// <returns>The in path.</returns>
    /// <param name="pathIndex">Path index.</param>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    void IconInPath(int pathIndex, out int x, out int y)
    {
        // Picks the first cell, in creation order, whose icon is on for this path; (-1,-1) means
        // none.
        for (int i = 0; i < cells.Count; i++)
        {
            //效果只能限于一条路径，也就是表格中的pName需要设置为：相同
            if (IsIcon(cells[i], pathIndex))
            {
                string[] array = GetCellStrArray(cells[i]);
                int.TryParse(array[0], out x);
                int.TryParse(array[1], out y);
                return;
            }
        }

        x = -1;
        y = -1;
    }

    /// <summary>
    /// Transs to json format.
    /// </summary>
    /// <returns>The to json format.</returns>
    string TransToJsonFormat()
    {
        MapJsonInfo mapInfo = new MapJsonInfo();
        
        Dictionary<Vector2, string> allPoint = new Dictionary<Vector2, string>();
        // Cells on any path have a "-" in their path field. Each cell's coordinates are unique, so
        // Add never meets a repeated key.
        for (int i = 0; i < cells.Count; i++)
        {
            string[] result = GetCellStrArray(cells[i]);
            int.TryParse(result[0], out int x);
            int.TryParse(result[1], out int y);

            if (result[4].Contains("-"))
            {
                allPoint.Add(new Vector2(x, y), result[4]);
            }
        }

        List<Dictionary<Vector2, int>> nonSort = new List<Dictionary<Vector2, int>>();
        for (int k = 0; k < pathNums; k++)
        {
            nonSort.Add(new Dictionary<Vector2, int>());
            foreach (var cell in allPoint)
            {
                // Slot k reads "k+1-n" for step n; a bare number splits into one part and is
                // skipped.
                string[] s1 = cell.Value.Split('|');
                string[] s2 = s1[k].Split('-');
                int index = 0;

                if (s2.Length == 2)
                {
                    int.TryParse(s2[1], out index);

                    nonSort[k].Add(cell.Key, index);
                }
            }

            // 先对路径数据进行排序
            nonSort[k] = nonSort[k].OrderBy(o => o.Value).ToDictionary(p => p.Key, o => o.Value);
        }

        // 对路径点进行压缩
        List<Dictionary<Vector2, int>> orderedPoints = CompressData(nonSort);

        // 将路径信息解析为MapJsonInfo信息
        List<MapPath> _list = new List<MapPath>();
        // 遍历多条路径
        for (int i = 0; i < orderedPoints.Count; i++)
        {
            // do {单条路径详细数据}
            MapPath tempPath = new MapPath();
            // Idx is renumbered from 0 over the kept points only; DecompressData numbers from 1
            // again when reading.
            tempPath.lstPathPoints = new List<PathPoint>();
            _list.Add(tempPath);
            int index = 0;

            foreach (var cell in orderedPoints[i])
            {
                // do {添加单个格子}
                PathPoint path = new PathPoint();
                path.X = (int)cell.Key.x;
                path.Y = (int)cell.Key.y;
                path.Idx = index;
                tempPath.lstPathPoints.Add(path);
                index++;
            }

            // do {添加拐弯}
            tempPath.dir = ArrowInPath(i, out tempPath.arrowX, out tempPath.arrowY);

            // do {添加起点方块}
            LoopInPath(i, out tempPath.loopX, out tempPath.loopY);

            // do {添加icon路径}
            IconInPath(i, out tempPath.iconX, out tempPath.iconY);
        }

        LitJson.JsonMapper.ToJson(_list);
        // 加入路径信息数组
        mapInfo.Path = LitJson.JsonMapper.ToJson(_list);

        // Obstacles are the cells whose "target" marker is showing.
        List<SetPoint> setPoint = new List<SetPoint>();
        cells.ForEach((u) => 
        {
            if (IsTarget(u.gameObject, out Vector2 result))
            {
                setPoint.Add(new SetPoint()
                {
                    X = (int)result.x,
                    Y = (int)result.y
                });
            }
                
        });

        // 加入障碍物信息
        mapInfo.SetPoints = LitJson.JsonMapper.ToJson(setPoint);
        // Path and SetPoints are JSON text placed inside the outer JSON as strings. Counts and
        // positions are stored as strings and parsed back in ReadTxtToTable.
        mapInfo.PathNum = pathNums.ToString();

        mapInfo.LevelName = LevelPanel.Find("LevelInput").GetComponent<InputField>().text;
        mapInfo.BgName = curBgName;
        mapInfo.MapX = X.ToString();
        mapInfo.MapY = Y.ToString();

        // Positions are local to each marker's parent.
        mapInfo.endPosX = fazhen.transform.localPosition.x.ToString();
        mapInfo.endPosY = fazhen.transform.localPosition.y.ToString();

        mapInfo.HpX = dragHp.transform.localPosition.x.ToString();
        mapInfo.HpY = dragHp.transform.localPosition.y.ToString();

        string result2 = LitJson.JsonMapper.ToJson(mapInfo);
        MapJsonInfo res2 = LitJson.JsonMapper.ToObject<MapJsonInfo>(result2);
        return result2;
    }

    /// <summary>
    /// Determines whether this instance is target the specified go.
    /// </summary>
    /// <returns><c>true</c> if this instance is target the specified go; otherwise, <c>false</c>.</returns>
    /// <param name="go">Go.</param>
    bool IsTarget(GameObject go, out Vector2 v)
    {
        // Returns a zero vector when the cell is not an obstacle.
        var result = go.transform.Find("target").gameObject.activeSelf;
        v = result ? GetLocation(go) : Vector2.zero;
        return result;
    }

    /// <summary>
    /// Save the specified fileName and information.
    /// </summary>
    /// <param name="fileName">File name.</param>
    /// <param name="information">Information.</param>
    public void Save(string fileName, string information)
    {
        string path = Application.dataPath + folder + fileName + ".json";
        // Empties an existing file or creates an empty one before the writer opens it.
        ClearTxt(path);
        using (StreamWriter sw = new StreamWriter(path))
        {
            sw.Write(information);
            sw.Close();
            sw.Dispose();
        }

        // The map list is rebuilt so the new file can be selected at once.
        InitDropDown();
        ConsoleTips.text = "输出成功" + System.DateTime.Now.ToString("t");
    }

    /// <summary>
    /// Clears the text.
    /// </summary>
    /// <param name="txtPath">Text path.</param>
    public void ClearTxt(string txtPath)
    {
        // OpenOrCreate then SetLength(0) leaves the file present and empty either way.
        FileStream fs = File.Open(txtPath, FileMode.OpenOrCreate, FileAccess.Write);
        fs.Seek(0, SeekOrigin.Begin);
        fs.SetLength(0);
        fs.Close();
    }

    /// <summary>
    /// Reads the file.
    /// </summary>
    void ReadFile(string fileName)
    {
        // The option text already includes ".json".
        string result = File.ReadAllText(Application.dataPath + folder + fileName, ASCIIEncoding.UTF8);

        MapJsonInfo mapInfo = LitJson.JsonMapper.ToObject<MapJsonInfo>(result);
        ReadTxtToTable(mapInfo);
        Debug.Log(result);
    }

    public static Vector3 Vector2Parse(string name)
    {
        // "(3, 4)" becomes "3, 4", then 3 and 4. int.Parse allows the leading space, but
        // non-integer parts throw FormatException. The Vector2 returns as a Vector3 with z = 0.
        name = name.Replace("(", "").Replace(")", "");
        string[] tempVector = name.Split(',');
        Vector2 vector2 = new Vector2(int.Parse(tempVector[0]), int.Parse(tempVector[1]));
        return vector2;
    }

    /// <summary>
    /// Reads the text to table.
    /// </summary>
    /// <param name="maps">Maps.</param>
    void ReadTxtToTable(MapJsonInfo maps)
    {
        // The nested JSON strings are turned back into lists here.
        List<SetPoint> lstCells = LitJson.JsonMapper.ToObject<List<SetPoint>>(maps.SetPoints);
        List<MapPath> lstPath = LitJson.JsonMapper.ToObject<List<MapPath>>(maps.Path);

        string levelname = maps.LevelName;
        string tempX = maps.MapX;
        string tempY = maps.MapY;

        // The hp marker moves only when both saved values parse.
        if (!string.IsNullOrEmpty(maps.HpX))
        {
            float tempx = 0, tempy = 0;
            if (float.TryParse(maps.HpX, out tempx) && float.TryParse(maps.HpY, out tempy))
            {
                dragHp.transform.localPosition = new Vector3(tempx, tempy, 0);
            }
        }

        if (!string.IsNullOrEmpty(maps.endPosX))
        {
            float tempx = 0, tempy = 0;
            // The end marker moves whenever endPosX is present; a value that fails to parse
            // becomes 0.
            float.TryParse(maps.endPosX, out tempx);float.TryParse(maps.endPosY, out tempy);

            fazhen.transform.localPosition = new Vector3(tempx, tempy, 0);
        }
        fazhen.gameObject.GetComponent<DragEvent>().onEndDrag = OnHpDragEnd;

        // XTxt and YTxt are the Text children of these input fields. OnClickCreateTableBtn reads
        // them and pathNum back, so they must be filled first.
        XTxt.transform.parent.GetComponent<InputField>().text = tempX;
        YTxt.transform.parent.GetComponent<InputField>().text = tempY;
        //手动加载路径数量
        pathNum.GetComponent<InputField>().text = maps.PathNum;
        int.TryParse(maps.PathNum, out pathNums);

        // Rebuilds the grid, path buttons and arrow icons from the loaded sizes; saved marks are
        // then put onto the new cells.
        OnClickCreateTableBtn();

        LevelPanel.Find("LevelInput").GetComponent<InputField>().text = levelname;
        curBgName = maps.BgName;
        // The saved name is matched with either extension. Setting value fires OnBgImageChange
        // when the index changes, and a later match replaces an earlier one.
        for (int i = 0; i < dBgDrop.options.Count; i++)
        {
            if (dBgDrop.options[i].text == curBgName + ".png" || dBgDrop.options[i].text == curBgName + ".jpg")
            {
                dBgDrop.value = i;
            }
        }
        Sprite tempSp = Resources.Load("UI/Texture/Battle2DMap/" + gameObject.name, typeof(Sprite)) as Sprite;
        // Obstacles are restored first, then the paths.
        ReadAndInitCell(lstCells);
        ReadAndInitPath(lstPath);

        // Re-selecting the first path redraws the display from the slots just written.
        if (pathBtns.Count > 0)
        {
            OnClickPathBtnCell(pathBtns[0].gameObject);
        }

        ConsoleTips.text = "读取成功" + System.DateTime.Now.ToString("t");
    }

    /// <summary>
    /// Reads the and init cell.
    /// </summary>
    /// <param name="lstCells">Lst cell.</param>
    void ReadAndInitCell(List<SetPoint> lstCells)
    {
        // Each cell is checked against every saved obstacle; a match shows its marker and its
        // surrounding area.
        for (int i = 0; i < cells.Count; i++)
        {
            for (int j = 0; j < lstCells.Count; j++)
            {
                Vector2 temp = GetLocation(cells[i].gameObject);
                if (temp.x == lstCells[j].X && temp.y == lstCells[j].Y)
                {
                    cells[i].Find("target").gameObject.SetActive(true);
                    UpdateSurrounding(cells[i].gameObject, true);
                }
            }
        }
    }

    /// <summary>
    /// Decompresses the data.
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="compressed">Compressed.</param>
    List<PathPoint> DecompressData(List<PathPoint> compressed)
    {
        //for display
        List<PathPoint> finall = new List<PathPoint>();
        // Indices restart at 1, matching the numbering OnEnterEvent gives when painting.
        int _idx = 1;
        for (int i = 0; i < compressed.Count; i++)
        {
            if (i == 0)
            {
                //压缩数据的时候第一位的idx=0
                compressed[i].Idx = _idx;
                finall.Add(compressed[i]);
                _idx++;
            }
            else
            {
                Vector2 lastPos = new Vector2(compressed[i - 1].X, compressed[i - 1].Y);
                Vector2 curPos = new Vector2(compressed[i].X, compressed[i].Y);

                Vector2 detVec = curPos - lastPos;

                Vector2 direction = detVec.normalized;
                float detX = direction.x;
                float detY = direction.y;

                // The segment length counts cells along one axis. From (0,0) to (3,0) the
                // direction is (1,0) and the length is 3, so (1,0) and (2,0) are filled in before
                // (3,0).
                int maxLength = (int)Math.Abs(detX == 0 ? detVec.y / detY : detVec.x / detX);

                for (int time = 0; time < maxLength - 1; time++)
                {
                    PathPoint _path = new PathPoint();
                    Vector2 tempPoint = (time + 1) * direction + lastPos;
                    _path.X = (int)tempPoint.x;
                    _path.Y = (int)tempPoint.y;
                    _path.Idx = _idx;
                    finall.Add(_path);
                    _idx++;
                }

                // Each kept point takes the next index after the filled cells, so step numbers
                // stay continuous.
                compressed[i].Idx = _idx;
                finall.Add(compressed[i]);
                _idx++;
            }
        }

        return finall;
    }

    /// <summary>
    /// Reads the and init path.
    /// </summary>
    /// <param name="lstPath">Lst path.</param>
    void ReadAndInitPath(List<MapPath> lstPath)
    {
        // Arrow icons go back to their defaults, then each loaded path moves its own icon.
        ResetArrow();
        for (int i = 0; i < lstPath.Count; i++)
        {
            string dir = lstPath[i].dir;
            int arrowX = lstPath[i].arrowX;
            int arrowY = lstPath[i].arrowY;
            int angle = 0;

            // Direction codes map back to angles, the reverse of ArrowInPath.
            if (dir == "0")
            {
                angle = 90;
            }
            else if (dir == "1")
            {
                angle = 270;
            }
            else if (dir == "2")
            {
                angle = 180;
            }
            else if (dir == "3")
            {
                angle = 0;
            }

            // _arrowDic only has keys 1 to 10, so there can be at most ten loaded paths.
            _arrowDic[i + 1].localPosition = new Vector3(arrowX, arrowY, 0);
            _arrowDic[i + 1].localEulerAngles = new Vector3(0, 0, angle);
        }

        for (int n = 0; n < lstPath.Count; n++)
        {
            // Each path is expanded back to every cell before being matched to the grid.
            List<PathPoint> lstPathPoints = DecompressData(lstPath[n].lstPathPoints);

            string dir = lstPath[n].dir;
            int arrowX = lstPath[n].arrowX;
            int arrowY = lstPath[n].arrowY;
            int iconX = lstPath[n].iconX;
            int iconY = lstPath[n].iconY;
            int loopX = lstPath[n].loopX;
            int loopY = lstPath[n].loopY;

            // 生成点
            SetPoint tempPoint = new SetPoint();
            // The loop point is stored even when it is (-1,-1).
            tempPoint.X = loopX;
            tempPoint.Y = loopY;
            _loopDic[n] = tempPoint;  

            for (int i = 0; i < cells.Count; i++)
            {
                Vector2 loc1 = GetLocation(cells[i].gameObject);

                // The saved arrow coordinates are compared with grid coordinates to pick the cell
                // that gets arrow data for path n.
                if (loc1.x == arrowX && loc1.y == arrowY)
                {
                    int angle = 0;

                    if (dir == "3")
                    {
                        angle = 0;
                    }
                    else if (dir == "0")
                    {
                        angle = 90;
                    }
                    else if (dir == "2")
                    {
                        angle = 180;
                    }
                    else if (dir == "1")
                    {
                        angle = 270;
                    }

                    WriteSingleArrowData(cells[i].Find("arrow"), angle, true, n);
                }

                // An icon point of (-1,-1) matches no cell, so no icon is written.
                if (loc1.x == iconX && loc1.y == iconY)
                {
                    WriteSingleIconData(cells[i].Find("icon"), true, n);
                }

                for (int j = 0; j < lstPathPoints.Count; j++)
                {
                    if (loc1.x == lstPathPoints[j].X && loc1.y == lstPathPoints[j].Y)
                    {
                        // Only path 0 sets visible marks and curPath, since the first path button
                        // is selected once loading ends.
                        if (n == 0)
                        {
                            var tipTran = cells[i].transform.Find("tip");
                            var indexTra = cells[i].transform.Find("index");

                            indexTra.GetComponent<Text>().text = lstPathPoints[j].Idx.ToString();
                            if (!indexTra.gameObject.activeSelf)
                            {
                                tipTran.gameObject.SetActive(true);
                                indexTra.gameObject.SetActive(true);

                                if (!curPath.Contains(cells[i].gameObject))
                                {
                                    curPath.Add(cells[i].gameObject);
                                }
                            }

                            // do {显示起始点 航标}
                            if (loc1.x == loopX && loc1.y == loopY)
                            {
                                cells[i].transform.Find("loopstart").gameObject.SetActive(true);
                            }
                            else
                            {
                                cells[i].transform.Find("loopstart").gameObject.SetActive(false);
                            }
                        }

                        var texttra = cells[i].transform.Find("Text");
                        Text txt = texttra.GetComponent<Text>();
                        // Every path writes its step into its own slot; for n = 1 and step 4, the
                        // slot becomes "2-4".
                        WriteSinglePathCell(cells[i].gameObject, lstPathPoints[j].Idx, n);
                    }
                }
            }
        }
    }
}
