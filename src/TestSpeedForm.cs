/*
 * Shows a dialog that lists the servers in the current plugin's XML config file, times a TCP
 * connect to each one on a thread-pool thread, and saves the server the user picks. The toolstrip
 * buttons built from htPluginsName switch between plugins. Each switch swaps myPlugin, refills the
 * list with placeholder lines and reselects the saved server. The speed test rewrites each line on
 * the UI thread through Invoke. Each probe waits on connectDone, and the socket field, guarded by
 * a lock, tells ConnectCallback which probe to wake. Throughout, list line i stands for row i of
 * xmlDt. On confirm, the choice is written to the config file and the in-memory config, plugins
 * are reinitialized, and the login form is refreshed through SpeedLoginInfo.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Xml;
using System.Threading;
using ToolsLibrary.util;
using ToolsLibrary.IO;
using System.Collections.Generic;
using PluginInterface;
using PluginInterface.Interface;
using System.Net;
using System.Net.Sockets;
using ToolStripRender;

namespace SysFrame
{
    /// <summary>
    /// Receiver told when the dialog is confirmed, so the login form can refresh its list.
    /// </summary>
    public interface SpeedLoginInfo
    {
        /// <summary>
        /// Receives the name of the last toolstrip button clicked, or an empty string if none was
        /// clicked.
        /// </summary>
        void comboBoxLoginRefresh(string name);
    }
    /// <summary>
    /// 测试网络速度窗体。
    /// </summary>
    public partial class TestSpeedForm : Form
    {
        private delegate void AddListBoxCallBack();
        /// <summary>
        /// Matches UpdateListBoxLine, so the worker thread can marshal one line update through
        /// Invoke.
        /// </summary>
        private delegate void replaceListBoxLineCallBack(string lineStr, int indexId);
        /// <summary>
        /// Gets comboBoxLoginRefresh when the OK button is clicked.
        /// </summary>
        private SpeedLoginInfo m_Form = null;
        /// <summary>
        /// Plugin whose servers are listed; DisplayNetInfo replaces it when another toolstrip
        /// button is clicked.
        /// </summary>
        IPlugin myPlugin = null;
        /// <summary>
        /// Server rows of the loaded config, in the same order as the list lines, so a list index
        /// doubles as a row index.
        /// </summary>
        private DataTable xmlDt = null;
        /// <summary>
        /// Index selected from the saved configuration; button_Click saves only when the selection
        /// differs from it, and setServerInfo compares carriers against it.
        /// </summary>
        private int firstSelectIndex = 0;
        /// <summary>
        /// "Systems" section of the shared configuration, read for ColorR/ColorG/ColorB and
        /// CurServer.
        /// </summary>
        private Hashtable htConfig = Global.Plugins.ConfigurationInfo.getSection("Systems");
        /// <summary>
        /// Maps each toolstrip button name to a plugin name; every key becomes one button.
        /// </summary>
        private Dictionary<string, string> htPluginsName = new Dictionary<string, string>();
        private string toolSelect = string.Empty;
        private ScaleForm scaleForm = new ScaleForm();
        /// <summary>
        /// The carrier names are found by substring search in list lines to tell telecom servers
        /// from unicom servers.
        /// </summary>
        private string TelecomStr = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_Telecom");//电信
        private string UnicomStr = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_Unicom");//联通
        /// <summary>
        /// Cleared while ServerSpeed runs, so serverLoad queues no second test until the first
        /// finishes.
        /// </summary>
        bool isRunServerLoad = true;//标识是否运行测速线程
        // ManualResetEvent instances signal completion.
        private ManualResetEvent connectDone = new ManualResetEvent(false);
        /// <summary>
        /// Socket of the probe currently waiting; ConnectCallback signals only when its socket
        /// matches this.
        /// </summary>
        private Socket socket = null;
        private IPEndPoint hostEP = null;
        /// <summary>
        /// Builds the controls first, so the fields set here are in place before the Load event
        /// uses them.
        /// </summary>
        public TestSpeedForm(SpeedLoginInfo m_Form, IPlugin myPlugin, Dictionary<string, string> htPluginsName)
        {
            InitializeComponent();
            this.htPluginsName = htPluginsName;
            this.myPlugin = myPlugin;
            this.m_Form = m_Form;
        }

        /// <summary>
        /// Leaves m_Form and myPlugin null and htPluginsName empty.
        /// </summary>
        public TestSpeedForm() //不可删除
        {
            InitializeComponent();
        }

        private void TestSpeedForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Scales the font by the screen DPI read from the window handle; a failure is
                // logged and loading goes on at the unscaled size.
                this.scaleForm.Graphic = Graphics.FromHwnd(this.Handle);
                this.scaleForm.DPI = this.scaleForm.Graphic.DpiX;
                Font font = this.scaleForm.ScaleFont(this.Font);
                this.Font = font;
            }
            catch (Exception ex)
            {
                ToolsLibrary.IO.WriteLog.WriteMsg(this.Name + "获取系统DPI并缩放字体出错：" + ex.ToString());
            }
            // Buttons and labels are set up before the list is filled, because AddNetInfoNode sets
            // the label for the starting plugin.
            SetControlText();
            serverSpeedDefault();
        }

        private void SetControlText()
        {
            //大标题
            picBoxHead.Image = (Image)Global.Plugins.SysResourceManager.GetObject("TradeImg_NetTestSpeed");
            this.pnlMain.BackgroundImage = (Image)Global.Plugins.SysResourceManager.GetObject("TradeImg_Skin1");
            this.Icon = Global.Plugins.SystemIcon;

            ToolStripRender.ToolStripColorTable color = new ToolStripRender.ToolStripColorTable();
            // Any component above 255 skips the block below, leaving the color table's own colors.
            int colorR = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorR"], 300);
            int colorG = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorG"], 300);
            int colorB = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorB"], 300);
            if (colorB < 256 && colorR < 256 && colorG < 256)
            {
                color.Base = Color.FromArgb((byte)colorR, (byte)colorG, (byte)colorB);
                color.Fore = Color.Yellow;
                // 30 darker in each component, stopping at 0.
                color.Border = Color.FromArgb((byte)Math.Max(colorR - 30, 0), (byte)Math.Max(colorG - 30, 0), (byte)Math.Max(colorB - 30, 0));
                color.BackHover = Color.FromArgb((byte)Math.Max(colorR - 30, 0), (byte)Math.Max(colorG - 30, 0), (byte)Math.Max(colorB - 30, 0));
                color.BackPressed = Color.FromArgb((byte)Math.Max(colorR - 30, 0), (byte)Math.Max(colorG - 30, 0), (byte)Math.Max(colorB - 30, 0));
            }
            toolStripButtons.Renderer = new ToolStripRender.ProfessionalToolStripRendererEx(color);
            // Adds one tab button per plugin, in the dictionary's enumeration order.
            foreach (KeyValuePair<string, string> pluginName in htPluginsName)
            {
                AddNetInfoNode(pluginName.Key);
            }
        }

        /// <summary>
        /// 添加网络信息节点
        /// </summary>
        /// <param name="name"></param>
        public void AddNetInfoNode(string name)
        {
            // Fixed 100x30 text-only button with the same hover handlers as the strip.
            ToolStripButton toolBut = new ToolStripButton();
            toolBut.Name = name;
            toolBut.AutoSize = false;
            toolBut.Size = new Size(100, 30);
            toolBut.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolBut.Margin = new Padding(1, 0, 1, 0);
            toolBut.TextAlign = ContentAlignment.MiddleCenter;
            toolBut.Text = name;
            toolBut.Font = new Font("宋体", 10.0f, FontStyle.Regular);
            toolBut.ForeColor = Color.White;
            toolBut.MouseEnter += new EventHandler(new_child_MouseEnter);
            toolBut.MouseLeave += new EventHandler(new_child_MouseLeave);
            // htPluginsName maps button names to plugin names. The button of the plugin this
            // dialog opened with starts checked.
            if (myPlugin.Name == htPluginsName[toolBut.Name])
            {
                toolBut.CheckState = CheckState.Checked;
                labelNetInfo.Text = name + "服务器列表";
            }
            else
            {
                toolBut.CheckState = CheckState.Unchecked;
            }
            toolStripButtons.Items.Add(toolBut);
        }

        #region 关闭按钮相关事件
        private void picBoxClose_Click(object sender, EventArgs e)
        {
            Dispose();
        }
        #endregion

        /// <summary>
        /// 根据索引设置服务器信息。
        /// </summary>
        private void setServerInfoAfterIndex()
        {
            // The host keeps each plugin's parsed config by plugin name; setServerInfo updates
            // this same object, so a later reload sees the saved index without reading the file.
            PluginConfigInfo pluginConfigInfo = (PluginConfigInfo)myPlugin.Host.HtConfigInfo[myPlugin.Name];
            XmlElement configInfoNode
                = (XmlElement)pluginConfigInfo.XmlDoc.SelectSingleNode("ConfigInfo");

            // CurServer chooses the carrier. Values other than 0 and 1 select nothing, and
            // firstSelectIndex stays 0.
            int telecomOrUnicom = 0;//0代表电信，1代表联通
            int itemIndex = -1;
            int itemcount = listBoxServerSpeed.Items.Count;
            telecomOrUnicom = Tools.StrToInt((string)htConfig["CurServer"]);//从公共配置文件里读取
            if (telecomOrUnicom == 0)
            {
                // The saved value is an ordinal among telecom lines only, not a list index. -1
                // means the server is found instead by the plugin's current IP address and port.
                itemIndex = Tools.StrToInt(configInfoNode.SelectSingleNode("CurTelecomServer").InnerText.Trim());

                for (int i = 0; i < itemcount; i++)
                {
                    string _serverName = listBoxServerSpeed.Items[i].ToString();
                    if (_serverName.IndexOf(TelecomStr) != -1)
                    {
                        if (itemIndex == -1)
                        {
                            // Reads row i of xmlDt for list line i, which relies on
                            // serverSpeedDefault adding one line per row in order.
                            string _ipAddress = xmlDt.Rows[i]["IPAddress"].ToString();
                            int _appPort = Tools.StrToInt(xmlDt.Rows[i]["Port"].ToString());
                            if (_ipAddress == myPlugin.IpAddress && _appPort == myPlugin.Port)
                            {
                                listBoxServerSpeed.SelectedIndex = i;
                                firstSelectIndex = i;
                                break;
                            }
                        }
                        else
                        {
                            if (itemIndex == 0)
                            {
                                listBoxServerSpeed.SelectedIndex = i;
                                firstSelectIndex = i;
                                break;
                            }
                            itemIndex--;
                        }
                    }
                }
            }
            if (telecomOrUnicom == 1)
            {
                // Same search as above, over unicom lines and the CurNetcomServer ordinal.
                itemIndex = Tools.StrToInt(configInfoNode.SelectSingleNode("CurNetcomServer").InnerText.Trim());

                for (int i = 0; i < itemcount; i++)
                {
                    string _serverName = listBoxServerSpeed.Items[i].ToString();
                    if (_serverName.IndexOf(UnicomStr) != -1)
                    {
                        if (itemIndex == -1)
                        {
                            string _ipAddress = xmlDt.Rows[i]["IPAddress"].ToString();
                            int _appPort = Tools.StrToInt(xmlDt.Rows[i]["Port"].ToString());
                            if (_ipAddress == myPlugin.IpAddress && _appPort == myPlugin.Port)
                            {
                                listBoxServerSpeed.SelectedIndex = i;
                                firstSelectIndex = i;
                                break;
                            }
                        }
                        else
                        {
                            if (itemIndex == 0)
                            {
                                listBoxServerSpeed.SelectedIndex = i;
                                firstSelectIndex = i;
                                break;
                            }
                            itemIndex--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 服务器默认显示。
        /// </summary>
        private void serverSpeedDefault()
        {
            // Clears the list and the chosen selection, then rebuilds both from the current
            // myPlugin's config file.
            listBoxServerSpeed.Items.Clear();
            // The list starts afresh, so the selection chosen from the configuration does too.
            firstSelectIndex = 0;
            DataSet xmlDs = new DataSet();
            try
            {
                xmlDs.ReadXml(myPlugin.ConfigFileName);
            }
            catch (Exception exception)
            {
                // On a read failure, the list shows a single error line and nothing is selected.
                string ex = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_getServerListError");
                listBoxServerSpeed.Items.Add(ex);
                WriteLog.WriteMsg(exception.Message);//写入错误日志
                return;
            }

            if (xmlDs != null)
            {
                // Each row becomes a placeholder line: name, "---" and "------", until a speed
                // test replaces it.
                xmlDt = xmlDs.Tables["ServerInfo"];
                int dtCou = xmlDt.Rows.Count;
                for (int i = 0; i < dtCou; i++)
                {
                    string serverStr = "  ";
                    string serverName = xmlDt.Rows[i]["ServerName"].ToString();
                    serverStr += serverName;
                    // Each pass adds two spaces while j rises by one. A 4-character name gives a
                    // 6-character start plus 28 spaces.
                    for (int j = serverStr.Length; j < 20; j++)
                    {
                        serverStr += "  ";
                    }
                    string _info = "---";
                    // Pads "---" with single spaces to 23 characters.
                    for (int j = _info.Length; j < 23; j++)
                    {
                        _info += " ";
                    }
                    serverStr += _info;
                    string _check = "------";
                    serverStr += _check;
                    listBoxServerSpeed.Items.Add(serverStr);
                }
                // Selects the saved server only after every line exists, since the search walks
                // the whole list.
                setServerInfoAfterIndex();
            }
        }

        /// <summary>
        /// 服务器加载测试。
        /// </summary>
        private void serverLoad()
        {
            // Runs the test on a pool thread so the dialog stays responsive while up to 2000 ms
            // per server is spent waiting.
            if (isRunServerLoad)
            {
                WaitCallback waitCallBack = new WaitCallback(ServerSpeed);
                ThreadPool.QueueUserWorkItem(waitCallBack, null);
            }

        }

        /// <summary>
        /// 服务器测速。
        /// </summary>
        private void ServerSpeed(object obj)
        {
            // No config has been loaded, so there is nothing to test.
            if (this.xmlDt == null)
            {
                return;
            }
            isRunServerLoad = false;//标识正在执行测速
            // The count is read once, but this.xmlDt is read again on every pass.
            int dtCou = this.xmlDt.Rows.Count;
            for (int dti = 0; dti < dtCou; dti++)
            {
                #region 循环追加服务器信息到列表框
                string serverLineStr = "  ";

                // A plugin switch on the UI thread can replace xmlDt with a shorter table
                // mid-test; this stops the loop before indexing past its end.
                if (dti >= this.xmlDt.Rows.Count) break;

                string serverName = this.xmlDt.Rows[dti]["ServerName"].ToString();
                string serverAdd = this.xmlDt.Rows[dti]["IPAddress"].ToString();
                serverLineStr += serverName;//处理的字符窜 "  "+服务器名
                // Same two-spaces-per-step padding as the placeholder, but only up to 19.
                for (int j = serverLineStr.Length; j < 19; j++)
                {
                    serverLineStr += "  ";
                }

                int Port = Tools.StrToInt(this.xmlDt.Rows[dti]["Port"].ToString());
                // Returns the connect time in milliseconds, or -1 if the server could not be
                // reached.
                int intTestConnServer = TestConnServer(serverAdd, Port);
                if (intTestConnServer == -1)//测试连接IP;获取DateTime.Now计算出来的差值
                {
                    serverLineStr += "N/A                  ";
                }
                else
                {

                    string testDT = intTestConnServer.ToString() + "ms";
                    // For example, "123ms" is padded with spaces to 24 characters.
                    for (int j = testDT.Length; j < 24; j++)
                    {
                        testDT += " ";
                    }
                    serverLineStr += testDT;
                }
                // Ranges in ms: 0–50 faster, 51–200 fast, 201–500 slow, 501–2000 slower, over 2000
                // slowest, and -1 unable to connect.
                if (intTestConnServer >= 0 && intTestConnServer <= 50)
                {
                    string faster = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_faster");//更快
                    serverLineStr += faster;
                }
                else if (intTestConnServer > 50 && intTestConnServer <= 200)
                {
                    string fast = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_fast");//较快
                    serverLineStr += fast;
                }
                else if (intTestConnServer > 200 && intTestConnServer <= 500)
                {
                    string slow = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_slow");//较慢
                    serverLineStr += slow;
                }
                else if (intTestConnServer > 500 && intTestConnServer <= 2000)
                {
                    string slower = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_slower");//更慢
                    serverLineStr += slower;
                }
                else if (intTestConnServer > 2000)
                {
                    string slowest = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_Slowest");//最慢
                    serverLineStr += slowest;
                }
                else
                {
                    string unableConnect = Global.Plugins.SysResourceManager.GetString("TradeStr_LoginForm_UnableConnect");//无法连接
                    serverLineStr += unableConnect;
                }
                // Invoke on a disposed form throws; the check and the catch both cover the dialog
                // being closed during a test.
                if (!this.IsDisposed)
                {
                    try
                    {
                        replaceListBoxLineCallBack updateCallBack = new replaceListBoxLineCallBack(UpdateListBoxLine);
                        // Invoke blocks this thread until the UI thread has replaced the line.
                        this.Invoke(updateCallBack, new object[] { serverLineStr, dti });
                    }
                    catch (Exception ex)
                    {
                        WriteLog.WriteMsg("网络测速出现异常：" + ex.Message);
                    }
                }
                #endregion
            }
            // Set again after the last server, so the test button can start a new run.
            isRunServerLoad = true;
        }

        /// <summary>
        /// 更新网络信息列表框内容。
        /// </summary>
        /// <param name="lineStr"></param>
        /// <param name="indexId"></param>
        private void UpdateListBoxLine(string lineStr, int indexId)
        {
            // The list may have been rebuilt with fewer lines while the update was queued.
            if (indexId < listBoxServerSpeed.Items.Count)
            {
                listBoxServerSpeed.Items[indexId] = lineStr;
            }
        }

        /// <summary>
        /// Socket测试服务器连接。
        /// </summary>
        /// <param name="myIpAddress"></param>
        /// <param name="myPort"></param>
        /// <returns></returns>
        public int TestConnServer(string myIpAddress, int myPort)
        {
            Socket tscSocket = null;
            int iTime = 0;
            try
            {
                IPEndPoint hostEP;
                // Accepts a host name or an IP literal; only the first resolved address is tried.
                IPAddress[] ip = Dns.GetHostAddresses(myIpAddress);
                IPAddress ipAdd = ip[0];
                hostEP = new IPEndPoint(ipAdd, myPort);
                tscSocket = new Socket(hostEP.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                DateTime datetimeBegin = DateTime.Now;
                //连接超时
                lock (connectDone) { socket = tscSocket; connectDone.Reset(); }
                tscSocket.BeginConnect(hostEP, ConnectCallback, tscSocket);
                // Waits at most 2000 ms. ConnectCallback sets the event for this socket, so a refused
                // connection returns at once. A server still not connected when the wait ends is
                // reported as -1.
                connectDone.WaitOne(2000);
                if (tscSocket.Connected)
                {
                    tscSocket.Close();
                    DateTime datetimeEnd = DateTime.Now;
                    TimeSpan datetimeSpan = datetimeEnd - datetimeBegin;
                    // Example: a span of 1.234 s gives 1*1000 + 234 = 1234.
                    iTime = datetimeSpan.Seconds * 1000 + datetimeSpan.Milliseconds;
                    return iTime;
                }
                else return -1;
            }
            catch
            {
                return -1;
            }
            finally
            {
                // Also ends a connect still pending when the wait ran out.
                if (tscSocket != null) tscSocket.Close();
            }
        }

        // Connect Callback
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // The probe's socket travels as the async state.
                Socket s = (Socket)ar.AsyncState;
                s.EndConnect(ar);
            }
            catch (Exception ex)
            {
                WriteLog.WriteMsg(ex.Message);
            }
            finally
            {
                // Set in finally so the waiting probe wakes on failure as well as on success; the
                // EndConnect error is only logged.
                // A late callback of an earlier probe's socket sets nothing.
                lock (connectDone) { if (ar.AsyncState == socket) connectDone.Set(); }
            }
        }

        /// <summary>
        /// 保存选择服务器信息。
        /// </summary>
        private void setServerInfo()
        {
            #region 保存当前选择的服务器
            // Carrier is decided from the selected line: 1 if it contains the unicom name,
            // otherwise 0.
            int telecomOrUnicom = 0;//0代表电信，1代表联通
            // Needs a selected line; button_Click calls this only when SelectedIndex is not -1.
            string curServerName = listBoxServerSpeed.Items[listBoxServerSpeed.SelectedIndex].ToString();
            if (curServerName.IndexOf(UnicomStr) != -1)
            {
                telecomOrUnicom = 1;
            }
            // Saves the carrier to the shared "Systems" section.
            myPlugin.Host.ConfigurationInfo.updateValue("Systems", "CurServer", "" + telecomOrUnicom);//存公共系统文件的
            #endregion

            #region 保存当前的选择服务器到文件里
            int svrCount = listBoxServerSpeed.Items.Count;
            int teleIndex = -1;//系统登录框索引
            int uniIndex = -1;
            for (int i = 0; i < svrCount; i++)
            {
                string _selectedItem = listBoxServerSpeed.Items[i].ToString();
                if (_selectedItem.IndexOf(UnicomStr) != -1) { uniIndex = uniIndex + 1; }//包含 联通
                else if (_selectedItem.IndexOf(TelecomStr) != -1) { teleIndex = teleIndex + 1; }//包含 电信
                if (i == listBoxServerSpeed.SelectedIndex) { break; }//目前选项
            }
            XmlDocument xmldoc = new XmlDocument();
            // Stops the loader from resolving external resources referenced by the file.
            xmldoc.XmlResolver = null;
            xmldoc.Load(myPlugin.ConfigFileName);
            XmlNodeList mynodes = xmldoc.SelectSingleNode("ConfigInfo").ChildNodes;
            // Only the node of the chosen carrier is rewritten; the other carrier's saved ordinal
            // is kept.
            foreach (XmlNode node in mynodes)
            {
                if (telecomOrUnicom == 0)
                {
                    if (node.Name == "CurTelecomServer")
                    {//电信服务器
                        node.InnerText = teleIndex.ToString();
                        break;
                    }
                }
                else if (node.Name == "CurNetcomServer")
                {//联通服务器
                    node.InnerText = uniIndex.ToString();
                    break;
                }
            }
            xmldoc.Save(myPlugin.ConfigFileName);
            // Mirrors the saved ordinal into the host's in-memory copy, so it agrees with the
            // file.
            PluginConfigInfo pluginConfigInfo = (PluginConfigInfo)myPlugin.Host.HtConfigInfo[myPlugin.Name];
            XmlElement configInfoNode
                = (XmlElement)pluginConfigInfo.XmlDoc.SelectSingleNode("ConfigInfo");
            if (telecomOrUnicom == 0) { configInfoNode.SelectSingleNode("CurTelecomServer").InnerText = teleIndex.ToString(); }
            else { configInfoNode.SelectSingleNode("CurNetcomServer").InnerText = uniIndex.ToString(); }
            #endregion
            #region 替换插件，通讯点重新初始化
            // When the carrier differs from the one selected at load, every other plugin is
            // reinitialized on a pool thread.
            if ((listBoxServerSpeed.Items[listBoxServerSpeed.SelectedIndex].ToString().IndexOf(UnicomStr) != -1) !=
                (listBoxServerSpeed.Items[firstSelectIndex].ToString().IndexOf(UnicomStr) != -1))
            {
                WaitCallback waitCallBack = new WaitCallback(InitialPlugin);
                ThreadPool.QueueUserWorkItem(waitCallBack, null);
            }
            // The current plugin is always reinitialized, on the UI thread.
            myPlugin.Initialize();
            #endregion
        }

        /// <summary>
        /// 初始化所有插件。
        /// </summary>
        private void InitialPlugin(object obj)
        {
            // Runs on a pool thread and skips myPlugin, which setServerInfo initializes itself.
            foreach (AvailablePlugin ai in Global.Plugins.AvailablePlugins)
            {
                if (ai.Instance != myPlugin)
                {
                    ai.Instance.Initialize();
                }
            }
        }

        #region listbox方法
        /// <summary>
        /// 测量Item。
        /// </summary>
        private void listBoxServerSpeed_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Fixed row height; DrawItem centers the text inside it.
            e.ItemHeight = 20;
        }

        /// <summary>
        /// 绘制Item。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxServerSpeed_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Paints the selected or normal background before the text.
                e.DrawBackground();
                e.DrawFocusRectangle();//焦点矩形
                float space;//间距
                RectangleF rectf;//使用特定的属性和矩形来初始化此类的新实例
                // Integer division centers the text: with a font height of 12, (20 - 12) / 2 = 4
                // px above it.
                space = (e.Bounds.Height - e.Font.Height) / 2;
                rectf = new RectangleF(e.Bounds.X, e.Bounds.Y + space, e.Bounds.Width, e.Font.Height);
                // Any drawing error, such as an item index the list no longer holds, is caught and
                // the row is left as painted.
                using (Brush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(listBoxServerSpeed.Items[e.Index].ToString(), e.Font, brush, rectf);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// 测试按钮。
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Starts a background speed test unless one is already running.
            serverLoad();
        }

        /// <summary>
        /// 退出按钮。
        /// </summary>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            // buttonExit is also the form's CancelButton, so Escape ends here too.
            Dispose();
        }

        private void new_child_MouseLeave(object sender, EventArgs e)
        {
            // Rereads the colors on each event and restores the base color; values above 255 leave
            // the color untouched.
            Hashtable htConfig = Global.Plugins.ConfigurationInfo.getSection("Systems");
            int colorR = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorR"], 300);
            int colorG = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorG"], 300);
            int colorB = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorB"], 300);
            if (colorB < 256 && colorR < 256 && colorG < 256)
            {
                ToolStripButton toolbutton = sender as ToolStripButton;
                if (toolbutton != null)
                {
                    toolbutton.BackColor = Color.FromArgb((byte)colorR, (byte)colorG, (byte)colorB);
                }
            }
        }

        private void new_child_MouseEnter(object sender, EventArgs e)
        {
            // Darkens by 30 per component, floored at 0, which matches the renderer's hover color.
            Hashtable htConfig = Global.Plugins.ConfigurationInfo.getSection("Systems");
            int colorR = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorR"], 300);
            int colorG = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorG"], 300);
            int colorB = ToolsLibrary.util.Tools.StrToInt((string)htConfig["ColorB"], 300);
            if (colorB < 256 && colorR < 256 && colorG < 256)
            {
                ToolStripButton toolbutton = sender as ToolStripButton;
                if (toolbutton != null)
                {
                    toolbutton.BackColor = Color.FromArgb((byte)Math.Max(colorR - 30, 0), (byte)Math.Max(colorG - 30, 0), (byte)Math.Max(colorB - 30, 0));
                }
            }
        }

        /// <summary>
        /// 确定按钮。
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            // Saves only a real change of selection, so reopening and confirming leaves the config
            // files untouched.
            if (firstSelectIndex != listBoxServerSpeed.SelectedIndex &&
                       listBoxServerSpeed.SelectedIndex != -1)
            {
                setServerInfo();
            }
            // Always notifies the login form before closing, passing the last clicked tab name.
            m_Form.comboBoxLoginRefresh(toolSelect);
            Dispose();
        }

        private void toolStripButtons_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Order matters: the name is recorded, the clicked tab alone is checked, then the list
            // is reloaded for its plugin.
            toolSelect = e.ClickedItem.Name;
            ChangeItemCheckState(e.ClickedItem);
            DisplayNetInfo(e.ClickedItem.Name);
        }

        private void DisplayNetInfo(string name)
        {
            // Looks up the plugin by the name mapped to the button and makes it current.
            myPlugin = Global.Plugins.AvailablePlugins.Find(htPluginsName[name]).Instance;
            if (myPlugin != null)
            {
                labelNetInfo.Text = name + "服务器列表";
                // Rebuilds the list and reselects that plugin's saved server, which resets
                // firstSelectIndex.
                serverSpeedDefault();
            }
        }

        private void ChangeItemCheckState(ToolStripItem toolstripitem)
        {
            // Checks only the clicked button and unchecks the rest. The casts hold because
            // AddNetInfoNode adds only ToolStripButtons.
            foreach (ToolStripItem item in toolStripButtons.Items)
            {
                if (toolstripitem.Name == item.Name)
                {
                    ((ToolStripButton)toolstripitem).CheckState = CheckState.Checked;
                }
                else
                {
                    ((ToolStripButton)item).CheckState = CheckState.Unchecked;
                }
            }
        }
    }
}
