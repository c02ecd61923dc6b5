/*
 * Reads one magic row from an exported XML table into typed values and gives MagicConfig its file
 * path, export_xml/magic.bytes. Parse converts each attribute to a string, int or float and keeps
 * it boxed in a private object field. It also copies the value into the inherited indexer under
 * the attribute name, and the public properties unbox those fields.
 */
using System;
using System.Globalization;
using LitJson;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;

public class MagicConfigItem : ConfigDataItemBase
{
    /// <summary>
    /// Getters unbox with an exact type cast, so each field must hold a boxed int, float or string
    /// matching its property. The int and float getters throw until Parse has run.
    /// </summary>
    private object _desc;
    public string desc => ((string)_desc);
    private object _cast_area_type;
    public int cast_area_type => ((int)_cast_area_type);
    private object _cast_area_param;
    public string cast_area_param => ((string)_cast_area_param);
    private object _goal;
    public int goal => ((int)_goal);
    private object _ai_goal;
    public int ai_goal => ((int)_ai_goal);
    private object _stage;
    public int stage => ((int)_stage);
    private object _goal_num;
    public int goal_num => ((int)_goal_num);
    private object _hurt_type;
    public int hurt_type => ((int)_hurt_type);
    private object _calculate_type;
    public int calculate_type => ((int)_calculate_type);
    private object _hurt_skill;
    public float hurt_skill => ((float)_hurt_skill);
    private object _hurt_num;
    public int hurt_num => ((int)_hurt_num);
    private object _hurt_base;
    public float hurt_base => ((float)_hurt_base);
    private object _hurt_add;
    public float hurt_add => ((float)_hurt_add);

    private object _status_id;
    public int status_id => ((int)_status_id);
    /// <summary>
    /// data_1 to data_6 and cast_area_param are stored as the unparsed attribute text, or as null
    /// when the attribute is absent.
    /// </summary>
    private object _data_1;
    public string data_1 => ((string)_data_1);
    private object _data_2;
    public string data_2 => ((string)_data_2);
    private object _data_3;
    public string data_3 => ((string)_data_3);
    private object _data_4;
    public string data_4 => ((string)_data_4);
    private object _data_5;
    public string data_5 => ((string)_data_5);
    private object _data_6;
    public string data_6 => ((string)_data_6);
    private object _status_pro;
    public int status_pro => ((int)_status_pro);


    private object _overlaybool;
    public int overlaybool => ((int)_overlaybool);
    public string key
    {
        get
        {
            return _key;
        }
    }
    /// <summary>
    /// A missing numeric attribute becomes 0 because Convert maps a null string to 0. Text such as
    /// "1.5" in an int column throws FormatException, leaving the fields read before it already
    /// set.
    /// </summary>
    public override void Parse(SecurityElement element)
    {
        _key = element.Attribute("key");
        this["key"] = _key;
        _desc = element.Attribute("desc");
        this["desc"] = _desc;
        _cast_area_type = Convert.ToInt32(element.Attribute("cast_area_type"));
        this["cast_area_type"] = _cast_area_type;
        _cast_area_param = element.Attribute("cast_area_param");
        this["cast_area_param"] = _cast_area_param;
        _goal = Convert.ToInt32(element.Attribute("goal"));
        this["goal"] = _goal;
        _ai_goal = Convert.ToInt32(element.Attribute("ai_goal"));
        this["ai_goal"] = _ai_goal;
        _stage = Convert.ToInt32(element.Attribute("stage"));
        this["stage"] = _stage;
        _goal_num = Convert.ToInt32(element.Attribute("goal_num"));
        this["goal_num"] = _goal_num;
        _hurt_type = Convert.ToInt32(element.Attribute("hurt_type"));
        this["hurt_type"] = _hurt_type;
        _calculate_type = Convert.ToInt32(element.Attribute("calculate_type"));
        this["calculate_type"] = _calculate_type;
        // Float columns parse with the invariant culture, so "0.5" means 0.5 on any device locale.
        // The (float) cast keeps the boxed type a float that the hurt_skill getter can unbox.
        _hurt_skill = (float)Convert.ToDouble(element.Attribute("hurt_skill"), CultureInfo.InvariantCulture);
        this["hurt_skill"] = _hurt_skill;
        _hurt_num = Convert.ToInt32(element.Attribute("hurt_num"));
        this["hurt_num"] = _hurt_num;
        _hurt_base = (float)Convert.ToDouble(element.Attribute("hurt_base"), CultureInfo.InvariantCulture);
        this["hurt_base"] = _hurt_base;
        _hurt_add = (float)Convert.ToDouble(element.Attribute("hurt_add"), CultureInfo.InvariantCulture);
        this["hurt_add"] = _hurt_add;
        _status_id = Convert.ToInt32(element.Attribute("status_id"));
        this["status_id"] = _status_id;
        _data_1 = element.Attribute("data_1");
        this["data_1"] = _data_1;
        _data_2 = element.Attribute("data_2");
        this["data_2"] = _data_2;
        _data_3 = element.Attribute("data_3");
        this["data_3"] = _data_3;
        _data_4 = element.Attribute("data_4");
        this["data_4"] = _data_4;
        _data_5 = element.Attribute("data_5");
        this["data_5"] = _data_5;
        _data_6 = element.Attribute("data_6");
        this["data_6"] = _data_6;
        _status_pro = Convert.ToInt32(element.Attribute("status_pro"));
        this["status_pro"] = _status_pro;
        // overlaybool is read as an int, so the table must hold digits such as 0 or 1; text like
        // "true" makes Convert.ToInt32 throw FormatException.
        _overlaybool = Convert.ToInt32(element.Attribute("overlaybool"));
        this["overlaybool"] = _overlaybool;
    }
}
/// <summary>
/// Only supplies the table's path through the inherited _fileName.
/// </summary>
public class MagicConfig : ConfigDataBase<MagicConfigItem>
{
    public MagicConfig()
    {
        _fileName = "export_xml/magic.bytes";
    }
}
