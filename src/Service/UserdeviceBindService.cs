/*
 * Binds a user device through the current plugin off the UI thread. UserdeviceBindAsync checks its
 * arguments, packs the request and the callback into a WaitCallStateVO, and queues UserdeviceBind
 * on the thread pool. That method unpacks the state, calls the plugin's UserdeviceBind and passes
 * the response to the callback, which therefore runs on a thread-pool thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using OwnDrawControl.Gnnt.Control.MyMessageBox;

using SYSCommon;
using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;
using SYSCommon.VO.CommonVO;



using SysFrame.VO;

using UpdateCheckCom;
using PluginInterface.Interface;

namespace SysFrame.Service
{
    /// <summary>
    /// 绑定设备服务类
    /// </summary>
    public class UserdeviceBindService
    {
        /// <summary>
        /// 绑定设备
        /// </summary>
        /// <param name="userdeviceBindRequestVO">绑定设备协议VO</param>
        /// <param name="waitCallback">委托方法</param>
        public void UserdeviceBindAsync(UserdeviceBindRequestVO userdeviceBindRequestVO, WaitCallback waitCallback)
        {
            // The argument checks run on the caller's thread, before anything is queued.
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
            ThreadPool.QueueUserWorkItem(UserdeviceBind, waitCallStateVO);
            
        }

        /// <summary>
        /// 异步调用方法
        /// </summary>
        /// <param name="o">请求参数实体</param>
        private void UserdeviceBind(object o)
        {

            if (o == null)
            {
                throw new ArgumentNullException("异步绑定设备出错，参数waitCallback不能为null！！！");
            }
            UserdeviceBindResponseVO userdeviceBindResponsevo = null;

            // The casts assume the state was built by UserdeviceBindAsync. The request VO is
            // passed to the plugin unchanged.
            WaitCallStateVO waitCallStateVO = (WaitCallStateVO)o;
            WaitCallback waitCallback = waitCallStateVO.CallBack;
            UserdeviceBindRequestVO userdeviceBindRequestVO = (UserdeviceBindRequestVO)waitCallStateVO.RequestCondition;

            //调用插件绑定设备方法
            try
            {
                // If getting or calling the plugin throws, the error is logged and the response
                // stays null. The callback below is still invoked with that null, so it has to
                // handle a null response.
                userdeviceBindResponsevo = MemoryData.GetInstance().GetCurrentPlugin().UserdeviceBind(userdeviceBindRequestVO);
            }
            catch (Exception exception)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取当前登录的插件出错：" + exception.Message + exception.StackTrace);
            }

            //返回数据完成处理
            waitCallback(userdeviceBindResponsevo);           

        }
    }
}
