using System.Collections.Generic;

/// <summary>
/// A map of the flight-path editor (ExportConfigTool), as saved to MapJson/&lt;level&gt;.json with LitJson:
/// Path and SetPoints hold JSON texts of their own, the numbers are kept as strings.
/// </summary>
public class MapJsonInfo
{
    public string Path;
    public string SetPoints;
    public string PathNum;
    public string LevelName;
    public string BgName;
    public string MapX;
    public string MapY;
    public string endPosX;
    public string endPosY;
    public string HpX;
    public string HpY;
}

/// <summary>
/// One path of a map: its end and turning points, its arrow, its loop start and its icon cell (-1 when unset).
/// </summary>
public class MapPath
{
    public List<PathPoint> lstPathPoints;
    public string dir;
    public int arrowX;
    public int arrowY;
    public int loopX;
    public int loopY;
    public int iconX;
    public int iconY;
}

/// <summary>
/// A cell on a path and its place along it.
/// </summary>
public class PathPoint
{
    public int X;
    public int Y;
    public int Idx;
}

/// <summary>
/// A cell of the table: an obstacle, or a path's loop start.
/// </summary>
public class SetPoint
{
    public int X;
    public int Y;
}
