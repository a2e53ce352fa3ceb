/*
 * Reads LINQ to XML elements, returning a flag or an empty string instead of null when nothing
 * matches.
 */
using System.Xml.Linq;

namespace PRIDAZO.AlnoRo.Library
{
  public class XMLController
  {
    /// <summary>
    /// True when at least one descendant named tagName has a non-empty Value, which includes the
    /// text of nested elements.
    /// </summary>
    public bool CheckXmlTag(XElement elem, XName tagName)
    {
      int num = 0;
      bool flag = false;
      foreach (XElement descendant in elem.Descendants(tagName))
      {
        if (descendant.Value.Length > 0)
          ++num;
      }
      if (num > 0)
        flag = true;
      return flag;
    }

    /// <summary>
    /// Keeps the last non-empty match, so later descendants override earlier ones; empty string if
    /// none.
    /// </summary>
    public string GetXmlTagData(XElement elem, XName tagName)
    {
      string str = "";
      foreach (XElement descendant in elem.Descendants(tagName))
      {
        string val = descendant.Value;
        if (val.Length > 0)
          str = val;
      }
      return str;
    }

    /// <summary>
    /// Searches only attributes on elem itself; the first match wins, empty string if absent.
    /// </summary>
    public string GetXmlTagAttribute(XElement elem, XName attrName)
    {
      string str = "";
      foreach (XAttribute attribute in elem.Attributes())
      {
        if (attribute.Name == attrName)
        {
          str = attribute.Value;
          break;
        }
      }
      return str;
    }
  }
}
