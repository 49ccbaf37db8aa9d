using System;
using System.Text;

using System.Threading;
using UpdateCheckCom;
using System.Windows.Forms;
using OwnDrawControl.Zenvovel.Control.MyMessageBox;
using OwnDrawControl.Zenvovel.Control;

namespace SysFrame.Service
{
    /// <summary>
    /// 更新服务
    /// </summary>
    public class UpdateService
    {
        /// <summary>
        /// Set by the prompt on the UI thread and read afterwards by the check thread. Because the
        /// prompt is sent with Send, the write finishes before the read.
        /// </summary>
        private static bool isShowUpdateFrm = false;
        /// <summary>
        /// 启动线程对文件进行检测
        /// </summary>
        public static void StartCheckUpdateByAsync()
        {
            // If auto-update is turned off, no thread is started.
            if (!Config.IsAutoUpdate)
                return;
            Thread autoTread = new Thread(CheckUpdate);
            autoTread.Start();
        }

        /// <summary>
        /// 启动线程对文件进行检测
        /// </summary>
        private static void CheckUpdate()
        {
            try
            {

                MemoryData.GetInstance().SetMessageBoxColor(false);
                CheckForUpdate checkUpdate = new CheckForUpdate(Constans.UPDATELIST_PATH, MemoryData.GetInstance().SysFrameResource);
                //发现更新：根据更新级别进行处理
                if (checkUpdate.StartCheck())//开始检测版本
                {
                    //更新级别为第一级
                    if (checkUpdate.UpdateLevel == Constans.UPDATE_LEVEL)
                    {
                        //启动更新
                        checkUpdate.StartUpdate();
                        // Level UPDATE_LEVEL (1) is a forced update: it starts without asking and
                        // the client then exits.
                        Application.Exit();
                    }
                    else
                    {
                        // Send blocks this thread until the user answers the prompt on the UI
                        // thread.
                        MemoryData.GetInstance().SynchContext.Send(new SendOrPostCallback(MessageTitle), null);
                        if (isShowUpdateFrm)
                        {
                            //启动更新
                            checkUpdate.StartUpdate();
                            Application.Exit();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures are logged only at Debug level, so the client carries on without
                // updating.
                MemoryData.GetInstance().SysFrameLogger.Debug("检查更新出错，错误原因：" + exc.Message);
            }
        }
        private static void MessageTitle(Object o)
        {
            string strDebug = MemoryData.GetInstance().SysFrameResource.GetString("Sys_UpdateTitle");
            if (MyMessageBox.Show(MemoryData.GetInstance().SysFrameResource.GetString("Sys_UpdateContext"), strDebug, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                isShowUpdateFrm = true;
            }
        }
    }
}
