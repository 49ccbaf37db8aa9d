/*
 * Starts the Windows Forms client. It sets up the UI synchronization context and shared icon,
 * loads configuration, skin, screen scale, control layout, fonts and menus, and starts plugin
 * loading and update checks in the background. It then loops between the logon dialog and the main
 * window, showing the logon dialog again when the main window reports a relogon. After the loop
 * ends the process may relaunch itself.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SYSCommon;
using SysFrame.Service;
using SysFrame.View;

namespace SysFrame
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Saved in MemoryData so background callbacks can Post their results to this thread;
            // it must exist before any form or async service starts.
            WindowsFormsSynchronizationContext synchContext = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(synchContext);
            MemoryData.GetInstance().SynchContext = synchContext;
            CommonMemoryData.GetInstance().SysConfigInfo.SysIcon = (Icon)MemoryData.GetInstance().SysFrameResource.GetObject("Setup.ico");

            Config.InitSysFrameConfigInfo();
            // Reads SetSkinColor, which the next call uses, so these two lines must stay in this
            // order.
            SysFrameSetInfo.ReadSysFrameInfo();
            ReadSkinColorUrl.GetSkinColor(SysFrameSetInfo.SetSkinColor);
            // Must run before LoadControlLayout, which reads ScreenHandle.scaleX.
            ScreenHandle.Resize();
            ControlLayout.LoadControlLayout();
            SysFrameFonts.InitSysFrameFonts();
            MenuService.LoadNodesXml();
            // Runs in the background, so the logon dialog may open before any plugin is ready;
            // LogonFrm polls for them.
            PluginService.LoadPluginsByAsync();
            UpdateService.StartCheckUpdateByAsync();

            //登录窗体 → 主窗体；异地登录后可回到登录窗体
            bool isRelogon = false;
            do
            {
                LogonFrm logonFrm = new LogonFrm();
                if (logonFrm.ShowDialog() != DialogResult.OK)
                    break;
                MainFrm mainFrm = new MainFrm();
                // Blocks until the main window closes; its IsRelogon then decides whether the
                // logon dialog appears again.
                Application.Run(mainFrm);
                isRelogon = mainFrm.IsRelogon;
            } while (isRelogon);

            //更换皮肤后重启客户端
            if (MemoryData.GetInstance().IsStartSysFrame)
            {
                // Under Mono the executable is launched through the mono command with its path
                // quoted; elsewhere it is started directly.
                ProcessStartInfo startInfo = Type.GetType("Mono.Runtime") != null
                    ? new ProcessStartInfo("mono", "\"" + Application.ExecutablePath + "\"")
                    : new ProcessStartInfo(Application.ExecutablePath);
                startInfo.UseShellExecute = false;
                Process.Start(startInfo);
            }
        }
    }
}
