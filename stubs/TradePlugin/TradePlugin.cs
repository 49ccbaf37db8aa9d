// Stand-in for the trading module and its trading server, which can't be had here: a plug-in that checks logons
// against its own user file (Data/TradeUsers.xml, copied to Plugins/), issues device codes "sent" through a file
// beside the program (the SMS gateway), binds devices, changes passwords, keeps a session stamp on this machine to
// notice a second client's logon of the same user, and lists its servers (Data/TradeServers.xml) on 127.0.0.1,
// listening on the first listed port so the speed test times a real connect.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using PluginInterface;
using PluginInterface.Interface;
using SYSCommon;
using SYSCommon.VO.CommonVO;
using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;

namespace TradePlugin
{
    public class TradeSystem : IPlugin
    {
        private static readonly object fileLock = new object();
        private static TcpListener listener;
        private readonly string folder = Path.GetDirectoryName(typeof(TradeSystem).Assembly.Location);
        private readonly Dictionary<string, string> sentCodes = new Dictionary<string, string>();
        private System.Threading.Timer sessionWatcher;
        private string sessionStamp;

        public string Name { get { return "TradeSystem"; } }
        public bool IsLogonModule { get; set; } = true;
        public IPluginHost Host { get; set; }
        public string IpAddress { get; private set; }
        public int Port { get; private set; }
        public string ConfigFileName { get { return Path.Combine(folder, "TradeServers.xml"); } }
        public event EventHandler LogonElsewhere;

        private string UsersFile { get { return Path.Combine(folder, "TradeUsers.xml"); } }

        /// <summary>
        /// Reads the server list, takes the current server of the carrier chosen in the host's settings
        /// (CurServer 0 telecom, 1 unicom) and listens on the first listed port.
        /// </summary>
        public void Initialize()
        {
            XmlDocument servers = LoadXml(ConfigFileName);
            if (Host != null)
            {
                PluginConfigInfo configInfo = new PluginConfigInfo();
                configInfo.XmlDoc = servers;
                Host.HtConfigInfo[Name] = configInfo;
            }
            string curServer = Host == null ? "0" : (string)Host.ConfigurationInfo.getSection("Systems")["CurServer"];
            string carrier = curServer == "1" ? "联通" : "电信";
            int index = int.Parse(servers.DocumentElement.SelectSingleNode(curServer == "1" ? "CurNetcomServer" : "CurTelecomServer").InnerText);
            XmlNodeList rows = servers.DocumentElement.SelectNodes("ServerInfo");
            foreach (XmlElement row in rows)
            {
                if (row["ServerName"].InnerText.Contains(carrier) && index-- <= 0)
                {
                    IpAddress = row["IPAddress"].InnerText;
                    Port = int.Parse(row["Port"].InnerText);
                    break;
                }
            }
            lock (fileLock)
            {
                if (listener == null && rows.Count > 0)
                {
                    try
                    {
                        listener = new TcpListener(IPAddress.Loopback, int.Parse(((XmlElement)rows[0])["Port"].InnerText));
                        listener.Start();
                        listener.BeginAcceptTcpClient(Accept, null);
                    }
                    catch (SocketException)
                    {
                        // another running client already listens there
                    }
                }
            }
        }

