/*
 * Forwards control events from the UI library to the native message processor. Each static handler
 * takes the frame proxy, fetches its native frame, passes the control ID and indices through, and
 * turns the native result into a bool. An instance holds no state, and its disposal hooks are
 * empty.
 */
using System;
using TalretecOfficeModule;
using System.Runtime.InteropServices;

namespace HwordAppModule
{
    /// <summary>
    /// 窗口工厂的事件处理辅助类，处理窗口工厂的消息
    /// 用以实现事件的分发
    /// </summary>
    public class HwordFrameWidgetEventHandleHelper : IDisposable
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public HwordFrameWidgetEventHandleHelper()
        {
        }
        private void disposeNative()
        {
        }
        private void disposeManaged()
        {
        }
        /// <summary>
        /// 功能范围:public（选项变化时通知ui库）
        /// 
        /// 点击某个控件的子项时通知UI库,不会进入子对象,只传给Bridge,Bridge决定
        /// 是否需要用图元的StdCmdCommitResult,如果调用那么自动调用StdCmd.SetProperty(HDP_Select)
        ///
        /// 参数:frame - UI库Hword知识库对象代理
        ///      ctrlId - 控件ID
        ///      groupIndex - 当前激活组ID      
        ///      itemIndex - 子项索引
        ///      preview - 本次调用是否是预览操作
        /// 返回值:true - 成功,false - 失败
        /// </summary>
        public static unsafe bool OnGroupItemSelected(HwordFrameProxy frame, int nCtrlID, int nGroupIndex, int nItemIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool bPreview)
        {
            // The control ID is cast to uint, so -1 arrives as 4294967295; bPreview is sent as 1
            // or 0, and only a native result of 1 counts as success. A null frame throws
            // NullReferenceException before the native call is made.
            return CProcessMsgIMpl.PMI_OnGroupItemSelected(frame.GetNativeFrame(), (uint)nCtrlID, nGroupIndex, nItemIndex, bPreview ? 1 : 0) == 1;
        }
        
        /// <summary>
        /// 功能范围:public（列表框选项变化时通知ui库）
        /// 
        /// 列表框选项变化时的消息处理函数
        ///
        /// 参数:frame - UI库Hword知识库对象代理
        ///      ctrlId - 列表框控件ID
        ///      itemIndex - 子项索引
        /// 返回值:true - 成功,false - 失败
        /// </summary>
        public static unsafe bool OnListChange(HwordFrameProxy frame, int nCtrlID, int nItemIndex)
        {
            // Unlike in OnGroupItemSelected, the control ID is passed as a signed int; only a
            // result of exactly 1 counts as success.
            return CProcessMsgIMpl.PMI_OnListChange(frame.GetNativeFrame(), nCtrlID, nItemIndex) == 1;
        }
        
        /// <summary>
        /// 功能范围:public（数值调节框选项变化时通知ui库）
        /// 
        /// 数值调节框选项变化时的消息处理函数
        ///
        /// 参数:frame - UI库Hword知识库对象代理
        ///      ctrlId - 列表框控件ID
        ///      value - 当前数值
        /// 返回值:true - 成功,false - 失败
        /// </summary>
        public static unsafe bool OnSpinChange(HwordFrameProxy frame, int nCtrlID, double value)
        {
            // Here the native result is compared with true rather than 1, and the spin value is
            // passed through unchanged as a double.
            return CProcessMsgIMpl.PMI_OnSpinChange(frame.GetNativeFrame(), nCtrlID, value) == true;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // Either flag runs an empty hook, so Dispose does nothing except suppress
            // finalization.
            if (bDisposing)
            {
                disposeNative();
                return;
            }
            disposeManaged();
        }

        /// <summary>
        /// 类实现IDispose接口，用户可以显示调用Dispose释放非托管资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
