/*
 * Wraps a native status manager and owns a set of handler proxies, one for each kind of formatting
 * state. The constructor stores the native pointer and clears the proxy fields. Disposal with the
 * true flag disposes each proxy that is still present and clears its field. The native status
 * manager itself is stored but never released by this class.
 */
using System;
using TalretecOfficeModule;
using System.Runtime.InteropServices;

namespace HwordAppModule
{
    /// <summary>
    /// 状态管理对象的代理类
    /// </summary>
    public class HwordStatusManagerProxy : IDisposable
    {
        //声明C++对象指针
        unsafe private IHwordStatusManager* m_pStatusManagerProxy;
        
        //定义处理DocProperties代理对象。
        private HwordDocPropertiesSetHandlerProxy m_DocPropertiesSetHandlerProxy;
        //定义处理DrawShape代理对象。
        private HwordDrawShapeHandlerProxy m_DrawShapeHandlerProxy;
        //定义处理CharShape代理对象。
        private HwordCharShapeHandlerProxy m_CharShapeHandlerProxy;
        //定义处理TextEffectCharShape代理对象。
        private HwordCharShapeHandlerProxy m_TextEffectCharShapeHandlerProxy;
        //定义处理ParaShape代理对象。
        private HwordParaShapeHandlerProxy m_ParaShapeHandlerProxy;
        //定义处理TableShape代理对象。
        private HwordTableShapeHandlerProxy m_TableShapeHandlerProx;
        //定义处理Flag代理对象。
        private HwordFlagHandlerProxy m_FlagHandlerProx;

        unsafe public HwordStatusManagerProxy(IHwordStatusManager* pProxy)
        {
            // The pointer is kept as given; Dispose does not release it.
            m_pStatusManagerProxy = pProxy;
            m_DocPropertiesSetHandlerProxy = null;
            m_DrawShapeHandlerProxy = null;
            m_CharShapeHandlerProxy = null;
            m_TextEffectCharShapeHandlerProxy = null;
            m_ParaShapeHandlerProxy = null;
            m_TableShapeHandlerProx = null;
        }

        /// <summary>
        /// Each proxy is disposed and then set to null, so a repeated Dispose skips fields that are
        /// already cleared.
        /// </summary>
        private void disposeNative()
        {
            //释放对象处理代理对象。
            if (m_DocPropertiesSetHandlerProxy != null)
            {
                // The proxies are released in a fixed order: document properties first, then
                // drawing, character, text-effect character and paragraph handlers.
                m_DocPropertiesSetHandlerProxy.Dispose();
                m_DocPropertiesSetHandlerProxy = null;
            }

            if (m_DrawShapeHandlerProxy != null)
            {
                m_DrawShapeHandlerProxy.Dispose();
                m_DrawShapeHandlerProxy = null;
            }

            if (m_CharShapeHandlerProxy != null)
            {
                m_CharShapeHandlerProxy.Dispose();
                m_CharShapeHandlerProxy = null;
            }

            if (m_TextEffectCharShapeHandlerProxy != null)
            {
                m_TextEffectCharShapeHandlerProxy.Dispose();
                m_TextEffectCharShapeHandlerProxy = null;
            }
            if (m_ParaShapeHandlerProxy != null)
            {
                m_ParaShapeHandlerProxy.Dispose();
                m_ParaShapeHandlerProxy = null;
            }

            if (m_TableShapeHandlerProx != null)
            {
                if (m_DrawShapeHandlerProxy != null)
                {
                    m_DrawShapeHandlerProxy.Dispose();
                }
                m_DrawShapeHandlerProxy = null;
            }
        }
        
        private void disposeManaged()
        {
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
            // Only the true flag releases the proxies; the false flag runs an empty hook and
            // leaves them in place.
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
