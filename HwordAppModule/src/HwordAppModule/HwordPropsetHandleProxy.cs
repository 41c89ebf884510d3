/*
 * Four thin proxies, for the document properties, shape drawing, character format and paragraph
 * format handlers, each storing one native handler pointer passed to its constructor. None of them
 * calls through its pointer or frees it, because their disposal hooks are empty, so the native
 * handlers stay owned by whoever created them. All four share one dispose pattern, in which the
 * flag picks one of two empty hooks.
 */
using System;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    /// <summary>
    /// 管理文档属性设置的处理对象的代理类
    /// </summary>
    public class HwordDocPropertiesSetHandlerProxy : IDisposable
    {
        /// <summary>
        /// Stored as given, null included, and never released by this class.
        /// </summary>
        unsafe private IHwordDocPropertiesSetHandler* m_pDocPropertiesSetHandlerProxy;

        unsafe public HwordDocPropertiesSetHandlerProxy(IHwordDocPropertiesSetHandler *pHandler)
        {
            // pHandler is not checked; a null pointer is stored as is.
            this.m_pDocPropertiesSetHandlerProxy = pHandler;
        }

        private void disposeNative()
        {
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
            // True runs only disposeNative and false runs only disposeManaged; both are empty.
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

    /// <summary>
    /// 管理图形绘制的处理对象的代理类
    /// </summary>
    public class HwordDrawShapeHandlerProxy : IDisposable
    {
        /// <summary>
        /// Holds the drawing handler pointer for the life of the proxy without owning it.
        /// </summary>
        unsafe private IHwordDrawShapeHandler* m_pDrawShapeHandler;

        unsafe public HwordDrawShapeHandlerProxy(IHwordDrawShapeHandler* pHandler)
        {
            this.m_pDrawShapeHandler = null;
            // The pointer passed in becomes the field's final value.
            this.m_pDrawShapeHandler = pHandler;
        }

        private void disposeNative()
        {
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
            // Same pattern as the other handler proxies: the flag picks one of two empty hooks.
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

    /// <summary>
    /// 管理字符格式设置的处理对象的代理类
    /// </summary>
    public class HwordCharShapeHandlerProxy : IDisposable
    {
        /// <summary>
        /// The status manager keeps two instances of this type, one for character format and one
        /// for text-effect character format.
        /// </summary>
        unsafe private IHwordCharShapeHandler* m_pCharShapeHandler;

        unsafe public HwordCharShapeHandlerProxy(IHwordCharShapeHandler* pHandler)
        {
            // Stored without a check; the proxy never dereferences it.
            this.m_pCharShapeHandler = pHandler;
        }

        private void disposeNative()
        {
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
            // Either path leaves the native handler untouched.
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

    /// <summary>
    /// 管理段落格式设置的处理对象的代理类
    /// </summary>
    public class HwordParaShapeHandlerProxy : IDisposable
    {
        /// <summary>
        /// Paragraph format handler pointer, kept but never released here.
        /// </summary>
        unsafe private IHwordParaShapeHandler* m_pParaShapeHandler;

        unsafe public HwordParaShapeHandlerProxy(IHwordParaShapeHandler *pHandler)
        {
            this.m_pParaShapeHandler = pHandler;
        }

        private void disposeNative()
        {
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
            // Disposal only picks an empty hook, so a second Dispose call has no further effect.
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
