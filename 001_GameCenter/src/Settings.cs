using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GameCenter
{
    /// <summary>
    /// The program's settings, kept in Settings.xml beside the executable. An entry is an element
    /// with a Name and a File attribute.
    /// </summary>
    public class Settings
    {
        private string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");
        private XmlDocument document = new XmlDocument();
        private XmlNode tabNode;
        private List<KeyValuePair<string, string>> tabSettings;

        public Settings()
        {
            document.Load(filePath);
        }

        /// <summary>
        /// What the last LoadSetting or LoadSubSetting read, in the file's order; a list, since
        /// names may repeat. Each load assigns a new list, so one being enumerated stays as it was.
        /// </summary>
        public List<KeyValuePair<string, string>> TabSettings
        {
            get { return tabSettings; }
        }

        /// <summary>
        /// The child nodes of //root//TAB//cate, keyed by their names; null where that node is
        /// missing.
        /// </summary>
        public void LoadSetting(Tab.Cate cate)
        {
            Load("//root//TAB//" + cate, child => new KeyValuePair<string, string>(child.Name, child.InnerText));
        }

        /// <summary>
        /// The entries under that node, name as key and file as value.
        /// </summary>
        public void LoadSubSetting(string xpath)
        {
            Load(xpath, child => new KeyValuePair<string, string>(child.GetAttribute("Name"), child.GetAttribute("File")));
        }

        private void Load(string xpath, Func<XmlElement, KeyValuePair<string, string>> toSetting)
        {
            XmlNode node = document.SelectSingleNode(xpath);
            tabSettings = null;
            if (node != null)
            {
                tabSettings = new List<KeyValuePair<string, string>>();
                foreach (XmlElement child in node.SelectNodes("*"))
                {
                    tabSettings.Add(toSetting(child));
                }
            }
        }

        public void Setting_RemoveAll(string xpath)
        {
            document.SelectSingleNode(xpath).RemoveAll();
        }

        /// <summary>
        /// Selects the node that the next UpdateGameInfoSetting adds to.
        /// </summary>
        public void TabNode_SelectSingleNode(string xpath)
        {
            tabNode = document.SelectSingleNode(xpath);
        }

        /// <summary>
        /// Adds an entry under the node TabNode_SelectSingleNode selected, which xpath names.
        /// </summary>
        public void UpdateGameInfoSetting(string xpath, string name, string file)
        {
            XmlElement entry = document.CreateElement("App");
            entry.SetAttribute("Name", name);
            entry.SetAttribute("File", file);
            tabNode.AppendChild(entry);
        }

        public void SaveSetting()
        {
            document.Save(filePath);
        }
    }
}
