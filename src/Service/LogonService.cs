/*
 * Runs a login through the current plugin off the UI thread. LogonByAsync checks its arguments,
 * packs the login data and the callback into a WaitCallStateVO, and queues Logon on the thread
 * pool. Logon unpacks that state, calls the plugin's Logon and reports back through the callback
 * with a LogonResultInfoVO. The callback therefore runs on a thread-pool thread, so any UI work it
 * does has to be marshalled back to the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using OwnDrawControl.Gnnt.Control.MyMessageBox;

using SYSCommon;
using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;
using SYSCommon.VO.CommonVO;



using SysFrame.VO;

using UpdateCheckCom;


using GnntComponent.Notifier;
using PluginInterface.Interface;

namespace SysFrame.Service
{
    /// <summary>
    /// 登录服务类
    /// </summary>
    public class LogonService
    {
        /// <summary>
        /// 异步登录方法
        /// </summary>
        /// <param name="logonInfoVO">登录参数实体类</param>
        /// <param name="waitCallback">登录执行方法</param>
        public void LogonByAsync(LogonInfoVO logonInfoVO, WaitCallback waitCallback)
        {
            // Both checks run on the caller's thread, so a missing argument throws here instead of
            // inside the queued work item.
            if (logonInfoVO == null)
            {
                throw new ArgumentNullException("异步登录出错，参数logonInfoVO不能为null！！！");
            }
            if (waitCallback == null)
            {
                throw new ArgumentNullException("异步登录出错，参数waitCallback不能为null！！！");
            }
            WaitCallStateVO waitCallStateVO = new WaitCallStateVO();
            waitCallStateVO.RequestCondition = logonInfoVO;
            waitCallStateVO.CallBack = waitCallback;
            ThreadPool.QueueUserWorkItem(Logon, waitCallStateVO);


        }

        /// <summary>
        /// 主要的登录方法
        /// </summary>
        /// <param name="o">登录参数信息</param>
        private void Logon(object o)
        {
            if (o == null)
            {
                throw new ArgumentNullException("异步登录出错，参数waitCallback不能为null！！！");
            }
            WaitCallStateVO waitCallStateVO = (WaitCallStateVO)o;
            WaitCallback waitCallback = waitCallStateVO.CallBack;
            LogonInfoVO logonInfoVO = (LogonInfoVO)waitCallStateVO.RequestCondition;
            string logonResultInfo = "";
            bool isLogonSuccess = false;
            //调用插件的登录方法
            try
            {
                // If getting or calling the plugin throws, the exception is logged and
                // isLogonSuccess stays false. The callback still receives a failed result instead
                // of the work item ending without a report.
                isLogonSuccess = MemoryData.GetInstance().GetCurrentPlugin().Logon(logonInfoVO, out logonResultInfo);
            }
            catch (Exception exception)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取当前登录的插件出错：" + exception.Message + exception.StackTrace);
            }

            //登录成功完登录处理
            if (waitCallback != null)
            {
                LogonResultInfoVO logonResultInfoVO = new LogonResultInfoVO();
                logonResultInfoVO.IsLogonSuccess = isLogonSuccess;
                logonResultInfoVO.ResultInfo = logonResultInfo;
                waitCallback(logonResultInfoVO);
            }

        }

    }
}
