/*
 * Editor-mode marker proxy whose own members do no native work: color conversion always fails, the
 * color scheme always counts as changed, and GetNativeMarker returns the inherited
 * m_pNativeMarker. Its disposal hooks are empty, so Dispose with either flag ends in the base
 * class's Dispose.
 */
using TalretecParameterSetModule;
using TalretecOfficeModule;
using System.Runtime.InteropServices;

namespace HwordAppModule
{
    /// <summary>
    /// 非独立的Marker代理的实现
    /// </summary>
    public class HwordEditorMarkerProxy : HwordMarkerProxy
    {
        #region 构造函数和析构函数
        public HwordEditorMarkerProxy(HwordViewProxy viewProxy) : base(viewProxy)
        {
        }

        /// <summary>
        /// 析构函数:由GC时被调用释放非托管资源
        /// </summary>
        private void disposeNative()
        {
        }
        private void disposeManaged()
        {
        }
        
        /// <summary>
        /// 颜色的转换
        /// </summary>
        /// <param name="colorInfoSet">颜色信息</param>
        /// <param name="talretecColorSet">颜色</param>
        /// <param name="lItemId">参数索引</param>
        public override unsafe bool ConvertColorInfoSetToTalretecColorSet(TalretecParameterSet colorInfoSet, TalretecParameterSet talretecColorSet, int itemId)
        {
            // The color info set is disposed here even though the call then fails, so callers must
            // not use colorInfoSet after passing it in.
            if (colorInfoSet != null)
            {
                colorInfoSet.Dispose();
            }
            // talretecColorSet is never filled in here.
            return false;
        }

        public override unsafe bool IsChangedColorScheme(TalretecParameterSet colorSchemeSet)
        {
            // Always reports a change, whatever set is passed in, including null.
            return true;
        }

        /// <summary>
        /// Returns the pointer held by the base class without creating or checking it.
        /// </summary>
        public override unsafe IHwordMarker* GetNativeMarker()
        {
            return m_pNativeMarker;
        }
        #endregion

        #region 释放模式定义开始
        /// <summary>
        /// Dispose方法用于清理不再需要的资源。 该方法声明一个类型为bool  的参数。
        /// 它需要两种不同的清理方案。 一种情况下，要清理非托管资源和托管资源。 
        /// 第二种情况只应清理非托管资源。 因为另一个对
        /// 象可能已经引用已关闭的托管  对象，已购买对象无法清理这些对象。
        ///</summary>
        /// <param name="bDisposing">为清除用户资源为TRUE</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // The return inside the try block still runs the finally block, so base.Dispose(true)
            // runs after disposeNative; the false path likewise ends in base.Dispose(false).
            if (bDisposing)
            {
                try
                {
                    disposeNative();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                disposeManaged();
            }
            finally
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
