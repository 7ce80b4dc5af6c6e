/*
 * Reads single values from an XML file at a fixed resource path. One node's text selects which
 * group of nodes to search, and the first node whose named attribute equals the key supplies the
 * result.
 */
using System.Xml;
using UnityEngine;

internal static class XmlConfigReader
{
    public static bool SaveFileExists()
    {
        return System.IO.File.Exists(ResourceStrings.DecodeString(-1506120333));
    }

    public static string LookupXmlValue(string key)
    {
        // A missing file, like a key with no match, logs an error and returns null.
        if (!XmlConfigReader.SaveFileExists())
        {
            Debug.LogError(ResourceStrings.DecodeString(-1506120343));
            return null;
        }
        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver, external resources referenced by the document are not fetched during
        // Load.
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(ResourceStrings.DecodeString(-1506120333));
        // If this node is absent, SelectSingleNode returns null and reading InnerText throws.
        string innerText = xmlDocument.SelectSingleNode(ResourceStrings.DecodeString(-1506120207)).InnerText;
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes(ResourceStrings.DecodeString(-1506120234) + innerText + ResourceStrings.DecodeString(-1506120249));
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            if (xmlNodeList[i].Attributes[ResourceStrings.DecodeString(-1506120248)].Value == key)
            {
                return xmlNodeList[i].InnerText;
            }
        }
        Debug.LogError(ResourceStrings.DecodeString(-1506120259));
        return null;
    }
}
