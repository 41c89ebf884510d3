/*
 * Holds a pointer to the marker that find and replace should act on. SetCurrentMarker replaces the
 * pointer. Disposal runs only empty hooks, so the pointer is never released here and stays owned
 * by whoever supplied it.
 */
using System;
using TalretecOfficeModule;

namespace HwordAppModule
{
    /// <summary>
    /// 查找替换的代理类
    /// </summary>
    public class HwordFindReplaceProxy : IDisposable
    {
        //定义native指针
        private unsafe IHwordMarker* m_pMarker;

        /// <summary>
        /// 构造函数
        /// </summary>
        public unsafe HwordFindReplaceProxy()
        {
            m_pMarker = null;
        }

        private void disposeNative()
        {
        }

        private void disposeManaged()
        {
        }
        
        /// <summary>
        /// 功能范围:public
        /// 设置当前活动marker
        ///
        /// 参数:pMarker - 活动marker
        /// </summary>
        public unsafe void SetCurrentMarker(IHwordMarker *pMarker)
        {
            // Overwrites any earlier marker without releasing it; null is accepted.
            m_pMarker = pMarker;
        }

        /// <summary>
        /// Dispose方法用于清理不再需要的资源。 该方法声明一个类型为bool  的参数。
        /// 它需要两种不同的清理方案。 一种情况下，要清理非托管资源和托管资源。 
        /// 第二种情况只应清理非托管资源。 因为另一个对
        /// 象可能已经引用已关闭的托管  对象，已购买对象无法清理这些对象。
        ///</summary>
        /// <param name="bDisposing">为清除用户资源为TRUE</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // Either flag runs only an empty hook.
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
