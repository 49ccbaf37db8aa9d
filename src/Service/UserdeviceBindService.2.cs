using System;

using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;
using System.Threading;
using SYSCommon.VO.CommonVO;

namespace SysFrame.Service
{
    /// <summary>
    /// 用户设备绑定Service类。该类用于用户绑定本机唯一标识
    /// </summary>
    public class UserdeviceBindService
    {
        /// <summary>
        /// 异步绑定设备
        /// </summary>
        /// <param name="userdeviceBindRequestVO">绑定设备的请求VO。</param>
        /// <param name="waitCallback">异步提交设备信息后返回函数</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void UserdeviceBindAsync(UserdeviceBindRequestVO userdeviceBindRequestVO, WaitCallback waitCallback)
        {
            if (userdeviceBindRequestVO == null)
            {
                throw new ArgumentNullException("异步绑定设备出错，参数addPcInfoRequestVO不能为null！！！");
            }
            if (waitCallback == null)
            {
                throw new ArgumentNullException("异步绑定设备出错，参数waitCallback不能为null！！！");
            }
            WaitCallStateVO waitCallStateVO = new WaitCallStateVO();
            waitCallStateVO.RequestCondition = userdeviceBindRequestVO;
            waitCallStateVO.CallBack = waitCallback;
            //传递userdeviceBindRequestVO和waitCallback
            ThreadPool.QueueUserWorkItem(new WaitCallback(UserdeviceBind), waitCallStateVO);
        }

        /// <summary>
        /// 绑定设备,回调方法
        /// </summary>  
        /// <param name="o">WaitCallStateVO类型的对象</param>
        /// <exception cref="ArgumentNullException">参数不能为null</exception>
        private void UserdeviceBind(Object o)
        {
            if (o == null)
            {
                // Runs on a thread-pool thread, so an exception here is not seen by the caller and
                // ends the process.
                throw new ArgumentNullException("异步绑定设备出错，参数waitCallback不能为null！！！");
            }
            // Stays null if the plugin call fails, and the callback then receives null.
            UserdeviceBindResponseVO userdeviceBindResponseVO = null;
            WaitCallStateVO waitCallStateVO = (WaitCallStateVO)o;
            WaitCallback CallBack = waitCallStateVO.CallBack;
            UserdeviceBindRequestVO userdeviceBindRequestVO = (UserdeviceBindRequestVO)waitCallStateVO.RequestCondition;
            try
            {
                //调用插件绑定设备
                userdeviceBindResponseVO = MemoryData.GetInstance().GetCurrentPlugin().UserdeviceBind(userdeviceBindRequestVO);
            }
            catch (Exception ex)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取当前登录的插件出错：" + ex.Message + ex.StackTrace);
            }
            // The callback always runs on the pool thread, whether or not the bind succeeded.
            CallBack(userdeviceBindResponseVO);
        }
    }
}
