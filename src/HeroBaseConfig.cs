/*
 * Turns one hero row of an exported XML table into typed values and gives HeroBaseConfig the file
 * to read them from. Parse takes each attribute from a SecurityElement and converts it to a
 * string, int or float. It keeps the value in a private object field and also writes it through
 * the inherited string indexer under the same attribute name, so a row can be read through
 * properties or by name. Each property then unboxes its field.
 */
using System;
using System.Globalization;
using LitJson;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
public class HeroBaseConfigItem : ConfigDataItemBase
{
    /// <summary>
    /// Fields are typed object and each getter unboxes with an exact cast, so before Parse runs the
    /// int and float properties throw NullReferenceException while the string ones return null.
    /// </summary>
    private	object _name;
    public string name => ((string)_name);
    private	object _isopen;
    public int isopen => ((int)_isopen);
    private	object _multiplex_heroid;
    public int multiplex_heroid => ((int)_multiplex_heroid);
    private	object _mode1;
    public int mode1 => ((int)_mode1);
    private	object _mode2;
    public int mode2 => ((int)_mode2);
    private	object _desc;
    public string desc => ((string)_desc);
    private	object _scale;
    public float scale => ((float)_scale);
    private	object _scale2;
    public float scale2 => ((float)_scale2);
    private	object _state;
    public int state => ((int)_state);
    private	object _prop_type;
    public int prop_type => ((int)_prop_type);
    private	object _ta_type;
    public int ta_type => ((int)_ta_type);
    private	object _hero_prop;
    public int hero_prop => ((int)_hero_prop);
    private	object _sex;
    public int sex => ((int)_sex);
    private	object _move_speed;
    public float move_speed => ((float)_move_speed);
    private	object _attack_speed;
    public float attack_speed => ((float)_attack_speed);
    private	object _avatar;
    public string avatar => ((string)_avatar);
    private	object _original_painting;
    public string original_painting => ((string)_original_painting);
    private	object _skill_0;
    public int skill_0 => ((int)_skill_0);
    private	object _skill_1;
    public int skill_1 => ((int)_skill_1);
    private	object _skill_2;
    public int skill_2 => ((int)_skill_2);
    private	object _skill2_grade;
    public int skill2_grade => ((int)_skill2_grade);
    private	object _skill_3;
    public int skill_3 => ((int)_skill_3);
    private	object _skill3_grade;
    public int skill3_grade => ((int)_skill3_grade);
    private	object _skill_4;
    public int skill_4 => ((int)_skill_4);
    private	object _skill4_grade;
    public int skill4_grade => ((int)_skill4_grade);
    private	object _speak_1;
    public string speak_1 => ((string)_speak_1);
    private	object _speak_2;
    public string speak_2 => ((string)_speak_2);
    private	object _speak_3;
    public string speak_3 => ((string)_speak_3);
    private	object _BattleScore_Weight;
    public float BattleScore_Weight => ((float)_BattleScore_Weight);
    /// <summary>
    /// Exposes the inherited _key, which Parse fills from the key attribute and leaves as a raw
    /// string.
    /// </summary>
    public string key
    {
        get
        {
            return this._key;
        }
    }
    /// <summary>
    /// Expects one element whose attribute names match the indexer keys. SecurityElement.Attribute
    /// gives null for an absent attribute, so string fields stay null and Convert turns null into 0
    /// for int and float fields. Only malformed numbers throw, with a FormatException.
    /// </summary>
    public override void Parse(SecurityElement element)
    {
        this._key = element.Attribute("key");
        // The indexer gets the same object the field holds, so code that knows only the column
        // name reads the same value the property unboxes.
        this["key"] = this._key;
        this._name = element.Attribute("name");
        this["name"] = this._name;
        // Convert.ToInt32 needs whole-number text: "3" gives 3, while "3.0" or an empty string
        // throws FormatException.
        this._isopen = Convert.ToInt32(element.Attribute("isopen"));
        this["isopen"] = this._isopen;
        this._multiplex_heroid = Convert.ToInt32(element.Attribute("multiplex_heroid"));
        this["multiplex_heroid"] = this._multiplex_heroid;
        this._mode1 = Convert.ToInt32(element.Attribute("mode1"));
        this["mode1"] = this._mode1;
        this._mode2 = Convert.ToInt32(element.Attribute("mode2"));
        this["mode2"] = this._mode2;
        this._desc = element.Attribute("desc");
        this["desc"] = this._desc;
        // The invariant culture makes "0.75" read as 0.75 even where the device locale uses a
        // decimal comma. The (float) cast matters because the field must box a float: the scale
        // getter unboxes with (float) and would throw InvalidCastException on a boxed double.
        this._scale = (float)Convert.ToDouble(element.Attribute("scale"), CultureInfo.InvariantCulture);
        this["scale"] = this._scale;
        this._scale2 = (float)Convert.ToDouble(element.Attribute("scale2"), CultureInfo.InvariantCulture);
        this["scale2"] = this._scale2;
        this._state = Convert.ToInt32(element.Attribute("state"));
        this["state"] = this._state;
        this._prop_type = Convert.ToInt32(element.Attribute("prop_type"));
        this["prop_type"] = this._prop_type;
        this._ta_type = Convert.ToInt32(element.Attribute("ta_type"));
        this["ta_type"] = this._ta_type;
        this._hero_prop = Convert.ToInt32(element.Attribute("hero_prop"));
        this["hero_prop"] = this._hero_prop;
        this._sex = Convert.ToInt32(element.Attribute("sex"));
        this["sex"] = this._sex;
        this._move_speed = (float)Convert.ToDouble(element.Attribute("move_speed"), CultureInfo.InvariantCulture);
        this["move_speed"] = this._move_speed;
        this._attack_speed = (float)Convert.ToDouble(element.Attribute("attack_speed"), CultureInfo.InvariantCulture);
        this["attack_speed"] = this._attack_speed;
        this._avatar = element.Attribute("avatar");
        this["avatar"] = this._avatar;
        this._original_painting = element.Attribute("original_painting");
        this["original_painting"] = this._original_painting;
        this._skill_0 = Convert.ToInt32(element.Attribute("skill_0"));
        this["skill_0"] = this._skill_0;
        this._skill_1 = Convert.ToInt32(element.Attribute("skill_1"));
        this["skill_1"] = this._skill_1;
        this._skill_2 = Convert.ToInt32(element.Attribute("skill_2"));
        this["skill_2"] = this._skill_2;
        this._skill2_grade = Convert.ToInt32(element.Attribute("skill2_grade"));
        this["skill2_grade"] = this._skill2_grade;
        this._skill_3 = Convert.ToInt32(element.Attribute("skill_3"));
        this["skill_3"] = this._skill_3;
        this._skill3_grade = Convert.ToInt32(element.Attribute("skill3_grade"));
        this["skill3_grade"] = this._skill3_grade;
        this._skill_4 = Convert.ToInt32(element.Attribute("skill_4"));
        this["skill_4"] = this._skill_4;
        this._skill4_grade = Convert.ToInt32(element.Attribute("skill4_grade"));
        this["skill4_grade"] = this._skill4_grade;
        this._speak_1 = element.Attribute("speak_1");
        this["speak_1"] = this._speak_1;
        this._speak_2 = element.Attribute("speak_2");
        this["speak_2"] = this._speak_2;
        this._speak_3 = element.Attribute("speak_3");
        this["speak_3"] = this._speak_3;
        this._BattleScore_Weight = (float)Convert.ToDouble(element.Attribute("BattleScore_Weight"), CultureInfo.InvariantCulture);
        this["BattleScore_Weight"] = this._BattleScore_Weight;
    }
}
/// <summary>
/// Supplies the exported file path, held in the inherited _fileName, for HeroBaseConfigItem rows.
/// </summary>
public class HeroBaseConfig : ConfigDataBase<HeroBaseConfigItem>
{
    public HeroBaseConfig()
    {
        _fileName = "export_xml/hero_base_config.bytes";
    }
}
