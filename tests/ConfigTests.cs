/*
 * Checks that the config table classes read rows from XML files in export_xml/ under the
 * streaming-assets folder, by key and by column name. Each test points
 * Application.streamingAssetsPath at one of two places: the shipped copies beside the test
 * binaries, or a fresh temp folder that WriteTemp fills with one hand-written row. Dispose
 * restores the path and the culture and deletes any temp folder.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The tables read export_xml/ under Application.streamingAssetsPath; the shipped files are copied beside the tests.</summary>
public class ConfigTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body reassigns the path, so this holds the
    /// earlier global value for Dispose to put back.
    /// </summary>
    readonly string m_OldPath = Application.streamingAssetsPath;
    readonly CultureInfo m_OldCulture = CultureInfo.CurrentCulture;
    string m_Temp;

    public ConfigTests() { Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets"); }

    public void Dispose()
    {
        Application.streamingAssetsPath = m_OldPath;
        CultureInfo.CurrentCulture = m_OldCulture;
        if (m_Temp != null) Directory.Delete(m_Temp, true);
    }

    void WriteTemp(string file, string row)
    {
        // Replaces the path set by the constructor, so table objects created after this call read
        // only the written file. The GUID-named folder keeps repeated or parallel runs apart.
        m_Temp = Application.streamingAssetsPath = Path.Combine(Path.GetTempPath(), "config_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(m_Temp, "export_xml"));
        // The row is wrapped in a root element, so the file is one XML document holding a single
        // item.
        File.WriteAllText(Path.Combine(m_Temp, "export_xml", file), "<root>" + row + "</root>");
    }

    [Fact]
    public void ShippedTablesGiveRowsByKey()
    {
        // a device whose decimal separator is a comma reads the tables' decimal points alike
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // GetItem takes the key as a string, and the indexer reads any column by its name, the key
        // column included.
        HeroBaseConfigItem hero = new HeroBaseConfig().GetItem("1002");
        Assert.Equal("Wing", hero.name);
        Assert.Equal(1001, hero.multiplex_heroid);
        Assert.Equal(6f, hero.move_speed);
        Assert.Equal(1.2f, hero["BattleScore_Weight"]);
        Assert.Equal("1002", hero["key"]);
        MagicConfigItem magic = new MagicConfig().GetItem("100111");
        Assert.Equal(12.5f, magic.hurt_add);
        Assert.Equal(3, magic["goal_num"]);
        Assert.Equal("100,200", magic.cast_area_param);
        SkillBaseConfigItem skill = new SkillBaseConfig().GetItem("10012");
        Assert.Equal(15000, skill.cooling);
        Assert.Equal("Shield", skill["name"]);
        ElementConfig element = new ElementConfig();
        Assert.Equal("Ice", element.GetItem("ice")["name"]);
        // An unknown key gives null rather than throwing, and so does an unknown column name on a
        // found row.
        Assert.Null(element.GetItem("wind"));
        Assert.Null(element.GetItem("ice")["colour"]);
    }

    [Fact]
    public void MissingAttributesGiveNullAndZero()
    {
        WriteTemp("skill_base.bytes", "<item key=\"7\" desc=\"a &amp; b\" />");
        SkillBaseConfigItem skill = new SkillBaseConfig().GetItem("7");
        // &amp; in the attribute reaches desc as a plain &, so attribute values arrive
        // XML-unescaped.
        Assert.Equal("a & b", skill.desc);
        Assert.Null(skill.name);
        Assert.Null(skill["scope"]);
        // Absent numeric columns read as zero and absent text columns as null, through both the
        // field and the indexer.
        Assert.Equal(0, skill.cooling);
        Assert.Equal(0f, skill.view);
        Assert.Equal(0, skill["goal"]);
    }

    [Fact]
    public void TextInNumberColumnThrows()
    {
        WriteTemp("hero_base_config.bytes", "<item key=\"1\" isopen=\"yes\" />");
        // A non-numeric value in a numeric column raises FormatException somewhere inside building
        // the table or looking up the row.
        Assert.Throws<FormatException>(() => new HeroBaseConfig().GetItem("1"));
    }
}
