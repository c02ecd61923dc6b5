using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// One row of a config table. Parse fills it from the row's element and mirrors each value under its
/// column name, so this["name"] gives what the typed property gives.
/// </summary>
public class ConfigDataItemBase
{
    protected string _key;
    private Dictionary<string, object> _values = new Dictionary<string, object>();

    /// <summary>
    /// A column that the row does not hold gives null.
    /// </summary>
    public object this[string name]
    {
        get
        {
            object value;
            _values.TryGetValue(name, out value);
            return value;
        }
        set
        {
            _values[name] = value;
        }
    }

    public virtual void Parse(SecurityElement element)
    {
    }
}

/// <summary>
/// A config table exported as XML: one element per row under the root, one attribute per column.
/// The file is read from Application.streamingAssetsPath + "/" + _fileName on the first lookup, since
/// the derived constructors set _fileName after this one has run.
/// </summary>
public class ConfigDataBase<T> where T : ConfigDataItemBase, new()
{
    protected string _fileName;
    private Dictionary<string, T> _items;

    /// <summary>
    /// The row with this key, or null when the table has none.
    /// </summary>
    public T GetItem(string key)
    {
        if (_items == null)
        {
            Load();
        }
        T item;
        _items.TryGetValue(key, out item);
        return item;
    }

    private void Load()
    {
        Dictionary<string, T> items = new Dictionary<string, T>();
        XDocument doc = XDocument.Load(Path.Combine(Application.streamingAssetsPath, _fileName));
        foreach (XElement row in doc.Root.Elements())
        {
            // SecurityElement keeps attribute values escaped; Attribute() unescapes them.
            SecurityElement element = new SecurityElement(row.Name.LocalName);
            foreach (XAttribute attr in row.Attributes())
            {
                element.AddAttribute(attr.Name.LocalName, SecurityElement.Escape(attr.Value));
            }
            T item = new T();
            item.Parse(element);
            items[element.Attribute("key")] = item;
        }
        _items = items;
    }
}
