// Stands in for the UpdateCheckCom library: compares the local update list with the one at the update source it
// names (a folder on this machine stands for the update server) and copies the listed files in.
// List format: <AutoUpdater><Version/><UpdateLevel/><UpdateSource/><Files><File Name=""/></Files></AutoUpdater>
using System;
using System.IO;
using System.Resources;
using System.Xml;

namespace UpdateCheckCom
{
    public class CheckForUpdate
    {
        private readonly string localListPath;
        private readonly ResourceManager resources;
        private XmlDocument sourceList;
        private string sourceFolder;

        /// <param name="updateListFile">the local update list, relative to the program's folder</param>
        /// <param name="resources">the caller's resources</param>
        public CheckForUpdate(string updateListFile, ResourceManager resources)
        {
            localListPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, updateListFile);
            this.resources = resources;
        }

        /// <summary>The update source's level (read by StartCheck).</summary>
        public int UpdateLevel { get; private set; }

        /// <summary>True when the update source holds a newer version than the local list.</summary>
        public bool StartCheck()
        {
            XmlDocument localList = Load(localListPath);
            string source = localList.DocumentElement.SelectSingleNode("UpdateSource").InnerText.Trim();
            sourceFolder = Path.Combine(Path.GetDirectoryName(localListPath), source);
            sourceList = Load(Path.Combine(sourceFolder, Path.GetFileName(localListPath)));
            int level;
            XmlNode levelNode = sourceList.DocumentElement.SelectSingleNode("UpdateLevel");
            UpdateLevel = levelNode != null && int.TryParse(levelNode.InnerText.Trim(), out level) ? level : 0;
            return VersionOf(sourceList) > VersionOf(localList);
        }

        /// <summary>Copies the source's listed files beside the program, then its list over the local one.</summary>
        public void StartUpdate()
        {
            if (sourceList == null && !StartCheck())
                return;
            string programFolder = Path.GetDirectoryName(localListPath);
            foreach (XmlElement file in sourceList.DocumentElement.SelectNodes("Files/File"))
            {
                string name = file.GetAttribute("Name");
                string target = Path.Combine(programFolder, name);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(Path.Combine(sourceFolder, name), target, true);
            }
            // the local list keeps its own update source
            XmlDocument localList = Load(localListPath);
            localList.DocumentElement.SelectSingleNode("Version").InnerText = VersionOf(sourceList).ToString();
            localList.Save(localListPath);
        }

        private static Version VersionOf(XmlDocument list)
        {
            return new Version(list.DocumentElement.SelectSingleNode("Version").InnerText.Trim());
        }

        private static XmlDocument Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            return doc;
        }
    }
}
