using System.Xml;

/// <summary>
/// Reads attributes of the story XML nodes.
/// </summary>
public class XMLManager
{
    public static string GetStr(XmlNode pNode, string pName, string pDefault = "")
    {
        if (pNode == null || pNode.Attributes == null)
        {
            return pDefault;
        }
        // The attribute indexer gives null when the name is absent, which returns pDefault.
        XmlAttribute attr = pNode.Attributes[pName];
        return attr != null ? attr.Value : pDefault;
    }

    public static int GetInt(XmlNode pNode, string pName, int pDefault = 0)
    {
        int value;
        // The default here is null, so a missing or non-numeric attribute fails TryParse and
        // returns pDefault.
        if (int.TryParse(GetStr(pNode, pName, null), out value))
        {
            return value;
        }
        return pDefault;
    }
}
