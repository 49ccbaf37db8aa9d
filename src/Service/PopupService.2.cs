using System;
using System.Collections.Generic;
using System.Text;
using OwnDrawControl.Zenvovel.Control.MyMessageBox;

using System.Windows.Forms;
using SysFrame.View.Popup;
using ZenvovelComponent.Notifier;
using SYSCommon;

namespace SysFrame.Service
{
    public class PopupService 
    {

        /// <summary>
        /// 主界面是否显示资金
        /// </summary>
        /// <returns><code>true</code>显示；<code>false</code>不显示</returns>
        public bool DisplayBalance()
        {
            // The result is always true; the configured value is read but does not affect the
            // return.
            bool displayResult = true;
            try
            {
                bool isDisplayBalance = Config.IsDisplayBalance;
            }
            catch (Exception)
            {
            }
            return displayResult;
        }

        /// <summary>
        /// 是否显示承诺书
        /// </summary>
        /// <returns><code>true</code>显示问题窗口；<code>false</code>否则，不显示</returns>
        public static bool DisplayCommit()
        {
            // Defaults to true, so an exception while reading the settings or showing the form
            // still lets the caller proceed.
            bool displayResult = true;
            try
            {
                bool commit = Config.IsDisplayCommit;
                bool firstLogon = Config.IsFirstLogon;
                // A semicolon-separated list of user IDs, with empty entries ignored; e.g.
                // "u1;;u2" becomes [u1, u2], and a listed current user skips the dialog.
                string CommitedUser = Config.IsDisplayCommitday;
                string[] arr = null;
                bool bContinue = true;
                List<string> list = new List<string>();
                if (!string.IsNullOrEmpty(CommitedUser))
                    arr = CommitedUser.Split(';');
                if (arr != null)
                {
                    for (int i = 0; i < arr.Length; ++i)
                    {
                        if (!string.IsNullOrEmpty(arr[i]))
                            list.Add(arr[i]);
                    }
                    if (list.Contains(Config.UserID))
                        bContinue = false;
                }
                // The commitment form is shown only if it is enabled, this is the first logon, and
                // the user is not in the list.
                if (commit && firstLogon && bContinue)
                {
                    Form commitmentFrm = new CommitmentFrm();
                    commitmentFrm.ShowDialog();
                    // Only an explicit No refuses; closing the form any other way counts as
                    // accepted.
                    if (commitmentFrm.DialogResult == DialogResult.No)
                        displayResult = false;
                }
            }
            catch (Exception)
            {
            }
            return displayResult;

        }

        
        /// <summary>
        /// 显示退出对话框
        /// </summary>
        /// <param name="type">退出类型，0：灵活交易，1：普通交易。</param>
        /// <returns><code>true</code>确认退出；<code>false</code>取消退出</returns>
        public static bool DisplayExit(int type)
        {
            bool displayResult = true;
            Form exitTipForm = new ExitTipForm(type);
            exitTipForm.ShowDialog();
            // Only Cancel refuses the exit; any other result confirms it.
            if (exitTipForm.DialogResult == DialogResult.Cancel)
                displayResult = false;
            return displayResult;
        }

        /// <summary>
        /// 显示行情面板
        /// </summary>
        public void DisplayMarketBoard()
        {
            MarketBoardFrm frm = new MarketBoardFrm();
            frm.Show();
        }

        /// <summary>
        /// 修改交易密码窗口和资金密码窗口
        /// </summary>
        /// <param name="IsChangeTradePWD">是否修改交易密码</param>
        /// <param name="IsChangeFundPWD">是否修改资金密码</param>
        /// <returns></returns>
        public static bool DisplayChangePW(bool IsChangeTradePWD, bool IsChangeFundPWD)
        {
            bool displayResult = true;
            Form firstChangePWFrm = new FirstChangePWFrm(IsChangeTradePWD, IsChangeFundPWD);
            firstChangePWFrm.ShowDialog();
            // Only No counts as a refusal; any other result counts as accepted.
            if (firstChangePWFrm.DialogResult == DialogResult.No)
                displayResult = false;
            else
                displayResult = true;
            return displayResult;
        }

        /// <summary>
        /// 弹出上次登陆的ip及登陆时间
        /// </summary>
        public static void ShowLogonInfo(bool isDisplayLastIP)
        {
            try
            {
                if (!MemoryData.GetInstance().IsLogoned)
                    return;
                SYSCommon.VO.CommonVO.UserLogonedInfoVO userInfo = SYSCommon.CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo;
                // Nothing is shown unless the user is logged on, a last logon time exists and the
                // caller asks for it.
                if (userInfo != null && userInfo.LastTime != null && userInfo.LastTime.Length > 0 && isDisplayLastIP)
                {
                    System.Drawing.Image popupImage = (System.Drawing.Image)MemoryData.GetInstance().SysFrameResource.GetObject("InfoPic");
                    System.Drawing.Image popupCloseImage = (System.Drawing.Image)MemoryData.GetInstance().SysFrameResource.GetObject("InfoClose");
                    // The notifier is skipped quietly when either resource image is missing.
                    if (popupImage != null && popupCloseImage != null)
                    {
                        System.Drawing.Bitmap infoPicbitmap = new System.Drawing.Bitmap(popupImage);
                        System.Drawing.Bitmap infoClosebitmap = new System.Drawing.Bitmap(popupCloseImage);
                        TaskbarNotifier tb = new TaskbarNotifier();
                        // Pure blue (0,0,255) in both bitmaps is the colour the notifier treats as
                        // transparent.
                        tb.SetBackgroundBitmap(infoPicbitmap, System.Drawing.Color.FromArgb(0, 0, 255));
                        tb.SetCloseBitmap(infoClosebitmap, System.Drawing.Color.FromArgb(0, 0, 255), new System.Drawing.Point(210, 5));
                        tb.TitleRectangle = new System.Drawing.Rectangle(70, 30, 85, 22);
                        tb.ContentRectangle = new System.Drawing.Rectangle(41, 60, 150, 52);
                        tb.AutoHide = true;
                        string title = MemoryData.GetInstance().SysFrameResource.GetString("LoginInfo");
                        string strTime = MemoryData.GetInstance().SysFrameResource.GetString("LastLoginTime");
                        string strIP = MemoryData.GetInstance().SysFrameResource.GetString("LastLoginIP");
                        // The last three numbers are the show, stay and hide times in
                        // milliseconds: 500 ms in, 5 s visible, 500 ms out.
                        tb.Show(title, strTime + userInfo.LastTime.ToString() + "\r\n" + strIP + userInfo.LastIP.ToString(),
                             500, 5000, 500);

                    }
                }
            }
            catch (Exception exc)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("弹出上次登陆的时间及ip出错，错误原因：" + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// 后台网上开户url
        /// </summary>
        public static void AccountOnline()
        {
            string accountOnlineUrl = string.Empty;
            accountOnlineUrl = Config.AccountOnlineUrl;
            if (!string.IsNullOrEmpty(accountOnlineUrl))
            {
                // The value "1" marks an address that has not been set up, so a warning is shown
                // instead of launching it.
                if (accountOnlineUrl == "1")
                {
                    MyMessageBox.Show("请配置在线开户地址！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The configured string is handed to the shell, which opens it with the
                    // program it is associated with.
                    System.Diagnostics.Process.Start(accountOnlineUrl);
                }
            }
        }

    }
}
