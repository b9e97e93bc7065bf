/*
 * Exports a registry key tree into an XmlDocument, and copies one key tree into another.
 * SaveRegKeyAsXML recurses into subkeys before writing a key's own element, so every key becomes a
 * sibling under the same root. Each key element holds its name attribute and one child per value,
 * filled by AddNameValueNode. CopyRegistry walks the tree depth-first and writes each value with
 * its original kind.
 */
using Microsoft.Win32;
using System.Xml;

namespace Quadarix.Shared.Registry.CF
{
    public static class RegistryUtils
    {
        public static XmlDocument SaveRegKeyAsXML(string rootNodeName, RegistryKey subKey)
        {
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(LegacyHelpers.DecodeBase64Unicode(""));

            // Every exported key element, at any depth, is appended under this one node.
            XmlNode rootNode = doc.DocumentElement;

            SaveRegKeyAsXML(doc, rootNode, subKey);

            return doc;
        }

        public static void SaveRegKeyAsXML(XmlDocument doc, XmlNode rootNode, RegistryKey subKey)
        {
            foreach (string name in subKey.GetSubKeyNames())
            {
                // Recursing first puts each descendant's element ahead of this key's element.
                SaveRegKeyAsXML(doc, rootNode, subKey.OpenSubKey(name));
            }

            XmlNode regKey = doc.CreateElement(LegacyHelpers.DecodeBase64Unicode(""));
            rootNode.AppendChild(regKey);

            XmlAttribute xmlAttribute = doc.CreateAttribute(LegacyHelpers.DecodeBase64Unicode(""));
            // Name is the key's full path, which keeps the flat sibling elements distinguishable.
            xmlAttribute.Value = subKey.Name;
            regKey.Attributes.Append(xmlAttribute);

            XmlNode regValues = doc.CreateElement(LegacyHelpers.DecodeBase64Unicode(""));
            regKey.AppendChild(regValues);

            foreach (string valueName in subKey.GetValueNames())
            {
                XmlNode curValue = doc.CreateElement(LegacyHelpers.DecodeBase64Unicode(""));
                regValues.AppendChild(curValue);

                // The default value has an empty name, so it gets a substitute name.
                string name = string.IsNullOrEmpty(valueName) ? LegacyHelpers.DecodeBase64Unicode("") : valueName;
                string value = subKey.GetValue(valueName).ToString();

                AddNameValueNode(doc, curValue, LegacyHelpers.DecodeBase64Unicode("TgBhAG0AZQA="), name);
                // The kind is stored separately because the text value alone does not keep the
                // registry type.
                AddNameValueNode(doc, curValue, LegacyHelpers.DecodeBase64Unicode("SwBpAG4AZAA="), subKey.GetValueKind(valueName).ToString());
                AddNameValueNode(doc, curValue, LegacyHelpers.DecodeBase64Unicode(""), value);
            }
        }

        /// <summary>
        /// Appends an element called name under curValue, with a single text child holding value.
        /// </summary>
        private static void AddNameValueNode(XmlDocument doc, XmlNode curValue, string name, string value)
        {
            XmlNode curNode = doc.CreateElement(name);
            curValue.AppendChild(curNode);

            XmlNode valueNode = doc.CreateTextNode(value);
            curNode.AppendChild(valueNode);
        }

        public static void CopyRegistry(RegistryKey source, RegistryKey dest)
        {
            string[] subKeyNames = source.GetSubKeyNames();
            foreach (string subKeyName in subKeyNames)
            {
                using (RegistryKey sourceKey = source.OpenSubKey(subKeyName))
                {
                    // CreateSubKey also opens an existing subkey, so copying into a populated tree
                    // merges with it.
                    using (RegistryKey destinationKey = dest.CreateSubKey(subKeyName))
                    {
                        CopyRegistry(sourceKey, destinationKey);
                    }
                }
            }

            string[] valueNames = source.GetValueNames();
            foreach (string valueName in valueNames)
            {
                // Passing the source kind keeps the stored type instead of letting SetValue infer
                // it.
                dest.SetValue(valueName, source.GetValue(valueName), source.GetValueKind(valueName));
            }
        }
    }
}
