// Stands in for the UtilFile library's XML configuration: a file of named sections holding key/value pairs,
// <configuration><section name="..."><add key="..." value="..."/></section></configuration>.
using System.Collections;
using System.Xml;

namespace UtilFile.XML
{
    public class Configuration
    {
        private readonly string path;

        public Configuration(string path)
        {
            this.path = path;
        }

        /// <summary>The section's pairs, read from the file now; null when there is no such section.</summary>
        public Hashtable GetSection(string sectionName)
        {
            XmlElement section = FindSection(Load(), sectionName);
            if (section == null)
                return null;
            Hashtable table = new Hashtable();
            foreach (XmlElement add in section.SelectNodes("add"))
                table[add.GetAttribute("key")] = add.GetAttribute("value");
            return table;
        }

        /// <summary>Sets one key (adding the key or section when missing) and saves the file.</summary>
        public void UpdateValue(string sectionName, string key, string value)
        {
            XmlDocument doc = Load();
            XmlElement section = FindSection(doc, sectionName);
            if (section == null)
            {
                section = doc.CreateElement("section");
                section.SetAttribute("name", sectionName);
                doc.DocumentElement.AppendChild(section);
            }
            XmlElement add = null;
            foreach (XmlElement item in section.SelectNodes("add"))
                if (item.GetAttribute("key") == key)
                    add = item;
            if (add == null)
            {
                add = doc.CreateElement("add");
                add.SetAttribute("key", key);
                section.AppendChild(add);
            }
            add.SetAttribute("value", value);
            doc.Save(path);
        }

        private XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            return doc;
        }

        private static XmlElement FindSection(XmlDocument doc, string sectionName)
        {
            foreach (XmlElement section in doc.DocumentElement.SelectNodes("section"))
                if (section.GetAttribute("name") == sectionName)
                    return section;
            return null;
        }
    }
}
