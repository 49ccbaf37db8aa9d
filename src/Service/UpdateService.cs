/*
 * When auto-update is enabled, checks for a client update on a separate thread. Depending on the
 * update level, it installs the update at once or after the user agrees, then exits the program.
 * The prompt and the exit are sent to the UI thread through MemoryData's synchronization context,
 * while the check itself runs off that thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using UpdateCheckCom;
using OwnDrawControl.Gnnt.Control.MyMessageBox;

namespace SysFrame.Service
{
    /// <summary>
    /// 升级服务类
    /// </summary>
    public class UpdateService
    {
        /// <summary>
        /// 是否显示升级窗体
        /// </summary>
        private static bool isShowUpdateFrm = false;

        /// <summary>
        /// 异步执行升级
        /// </summary>
        public static void StartCheckUpdateByAsync()
        {
            //判断客户端是否自动升级，如果判断为否，则直接进入程序，不检查是否升级
            if (!SysFrame.Config.IsAutoUpdate)
            {
                return;
            }
            //开一个单独的线程处理检查升级
            Thread checkThread = new Thread(CheckUpdate);
            checkThread.Start();
        }

        /// <summary>
        /// 检查升级
        /// </summary>
        private static void CheckUpdate()
        {
            //检查是否有更新
            try
            {
                MemoryData.GetInstance().SetMessageBoxColor(false);
                CheckForUpdate cfu = new CheckForUpdate("UpdateList.xml", MemoryData.GetInstance().SysFrameResource);
                if (cfu.StartCheck())
                {
                    //判断如果是强制升级，则系统自动升级
                    if (cfu.UpdateLevel == Constans.UPDATE_LEVEL)
                    {
                        // Reached when UpdateLevel equals Constans.UPDATE_LEVEL. The update starts
                        // without asking, and Application.Exit then runs on the UI thread.
                        cfu.StartUpdate();
                        MemoryData.GetInstance().SynchContext.Send(o => Application.Exit(), null);
                    }
                    else
                    {
                        // Send blocks until MessageTitle returns on the UI thread, so
                        // isShowUpdateFrm already holds the user's answer when it is tested next.
                        MemoryData.GetInstance().SynchContext.Send(MessageTitle, null);

                        if (isShowUpdateFrm)
                        {
                            cfu.StartUpdate();
                            MemoryData.GetInstance().SynchContext.Send(o => Application.Exit(), null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in the check or the update is logged at Debug level, and the program
                // keeps running.
                MemoryData.GetInstance().SysFrameLogger.Debug("检查更新出错，错误原因：" + e.Message);
            }
        }

        /// <summary>
        /// 异步提示框
        /// </summary>
        /// <param name="o">弹出参数</param>
        private static void MessageTitle(object o)
        {
            string titleInfo = MemoryData.GetInstance().SysFrameResource.GetString("Sys_UpdateTitle");//获得升级提示

            if (MyMessageBox.Show(MemoryData.GetInstance().SysFrameResource.GetString("Sys_UpdateContext"), titleInfo,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                // Only OK sets the flag that makes CheckUpdate start the update.
                isShowUpdateFrm = true;
            }
        }
    }
}
