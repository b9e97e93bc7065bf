// Stand-in for the Windows Mobile device: its message store is one folder on this machine,
// POCKETOUTLOOK_STORE, else PocketOutlook in the home folder, with files people can write by hand:
// Accounts.xml, Contacts.xml, Appointments.xml, Tasks.xml, Inbox/ (arriving messages) and Outbox/ (sent SMS).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PocketOutlook
{
    internal static class Store
    {
        internal static string Folder(string name)
        {
            string root = Environment.GetEnvironmentVariable("POCKETOUTLOOK_STORE");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PocketOutlook");
            }
            string path = Path.Combine(root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        internal static List<T> Load<T>(string fileName)
        {
            string path = Path.Combine(Folder(string.Empty), fileName);
            if (!File.Exists(path))
            {
                return new List<T>();
            }
            using (StreamReader reader = new StreamReader(path))
            {
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
            }
        }

        internal static void Save(string path, object item)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(item.GetType()).Serialize(writer, item);
            }
        }
    }
}
