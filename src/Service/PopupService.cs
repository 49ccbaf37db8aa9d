/*
 * Shows the program's pop-up windows and acts on their results: the commitment dialog after login,
 * the exit prompt, the market board, the first-login password dialog, the last-login notice and
 * the online account page. The modal helpers create a form, block in ShowDialog, and turn its
 * DialogResult into a bool. Settings come from SysFrame.Config, and texts and images come from the
 * resource set held by MemoryData.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using SYSCommon;
using SYSCommon.VO.CommonVO;

using GnntComponent.Notifier;
using SysFrame.Service;

namespace SysFrame.Service
{
    public class PopupService
    {
        #region 是否显示资产

        public bool DisplayBalance()
        {
            bool isDisplay = true;
            try
            {
                bool isDisplayBalance = SysFrame.Config.IsDisplayBalance;
            }
            catch (Exception)
            {
            }
            return isDisplay;
        }

        #endregion

        #region 弹出承诺书
        /// <summary>
        /// 进入程序后弹出承诺书
        /// </summary>
        /// <returns>返回弹出与否的结果</returns>
        public static bool DisplayCommit()
        {
            // The result starts as true, so any exception inside the try also returns true, as if
            // the user had accepted.
            bool isDisplay = true;
            try
            {
                bool isDisplayCommit = SysFrame.Config.IsDisplayCommit;             //是否启用显示承诺书
                bool isFirstLogon = SysFrame.Config.IsFirstLogon;                   //是否首次登录
                string exemptUserList = SysFrame.Config.IsDisplayCommitday; //不弹出承诺书的用户列表（以;分隔）
                string[] exemptUsers = null;
                bool isNotExempt = true;
                List<string> exemptUserIDs = new List<string>();
                // For example, a list "u1;;u2" yields the IDs u1 and u2, because empty parts are
                // dropped. A null or empty list exempts nobody.
                if (!string.IsNullOrEmpty(exemptUserList))
                {
                    exemptUsers = exemptUserList.Split(';');
                }
                if (exemptUsers != null)
                {
                    for (int i = 0; i < exemptUsers.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(exemptUsers[i]))
                        {
                            exemptUserIDs.Add(exemptUsers[i]);
                        }
                    }
                    // The current UserID must match an entry exactly, using ordinary
                    // case-sensitive string equality.
                    if (exemptUserIDs.Contains(SysFrame.Config.UserID))
                    {
                        isNotExempt = false;
                    }
                }

                // The dialog appears only when display is enabled, this is a first logon, and the
                // user is not exempt. Otherwise the method returns true without showing anything.
                if (isDisplayCommit && isFirstLogon && isNotExempt)
                {
                    System.Windows.Forms.Form frmDisplayCommit = new SysFrame.View.Popup.CommitmentFrm();
                    frmDisplayCommit.ShowDialog();

                    // Only a No result reports false; any other result counts as accepted.
                    if (frmDisplayCommit.DialogResult == DialogResult.No)
                    {
                        isDisplay = false;
                    }
                }

            }
            catch (Exception)
            {
            }
            return isDisplay;
        }
        #endregion

        #region 弹出退出窗体
        /// <summary>
        /// 是否退出
        /// </summary>
        /// <returns>表示是否退出</returns>
        public static bool DisplayExit(int type)
        {
            bool isExit = true;
            Form form = new SysFrame.View.Popup.ExitTipForm(type);
            form.ShowDialog();

            // Only Cancel keeps the program running; any other result is treated as a confirmed
            // exit.
            if (form.DialogResult == DialogResult.Cancel)
            {
                isExit = false;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after its result has been read.
            form.Dispose();
            return isExit;

        }
        #endregion

        #region 弹出行情看板
        /// <summary>
        /// 弹出行情看板
        /// </summary>
        public void DisplayMarketBoard()
        {
            SysFrame.View.Popup.MarketBoardFrm frm = new SysFrame.View.Popup.MarketBoardFrm();
            // Show is modeless, so this returns at once and the board stays open on its own.
            frm.Show();
        }
        #endregion

        #region 弹出初始密码修改窗口处理

        /// <summary>
        /// 弹出窗口显示是否更换密码
        /// </summary>
        /// <returns>返回弹出结果</returns>
        public static bool DisplayChangePW(bool IsChangeTradePWD, bool IsChangeFundPWD)
        {
            bool isDisplay = true;
            Form form = new SysFrame.View.Popup.FirstChangePWFrm(IsChangeTradePWD, IsChangeFundPWD);

            form.ShowDialog();

            // Returns false only for No. As in DisplayExit, the form is disposed after its result
            // is read.
            if (form.DialogResult == DialogResult.No)
            {
                isDisplay = false;
            }
            else
            {
                isDisplay = true;
            }
            form.Dispose();
            return isDisplay;
        }
        #endregion

        #region 弹出提示登陆时间的IP
        /// <summary>
        /// 提示登陆时间的IP
        /// </summary>
        public static void ShowLogonInfo(bool isDisplayLastIP)
        {
            try
            {
                // Nothing is shown before login. Nothing is shown either when the last login time
                // is empty or when the caller passes false.
                if (!MemoryData.GetInstance().IsLogoned)
                {
                    return;
                }

                UserLogonedInfoVO userLogonedInfo = CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo;
                if ((userLogonedInfo != null && userLogonedInfo.LastTime != null && userLogonedInfo.LastTime.Length > 0) && isDisplayLastIP)
                {
                    Image informationPicture = (Image)MemoryData.GetInstance().SysFrameResource.GetObject("InfoPic");
                    Image closePicture = (Image)MemoryData.GetInstance().SysFrameResource.GetObject("InfoClose");
                    // If either resource image is missing, the notice is silently skipped.
                    if (informationPicture != null && closePicture != null)
                    {
                        Bitmap bitmap = new Bitmap(informationPicture);
                        Bitmap popCloseBitmap = new Bitmap(closePicture);

                        TaskbarNotifier notifier = new TaskbarNotifier();
                        notifier.SetBackgroundBitmap(bitmap, Color.FromArgb(0, 0, 255));
                        notifier.SetCloseBitmap(popCloseBitmap, Color.FromArgb(0, 0, 255), new Point(210, 5));
                        notifier.TitleRectangle = new Rectangle(70, 30, 85, 22);
                        notifier.ContentRectangle = new Rectangle(41, 60, 150, 52);
                        notifier.AutoHide = true;
                        string strInfo = MemoryData.GetInstance().SysFrameResource.GetString("LoginInfo");
                        string strTime = MemoryData.GetInstance().SysFrameResource.GetString("LastLoginTime");
                        string strIP = MemoryData.GetInstance().SysFrameResource.GetString("LastLoginIP");

                        // The body is the LastLoginTime text plus the time, a line break, then the
                        // LastLoginIP text plus the address. LastIP is not checked for null, so a
                        // null address throws here and is only logged.
                        notifier.Show(strInfo, strTime + userLogonedInfo.LastTime.ToString() + "\r\n" + strIP + userLogonedInfo.LastIP.ToString(), 500, 5000, 500);
                    }
                }
            }
            catch (Exception e)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("弹出上次登陆的时间及ip出错，错误原因：" + e.Message + e.StackTrace);
            }
        }
        #endregion

        #region 在线开户
        /// <summary>
        /// 在线开户
        /// </summary>
        public static void AccountOnline()
        {
            string url = SysFrame.Config.AccountOnlineUrl;
            // An empty address does nothing, and the value 1 shows a warning asking for an address
            // to be configured. Anything else is passed to Process.Start, whose exceptions are not
            // caught here.
            if (!string.IsNullOrEmpty(url))
            {
                //提示没有配置在线开户的地址
                if (url == "1")
                {
                    OwnDrawControl.Gnnt.Control.MyMessageBox.MyMessageBox.Show("请配置在线开户地址！", "提示",
                                               MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    System.Diagnostics.Process.Start(url);
                }
            }
        }
        #endregion
    }
}
