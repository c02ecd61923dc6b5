/*
 * Holds an INI file in memory as a map of sections to key/value pairs. Open parses the file,
 * GetOneSection and WriteValue read and change the dictionaries, and Close serializes every
 * section back to the path that Open stored. Open must come first, because it sets that path and
 * clears earlier contents.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// INI文件读写：Open读入整个文件(文件不存在时为空)，WriteValue改内存中的值，Close写回文件
/// </summary>
public class QuanoRia_INIParser
{
    private string filePath;
    private Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

    public void Open(string path)
    {
        filePath = path;
        sections.Clear();
        if (!File.Exists(path))
        {
            return;
        }
        // Lines before the first [section] header have no section and are skipped.
        Dictionary<string, string> section = null;
        foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
        {
            string line = raw.Trim();
            int eq = line.IndexOf('=');
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                // A repeated header reopens the same dictionary, so its keys merge.
                section = GetOrAddSection(line.Substring(1, line.Length - 2).Trim());
            }
            else if (section != null && eq > 0 && !line.StartsWith(";") && !line.StartsWith("#"))
            {
                // Only the first '=' splits the line, so "a = b=c" gives key a and value b=c. A
                // later duplicate key overwrites an earlier one, and comment or key-less lines are
                // ignored.
                section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
    }

    /// <summary>
    /// 某一节的全部键值，没有这一节时为null
    /// </summary>
    public Dictionary<string, string> GetOneSection(string name)
    {
        Dictionary<string, string> section;
        return sections.TryGetValue(name, out section) ? section : null;
    }

    public void WriteValue(string section, string key, string value)
    {
        GetOrAddSection(section)[key] = value;
    }

    public void Close()
    {
        // The output holds only parsed pairs, so comments, blank lines and original spacing are
        // lost. Lines end in \n, and the UTF-8 output has no BOM.
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, Dictionary<string, string>> section in sections)
        {
            sb.Append('[').Append(section.Key).Append("]\n");
            foreach (KeyValuePair<string, string> kvp in section.Value)
            {
                sb.Append(kvp.Key).Append('=').Append(kvp.Value).Append('\n');
            }
        }
        File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
    }

    private Dictionary<string, string> GetOrAddSection(string name)
    {
        Dictionary<string, string> section = GetOneSection(name);
        if (section == null)
        {
            section = new Dictionary<string, string>();
            sections.Add(name, section);
        }
        return section;
    }
}
