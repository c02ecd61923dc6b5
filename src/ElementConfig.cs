/*
 * Sets the inherited _fileName so this ConfigDataBase reads export_xml/element_config.bytes.
 */
using LitJson;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;

public class ElementConfig : ConfigDataBase<ElementConfigItem>
{
    public ElementConfig()
    {
        _fileName = "export_xml/element_config.bytes";
    }
}