        private static void Accept(IAsyncResult result)
        {
            try
            {
                listener.EndAcceptTcpClient(result).Close();
                listener.BeginAcceptTcpClient(Accept, null);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public bool Logon(LogonInfoVO logonInfoVO, out string message)
        {
            lock (fileLock)
            {
                XmlDocument users = LoadXml(UsersFile);
                XmlElement user = FindUser(users, logonInfoVO.UserID);
                if (user == null)
                {
                    message = "用户" + logonInfoVO.UserID + "不存在！";
                    return false;
                }
                if (user.GetAttribute("Password") != logonInfoVO.Password)
                {
                    message = "密码错误！";
                    return false;
                }
                UserLogonedInfoVO logonedInfo = new UserLogonedInfoVO();
                logonedInfo.SysNOList = new List<string>(user.GetAttribute("SysNOList").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                logonedInfo.LastTime = user.GetAttribute("LastTime");
                logonedInfo.LastIP = user.GetAttribute("LastIP");
                logonedInfo.IsChangeTradePwd = user.GetAttribute("ChangeTradePwd") == "true";
                logonedInfo.IsChangeFundPwd = user.GetAttribute("ChangeFundPwd") == "true";
                CommonMemoryData.GetInstance().GetCurUserInfo().UserID = logonInfoVO.UserID;
                CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo = logonedInfo;
                //本次登录成为下次的"上次登录"
                user.SetAttribute("LastTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                user.SetAttribute("LastIP", LocalAddress());
                users.Save(UsersFile);
            }
            StartSession(logonInfoVO.UserID);
            message = "登录成功";
            return true;
        }

        /// <summary>
        /// Stamps this logon in a session file of the user; a later stamp from another client raises LogonElsewhere.
        /// </summary>
        private void StartSession(string userID)
        {
            StopSession();
            string sessionFile = Path.Combine(Path.Combine(folder, "Sessions"), userID + ".session");
            Directory.CreateDirectory(Path.GetDirectoryName(sessionFile));
            string stamp = Guid.NewGuid().ToString();
            File.WriteAllText(sessionFile, stamp);
            sessionStamp = stamp;
            sessionWatcher = new System.Threading.Timer(state =>
            {
                string current;
                try { current = File.ReadAllText(sessionFile); }
                catch (IOException) { return; }
                if (current != stamp && sessionStamp == stamp)
                {
                    StopSession();
                    EventHandler handler = LogonElsewhere;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }, null, 1000, 1000);
        }

        private void StopSession()
        {
            sessionStamp = null;
            if (sessionWatcher != null)
                sessionWatcher.Dispose();
            sessionWatcher = null;
        }

        public SubmissionEquipmentResponseVO SubmissionEquipment(SubmissionEquipmentRequestVO requestVO)
        {
            SubmissionEquipmentResponseVO responseVO = new SubmissionEquipmentResponseVO();
            lock (fileLock)
            {
                XmlElement user = FindUser(LoadXml(UsersFile), requestVO.UserID);
                if (user == null)
                {
                    responseVO.Result.RetCode = -1;
                    responseVO.Result.RetMessage = "用户" + requestVO.UserID + "不存在！";
                    return responseVO;
                }
                responseVO.IsBound = FindDevice(user, requestVO.DeviceID) != null;
            }
            return responseVO;
        }

        /// <summary>
        /// A fresh code for the user's registered phone, "sent" by writing it to SmsOutbox.txt beside the program.
        /// </summary>
        public GetUserdeviceIcodeResponseVO GetUserdeviceIcode(GetUserdeviceIcodeRequestVO requestVO)
        {
            GetUserdeviceIcodeResponseVO responseVO = new GetUserdeviceIcodeResponseVO();
            XmlElement user;
            lock (fileLock)
                user = FindUser(LoadXml(UsersFile), requestVO.UserID);
            if (user == null || user.GetAttribute("Phone") != requestVO.PhoneNumber)
            {
                responseVO.Result.RetCode = -1;
                responseVO.Result.RetMessage = "手机号" + requestVO.PhoneNumber + "不是该用户的注册手机号！";
                return responseVO;
            }
            byte[] random = new byte[4];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
                generator.GetBytes(random);
            string code = (BitConverter.ToUInt32(random, 0) % 1000000).ToString("D6");
            lock (sentCodes)
                sentCodes[requestVO.UserID] = code;
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmsOutbox.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + requestVO.PhoneNumber + " 验证码：" + code + Environment.NewLine);
            responseVO.Result.RetMessage = "验证码已发送";
            return responseVO;
        }

        public UserdeviceBindResponseVO UserdeviceBind(UserdeviceBindRequestVO requestVO)
        {
            UserdeviceBindResponseVO responseVO = new UserdeviceBindResponseVO();
            string code;
            lock (sentCodes)
                sentCodes.TryGetValue(requestVO.UserID ?? string.Empty, out code);
            lock (fileLock)
            {
                XmlDocument users = LoadXml(UsersFile);
                XmlElement user = FindUser(users, requestVO.UserID);
                if (user == null || user.GetAttribute("Phone") != requestVO.PhoneNumber)
                {
                    responseVO.Result.RetCode = -1;
                    responseVO.Result.RetMessage = "手机号" + requestVO.PhoneNumber + "不是该用户的注册手机号！";
                    return responseVO;
                }
                if (code == null || code != requestVO.VerificationCode)
                {
                    responseVO.Result.RetCode = -2;
                    responseVO.Result.RetMessage = code == null ? "请先获取验证码！" : "验证码错误！";
                    return responseVO;
                }
                if (FindDevice(user, requestVO.DeviceID) == null)
                {
                    XmlElement device = users.CreateElement("Device");
                    device.SetAttribute("ID", requestVO.DeviceID ?? string.Empty);
                    device.SetAttribute("ClientType", requestVO.ClientType ?? string.Empty);
                    user.AppendChild(device);
                    users.Save(UsersFile);
                }
            }
            lock (sentCodes)
                sentCodes.Remove(requestVO.UserID);
            responseVO.Result.RetMessage = "绑定成功";
            return responseVO;
        }

        public bool ChangePassword(bool isFundPassword, string newPassword, out string message)
        {
            lock (fileLock)
            {
                XmlDocument users = LoadXml(UsersFile);
                XmlElement user = FindUser(users, CommonMemoryData.GetInstance().GetCurUserInfo().UserID);
                string attribute = isFundPassword ? "FundPassword" : "Password";
                if (user == null)
                {
                    message = "未登录！";
                    return false;
                }
                if (user.GetAttribute(attribute) == newPassword)
                {
                    message = "新密码不能与原密码相同！";
                    return false;
                }
                user.SetAttribute(attribute, newPassword);
                user.SetAttribute(isFundPassword ? "ChangeFundPwd" : "ChangeTradePwd", "false");
                users.Save(UsersFile);
            }
            message = "密码修改成功";
            return true;
        }

        /// <summary>
        /// The module's window: its name and the user logged on.
        /// </summary>
        public Form GetMainForm()
        {
            Form form = new Form();
            form.Text = Name;
            form.BackColor = Color.White;
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = Name + "（交易模块替身）" + Environment.NewLine + "当前用户：" + CommonMemoryData.GetInstance().GetCurUserInfo().UserID
                + Environment.NewLine + "服务器：" + IpAddress + ":" + Port;
            form.Controls.Add(label);
            return form;
        }

        public void Dispose()
        {
            StopSession();
        }

        private static XmlElement FindUser(XmlDocument users, string userID)
        {
            foreach (XmlElement user in users.DocumentElement.SelectNodes("User"))
                if (user.GetAttribute("ID") == userID)
                    return user;
            return null;
        }

        private static XmlElement FindDevice(XmlElement user, string deviceID)
        {
            foreach (XmlElement device in user.SelectNodes("Device"))
                if (device.GetAttribute("ID") == (deviceID ?? string.Empty))
                    return device;
            return null;
        }

        private static string LocalAddress()
        {
            foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                if (address.AddressFamily == AddressFamily.InterNetwork)
                    return address.ToString();
            return IPAddress.Loopback.ToString();
        }

        private static XmlDocument LoadXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            return doc;
        }
    }
}
