/*
 * Fetches a device-binding verification code from the currently logged-on plugin without blocking
 * the caller. GetUserdeviceIcodeByAsync checks its arguments, packs the request and callback into
 * a WaitCallStateVO and queues GetUserdeviceIcode on the thread pool, which calls the plugin and
 * then hands the response to the callback.
 */
using System;
using System.Threading;
using SYSCommon.VO.CommonVO;
using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;

namespace SysFrame.Service
{
    /// <summary>
    /// 获取设备绑定验证码服务类
    /// </summary>
    public class GetUserdeviceIcodeService
    {
        /// <summary>
        /// 异步获取验证码
        /// </summary>
        /// <param name="getUserdeviceIcodeRequestVO">获取验证码协议VO</param>
        /// <param name="waitCallback">委托方法（在线程池线程上调用，失败时参数为null）</param>
        public void GetUserdeviceIcodeByAsync(GetUserdeviceIcodeRequestVO getUserdeviceIcodeRequestVO, WaitCallback waitCallback)
        {
            if (getUserdeviceIcodeRequestVO == null)
            {
                throw new ArgumentNullException("异步获取验证码出错，参数getUserdeviceIcodeRequestVO不能为null！！！");
            }
            if (waitCallback == null)
            {
                throw new ArgumentNullException("异步获取验证码出错，参数waitCallback不能为null！！！");
            }
            WaitCallStateVO waitCallStateVO = new WaitCallStateVO();
            waitCallStateVO.RequestCondition = getUserdeviceIcodeRequestVO;
            waitCallStateVO.CallBack = waitCallback;
            // Returns at once; the callback runs later on a pool thread, so UI callers must
            // marshal it, for example through MemoryData.SynchContext.
            ThreadPool.QueueUserWorkItem(GetUserdeviceIcode, waitCallStateVO);
        }

        private void GetUserdeviceIcode(object o)
        {
            WaitCallStateVO waitCallStateVO = (WaitCallStateVO)o;
            GetUserdeviceIcodeResponseVO responseVO = null;
            try
            {
                // Any exception, including one from a missing current plugin, is logged and leaves
                // responseVO null.
                responseVO = MemoryData.GetInstance().GetCurrentPlugin().GetUserdeviceIcode((GetUserdeviceIcodeRequestVO)waitCallStateVO.RequestCondition);
            }
            catch (Exception exception)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取当前登录的插件出错：" + exception.Message + exception.StackTrace);
            }
            // Reached whether the plugin call succeeded or was logged as failed, so the callback
            // gets either the response or null.
            waitCallStateVO.CallBack(responseVO);
        }
    }
}
