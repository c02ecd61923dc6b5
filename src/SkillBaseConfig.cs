/*
 * Converts one skill row from an exported XML table into typed values and points SkillBaseConfig
 * at export_xml/skill_base.bytes. Parse reads each attribute of a SecurityElement and converts the
 * int and float columns. It stores every value in a private object field and again through the
 * inherited string indexer, keyed by the attribute name. Properties expose the fields by unboxing,
 * so their declared types and the conversions in Parse have to agree.
 */
using System;
using System.Globalization;
using LitJson;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
public class SkillBaseConfigItem : ConfigDataItemBase
{
    /// <summary>
    /// An int or float getter read before Parse unboxes null and throws NullReferenceException;
    /// string getters return null instead.
    /// </summary>
    private	object _name;
    public string name => ((string)_name);
    private	object _desc;
    public string desc => ((string)_desc);
    private	object _view;
    public float view => ((float)_view);
    private	object _goal;
    public int goal => ((int)_goal);
    private	object _ai_goal;
    public int ai_goal => ((int)_ai_goal);
    private	object _goal_need;
    public int goal_need => ((int)_goal_need);
    /// <summary>
    /// scope, cast_area_param, moment and conjure_time are kept as the raw attribute text; this
    /// class does not split or convert them.
    /// </summary>
    private	object _scope;
    public string scope => ((string)_scope);
    private	object _cast_area_type;
    public int cast_area_type => ((int)_cast_area_type);
    private	object _cast_area_param;
    public string cast_area_param => ((string)_cast_area_param);
    private	object _area_action_type;
    public int area_action_type => ((int)_area_action_type);
    private	object _area_action_time;
    public int area_action_time => ((int)_area_action_time);
    private	object _cooling;
    public int cooling => ((int)_cooling);
    private	object _trigger_type;
    public int trigger_type => ((int)_trigger_type);
    private	object _stop;
    public int stop => ((int)_stop);
    private	object _hp_need;
    public int hp_need => ((int)_hp_need);
    private	object _delay;
    public int delay => ((int)_delay);
    private	object _action;
    public float action => ((float)_action);
    private	object _effect_1;
    public int effect_1 => ((int)_effect_1);
    private	object _effect_2;
    public int effect_2 => ((int)_effect_2);
    private	object _effect_3;
    public int effect_3 => ((int)_effect_3);
    private	object _effect_4;
    public int effect_4 => ((int)_effect_4);
    private	object _effect_5;
    public int effect_5 => ((int)_effect_5);
    private	object _effect_6;
    public int effect_6 => ((int)_effect_6);
    private	object _move;
    public int move => ((int)_move);
    private	object _add_skill;
    public int add_skill => ((int)_add_skill);
    private	object _skill_pro;
    public int skill_pro => ((int)_skill_pro);
    private	object _moment;
    public string moment => ((string)_moment);
    private	object _conjure_time;
    public string conjure_time => ((string)_conjure_time);
    /// <summary>
    /// Returns the inherited _key, filled from the key attribute as an unconverted string.
    /// </summary>
    public string key
    {
        get
        {
            return this._key;
        }
    }
    /// <summary>
    /// Conversions run in attribute order with no try/catch, so a malformed number throws and
    /// leaves earlier fields of this item set and later ones null. An absent attribute is not an
    /// error: Convert yields 0 for number columns, and string columns stay null.
    /// </summary>
    public override void Parse(SecurityElement element)
    {
        this._key = element.Attribute("key");
        // Each value goes to the indexer as the same object the field holds, so name-based lookups
        // and properties see identical values.
        this["key"] = this._key;
        this._name = element.Attribute("name");
        this["name"] = this._name;
        this._desc = element.Attribute("desc");
        this["desc"] = this._desc;
        // view is parsed with the invariant culture, so "2.5" is 2.5 whatever the device locale.
        // The (float) cast is needed because the view getter unboxes a float and would throw
        // InvalidCastException on a boxed double.
        this._view = (float)Convert.ToDouble(element.Attribute("view"), CultureInfo.InvariantCulture);
        this["view"] = this._view;
        this._goal = Convert.ToInt32(element.Attribute("goal"));
        this["goal"] = this._goal;
        this._ai_goal = Convert.ToInt32(element.Attribute("ai_goal"));
        this["ai_goal"] = this._ai_goal;
        this._goal_need = Convert.ToInt32(element.Attribute("goal_need"));
        this["goal_need"] = this._goal_need;
        this._scope = element.Attribute("scope");
        this["scope"] = this._scope;
        this._cast_area_type = Convert.ToInt32(element.Attribute("cast_area_type"));
        this["cast_area_type"] = this._cast_area_type;
        this._cast_area_param = element.Attribute("cast_area_param");
        this["cast_area_param"] = this._cast_area_param;
        this._area_action_type = Convert.ToInt32(element.Attribute("area_action_type"));
        this["area_action_type"] = this._area_action_type;
        this._area_action_time = Convert.ToInt32(element.Attribute("area_action_time"));
        this["area_action_time"] = this._area_action_time;
        // Integer columns accept only whole-number text: "30" gives 30, but a value exported as
        // "1.5" throws FormatException rather than rounding.
        this._cooling = Convert.ToInt32(element.Attribute("cooling"));
        this["cooling"] = this._cooling;
        this._trigger_type = Convert.ToInt32(element.Attribute("trigger_type"));
        this["trigger_type"] = this._trigger_type;
        this._stop = Convert.ToInt32(element.Attribute("stop"));
        this["stop"] = this._stop;
        this._hp_need = Convert.ToInt32(element.Attribute("hp_need"));
        this["hp_need"] = this._hp_need;
        this._delay = Convert.ToInt32(element.Attribute("delay"));
        this["delay"] = this._delay;
        // action is the second float column and follows the same invariant-culture parse and float
        // boxing as view.
        this._action = (float)Convert.ToDouble(element.Attribute("action"), CultureInfo.InvariantCulture);
        this["action"] = this._action;
        this._effect_1 = Convert.ToInt32(element.Attribute("effect_1"));
        this["effect_1"] = this._effect_1;
        this._effect_2 = Convert.ToInt32(element.Attribute("effect_2"));
        this["effect_2"] = this._effect_2;
        this._effect_3 = Convert.ToInt32(element.Attribute("effect_3"));
        this["effect_3"] = this._effect_3;
        this._effect_4 = Convert.ToInt32(element.Attribute("effect_4"));
        this["effect_4"] = this._effect_4;
        this._effect_5 = Convert.ToInt32(element.Attribute("effect_5"));
        this["effect_5"] = this._effect_5;
        this._effect_6 = Convert.ToInt32(element.Attribute("effect_6"));
        this["effect_6"] = this._effect_6;
        this._move = Convert.ToInt32(element.Attribute("move"));
        this["move"] = this._move;
        this._add_skill = Convert.ToInt32(element.Attribute("add_skill"));
        this["add_skill"] = this._add_skill;
        this._skill_pro = Convert.ToInt32(element.Attribute("skill_pro"));
        this["skill_pro"] = this._skill_pro;
        this._moment = element.Attribute("moment");
        this["moment"] = this._moment;
        this._conjure_time = element.Attribute("conjure_time");
        this["conjure_time"] = this._conjure_time;
    }
}
/// <summary>
/// Sets the inherited _fileName to the skill table's exported path when constructed.
/// </summary>
public class SkillBaseConfig : ConfigDataBase<SkillBaseConfigItem>
{
    public SkillBaseConfig()
    {
        _fileName = "export_xml/skill_base.bytes";
    }
}
