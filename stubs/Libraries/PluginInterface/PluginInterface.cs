// Stands in for the PluginInterface library: the contract between the frame (the host) and its plug-ins
// (trading and quote modules loaded from Plugins/*.dll).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using SYSCommon.VO.CommonVO;
using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;

namespace PluginInterface.Interface
{
    public interface IPlugin
    {
        string Name { get; }
        /// <summary>The module a user logs on through (closed when the frame exits).</summary>
        bool IsLogonModule { get; set; }
        /// <summary>Handed in by the host before Initialize.</summary>
        IPluginHost Host { get; set; }
        /// <summary>The trading server now in use, and the file listing the servers.</summary>
        string IpAddress { get; }
        int Port { get; }
        string ConfigFileName { get; }

        void Initialize();
        void Dispose();

        bool Logon(LogonInfoVO logonInfoVO, out string message);
        SubmissionEquipmentResponseVO SubmissionEquipment(SubmissionEquipmentRequestVO requestVO);
        GetUserdeviceIcodeResponseVO GetUserdeviceIcode(GetUserdeviceIcodeRequestVO requestVO);
        UserdeviceBindResponseVO UserdeviceBind(UserdeviceBindRequestVO requestVO);
        bool ChangePassword(bool isFundPassword, string newPassword, out string message);
        /// <summary>A new window of the module, for the frame to show.</summary>
        Form GetMainForm();
        /// <summary>Raised when the user logged on here has logged on from another client.</summary>
        event EventHandler LogonElsewhere;
    }

    public interface IPluginHost
    {
        ConfigurationInfo ConfigurationInfo { get; }
        /// <summary>Plug-in name → its PluginConfigInfo.</summary>
        Hashtable HtConfigInfo { get; }
    }
}

namespace PluginInterface
{
    /// <summary>The host's settings file, by sections of key/value pairs.</summary>
    public class ConfigurationInfo
    {
        private readonly UtilFile.XML.Configuration configuration;

        public ConfigurationInfo(string path)
        {
            configuration = new UtilFile.XML.Configuration(path);
        }

        public Hashtable getSection(string sectionName)
        {
            return configuration.GetSection(sectionName);
        }

        public void updateValue(string sectionName, string key, string value)
        {
            configuration.UpdateValue(sectionName, key, value);
        }
    }

    public class PluginConfigInfo
    {
        public XmlDocument XmlDoc { get; set; }
    }

    public class AvailablePlugin
    {
        public PluginInterface.Interface.IPlugin Instance { get; set; }
    }

    public class AvailablePlugins : List<AvailablePlugin>
    {
        /// <summary>The plug-in of that name, or null.</summary>
        public AvailablePlugin Find(string pluginName)
        {
            lock (this)
            {
                return Find(plugin => plugin.Instance != null && plugin.Instance.Name == pluginName);
            }
        }
    }
}
