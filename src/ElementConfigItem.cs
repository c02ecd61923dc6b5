using System.Collections;
using System.Security;

/// <summary>
/// One row of the element table: the key and every attribute, kept as strings under their names.
/// </summary>
public class ElementConfigItem : ConfigDataItemBase
{
    public override void Parse(SecurityElement element)
    {
        _key = element.Attribute("key");
        foreach (DictionaryEntry attr in element.Attributes)
        {
            string name = (string)attr.Key;
            this[name] = element.Attribute(name);
        }
    }
}
