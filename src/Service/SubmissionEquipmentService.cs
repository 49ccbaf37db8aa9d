/*
 * Submits device information in the background: SubmissionEquipmentAsync checks its arguments,
 * packs request and callback into a WaitCallStateVO and queues SubmissionEquipment on the thread
 * pool. The worker unpacks that state, has the current plugin from MemoryData submit the request,
 * logs any exception and then calls the callback with the response.
 */
using System;

using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;
using System.Threading;
using SYSCommon.VO.CommonVO;

namespace SysFrame.Service
{
    /// <summary>
    /// 设备信息上传Service类。该类负责上传PC唯一信息（获得供用户绑定的PC唯一标识）
    /// </summary>
    public class SubmissionEquipmentService
    {
        /// <summary>
        /// 异步提交设备信息
        /// </summary>
        /// <param name="submissionEquipmentRequestVO">提交设备信息的请求VO。</param>
        /// <param name="waitCallback">异步提交设备信息后返回函数</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void SubmissionEquipmentAsync(SubmissionEquipmentRequestVO submissionEquipmentRequestVO, WaitCallback waitCallback)
        {
            // Both checks run on the caller's thread, so a null argument throws here rather than
            // on a pool thread.
            if (submissionEquipmentRequestVO == null)
            {
                throw new ArgumentNullException("异步提交设备信息出错，参数submissionEquipmentRequestVO不能为null！！！");
            }
            if (waitCallback == null)
            {
                throw new ArgumentNullException("异步提交设备信息出错，参数waitCallback不能为null！！！");
            }
            // The thread pool hands over only one state object, so request and callback travel
            // together in this VO.
            WaitCallStateVO waitCallStateVO = new WaitCallStateVO();
            waitCallStateVO.RequestCondition = submissionEquipmentRequestVO;
            waitCallStateVO.CallBack = waitCallback;
            //传递submissionEquipmentRequestVO和waitCallback
            ThreadPool.QueueUserWorkItem(new WaitCallback(SubmissionEquipment), waitCallStateVO);
        }

        /// <summary>
        /// 提交设备信息,回调方法
        /// </summary>  
        /// <param name="o">WaitCallStateVO类型的对象</param>
        /// <exception cref="ArgumentNullException">参数不能为null</exception>
        private void SubmissionEquipment(Object o)
        {
            if (o == null)
            {
                throw new ArgumentNullException("异步提交设备信息出错，参数waitCallback不能为null！！！");
            }
            // Stays null if the plugin call throws, so the callback then receives null.
            SubmissionEquipmentResponseVO submissionEquipmentResponseVO = null;
            // The cast assumes the state came from SubmissionEquipmentAsync; another type throws
            // InvalidCastException.
            WaitCallStateVO waitCallStateVO = (WaitCallStateVO)o;
            WaitCallback CallBack = waitCallStateVO.CallBack;
            SubmissionEquipmentRequestVO submissionEquipmentRequestVO = (SubmissionEquipmentRequestVO)waitCallStateVO.RequestCondition;
            try
            {
                //调用插件提交设备信息
                submissionEquipmentResponseVO = MemoryData.GetInstance().GetCurrentPlugin().SubmissionEquipment(submissionEquipmentRequestVO);
            }
            catch (Exception ex)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取当前登录的插件出错：" + ex.Message + ex.StackTrace);
            }
            // Runs on the pool thread whether the submission succeeded or failed.
            CallBack(submissionEquipmentResponseVO);
        }
    }
}
