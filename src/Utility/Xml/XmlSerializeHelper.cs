/*
 * Turns an XML string into an object of type T. The root element's children are first read into a
 * nested dictionary, which is then copied onto T's public properties by name, ignoring case. Leaf
 * elements become their text, and elements with element children become inner dictionaries that
 * fill a new instance of the matching property's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace Jalrano.WXWork.Utility.Xml
{
    public class XmlSerializeHelper
    {
        public static T XMLToObject<T>(string xml) where T : new()
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(xml);
            XmlNode node = xd.DocumentElement;
            Dictionary<string, object> dic = new Dictionary<string, object>();
            foreach (XmlNode n in node.ChildNodes)
            {
                // Dictionary.Add throws on a repeated element name, so two sibling elements with
                // the same name make the whole call fail.
                dic.Add(n.Name, GetValue(n));
            }
            return DicToObject<T>(dic);
        }

        private static object GetValue(XmlNode node)
        {
            if (node.HasChildNodes)
            {
                // A single text or CDATA child marks a leaf, so an Id element holding 1 yields
                // "1", while an Info element wrapping that Id yields a dictionary with the key Id.
                if (node.ChildNodes.Count == 1 && node.ChildNodes[0].NodeType != XmlNodeType.Element)
                {
                    return node.InnerText;
                }
                else
                {
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (XmlNode n in node.ChildNodes)
                    {
                        dic.Add(n.Name, GetValue(n));
                    }

                    return dic;
                }
            }
            else
                return node.InnerText;
        }

        private static T DicToObject<T>(Dictionary<string, object> dic) where T : new()
        {
            T md = new T();
            DicToObject(md, dic);
            return md;
        }

        private static void DicToObject(object md, IDictionary dic)
        {
            foreach (object key in dic.Keys)
            {
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
                try
                {
                    // A key with no matching property makes GetProperty return null, and leaf
                    // values are strings, so an unmatched key or a property that cannot take a
                    // string throws and is skipped by the catch, leaving that property at its
                    // default.
                    object value = dic[key];

                    if (value is IDictionary)
                    {
                        object vmd = Activator.CreateInstance(md.GetType().GetProperty(key?.ToString() ?? "", flags).PropertyType);
                        DicToObject(vmd, (value as IDictionary));
                        md.GetType().GetProperty(key?.ToString() ?? "", flags).SetValue(md, vmd, null);
                    }

                    else
                        md.GetType().GetProperty(key?.ToString() ?? "", flags).SetValue(md, value, null);
                }
                catch (Exception)
                {

                }
            }
        }

    }
}
