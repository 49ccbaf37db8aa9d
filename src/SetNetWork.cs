/*
 * A dialog for choosing between two server options, stored as "CurServer" in the "Systems"
 * configuration section, with a button that opens a proxy dialog. On load it fills captions and
 * the icon from the resource manager and checks one radio button from the stored value. The radio
 * CheckedChanged handlers set isUpdate, and so does a change in Proxy.ini contents across the
 * proxy dialog. OK and Apply call saveXml only while isUpdate is true. isUpdate and isApply are
 * public fields the caller can read once the dialog closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ToolsLibrary.util;

using MELNOTOR.Log;
using System.IO;

namespace SysFrame
{
    public partial class SetNetWork : Form
    {
        /// <summary>
        /// Set by either radio CheckedChanged handler and by a Proxy.ini change. Load checks a
        /// radio button that was unchecked, which raises CheckedChanged, so isUpdate is already
        /// true once Load gets past that step.
        /// </summary>
        public bool isUpdate = false;
        /// <summary>
        /// Set only by Apply, even when nothing is saved; OK leaves it unchanged.
        /// </summary>
        public bool isApply = false;

        /// <summary>
        /// 服务器类型
        /// </summary>
        private bool isTelecomServer = false;

        /// <summary>
        /// 运行环境
        /// </summary>
        private string _EnvironmentKey = "DefaultEnvironment";

        /// <summary>
        /// Nothing in this class assigns _EnvironmentKey, so this returns "DefaultEnvironment".
        /// </summary>
        public string EnvironmentKey
        {
            get { return _EnvironmentKey; }
        }

        public SetNetWork()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it needs cbRunMode to exist.
            BindRunMode();
        }

        /// <summary>
        /// Only clears the combo box, so cbRunMode has no items and the selection loop in Load has
        /// nothing to visit.
        /// </summary>
        private void BindRunMode()
        {
            try
            {
                cbRunMode.Items.Clear();
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Compares the whole text of Proxy.ini before and after the modal proxy dialog. A missing
        /// file counts as an empty string, so creating, deleting or editing the file all set
        /// isUpdate. For example, no file before and "x" after gives "" against "x", so isUpdate
        /// becomes true. The relative path resolves against the process's current directory.
        /// </summary>
        private void btSetProxy_Click(object sender, EventArgs e)
        {
            try
            {
                string strOldValue = string.Empty;
                if (File.Exists("Proxy.ini"))
                {
                    
                    StreamReader re = new StreamReader("Proxy.ini");
                    strOldValue = re.ReadToEnd();
                    re.Close();
                }
               

                SetProxyServer frm = new SetProxyServer();
                // ShowDialog blocks until the proxy dialog closes, so the second read sees
                // whatever that dialog wrote.
                frm.ShowDialog();

                string strNewValue = string.Empty;
                if (File.Exists("Proxy.ini"))
                {

                    StreamReader re = new StreamReader("Proxy.ini");
                    strNewValue = re.ReadToEnd();
                    re.Close();
                }
                if (!strOldValue.Equals(strNewValue))
                {
                    isUpdate = true;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The notice that the change takes effect at the next login is shown on every OK,
                // whether or not anything is saved.
                MessageBox.Show("此次修改网络设置将在下次登录时生效。", "系统提示", MessageBoxButtons.OK);
                if (isUpdate)
                {
                    saveXml(isTelecomServer);
                }
                // Reached only when nothing above throws. saveXml catches its own errors, so a
                // failed save still closes the form with OK.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike OK, Apply keeps the form open, so the user can apply several times.
                this.isApply = true;
                if (isUpdate)
                {
                    saveXml(isTelecomServer);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Maps the flag to the stored code: true writes "0" and false writes "1". This matches
        /// Load, where 0 checks rbServerTel. Errors are shown and logged here but not rethrown, so
        /// the calling button handler carries on.
        /// </summary>
        private void saveXml(bool isTelecom)
        {
            try
            {


                int intServerType = 0;
                if (isTelecom)
                    intServerType = 0;
                else
                    intServerType = 1;

                Global.Plugins.ConfigurationInfo.updateValue("Systems", "CurServer", intServerType.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Only a stored value of exactly 0 checks rbServerTel. Any other number checks
        /// rbServerNet. Clearing the other button first keeps exactly one checked.
        /// </summary>
        private void SetNetWork_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = Global.Plugins.PMESResourceManager.GetString("PMESStr_BTSETNETWORK");
                BtOK.Text = Global.Plugins.PMESResourceManager.GetString("PMESStr_BTOK");
                btCancel.Text = Global.Plugins.PMESResourceManager.GetString("PMESStr_BTCANCEL");
                btApply.Text = Global.Plugins.PMESResourceManager.GetString("PMESStr_BTAPPLY");
                btSetProxy.Text = Global.Plugins.PMESResourceManager.GetString("PMESStr_BTSETPROXY");

                gbServerType.Text = Global.Plugins.PMESResourceManager.GetString("PMESStr_GBSERVERTYPE");
                rbServerNet.Text  = Global.Plugins.PMESResourceManager.GetString("PMESStr_RBSERVERNET");
                rbServerTel.Text  = Global.Plugins.PMESResourceManager.GetString("PMESStr_RBSERVERTEL");
                
                this.Icon = (Icon)Global.Plugins.PMESResourceManager.GetObject("Setup.ico");

                System.Collections.Hashtable hashtable = Global.Plugins.ConfigurationInfo.getSection("Systems");
                // The raw "CurServer" string from the section's Hashtable is converted by
                // Tools.StrToInt before the comparison.
                int CurServer = Tools.StrToInt((string)hashtable["CurServer"]);
                if (CurServer == 0)
                {
                    rbServerNet.Checked = false;
                    rbServerTel.Checked = true;
                }
                else
                {
                    rbServerTel.Checked = false;
                    rbServerNet.Checked = true;
                }

                // Looks for an item whose Key matches runEnvironment, ignoring case. Every item
                // must be an EnvCBListItem or the cast throws.
                string runEnvironment = "";
                for (int i = 0; i < cbRunMode.Items.Count; i++)
                {
                    EnvCBListItem item = (EnvCBListItem)cbRunMode.Items[i];

                    if (item.Key.ToLower().CompareTo(runEnvironment.ToLower()) == 0)
                    {
                        cbRunMode.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Raised on both check and uncheck, and Checked is not read. isTelecomServer ends up with
        /// whichever button raised the event last.
        /// </summary>
        private void rbServerNet_CheckedChanged(object sender, EventArgs e)
        {
            isUpdate = true;
            isTelecomServer = false;
        }

        /// <summary>
        /// Mirrors rbServerNet_CheckedChanged. It runs on both check and uncheck and sets the flag
        /// to the telecom value.
        /// </summary>
        private void rbServerTel_CheckedChanged(object sender, EventArgs e)
        {
            isUpdate = true;
            isTelecomServer = true;
        }

       

        /// <summary>
        /// Empty handlers wired in InitializeComponent. label1 and cbRunMode are created hidden
        /// there.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void cbRunMode_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


    }
}
