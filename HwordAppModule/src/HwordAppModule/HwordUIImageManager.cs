/*
 * Defines the image provider for UI items as a set of virtual defaults plus an editor-mode
 * subclass. The base class answers with no image, no reset, zero items and a null native manager,
 * and its Clean overloads do nothing, so any real drawing depends on overrides.
 * HwordEditorUIImageManager only caches the frame proxy and overrides none of these members, so
 * its calls return the same defaults.
 */
using System;
using System.Drawing.Imaging;
using TalretecOfficeModule;

namespace HwordAppModule
{
    /// <summary>
    /// UI绘制操作
    /// </summary>
    public class HwordUIImageManager : IDisposable
    {
        public HwordUIImageManager()
        {
        }
        
        private void disposeNative()
        {
        }
        
        private void disposeManaged()
        {
        }
        
        /// <summary>
        /// 获得指定图片
		/// 参数:action - 按钮/菜单项ID
        ///      groupIndex - 组索引
        ///      itemIndex - 项索引
        ///      imageWidth - 请求返回的图形宽度
        ///      imageHeight - 请求返回的图形高度
        ///      ctrlID - 获取那个选项预览
        ///      
        /// </summary>	
        public virtual IntPtr GetDrawItem(int ActionID, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int ctrlID)
        {
            // IntPtr.Zero tells the caller that no image is available for this item.
            return IntPtr.Zero;
        }

        /// <summary>
        /// 返回是否需要Reset
        /// </summary>
        public virtual bool IsResetOwnerDraw(int ActionID, int groupIndex, int itemIndex, int ctrlID)
        {
            // By default, an owner-drawn item is never asked to reset.
            return false;
            
        }
        
        public virtual int GetPresetItemCount(int presetType)
        {
            // Reports zero preset items for every preset type.
            return 0;
        }

        /// <summary>
        /// 清除预设图片缓存
        /// </summary>
        public virtual void Clean(uint actionID)
        {
        }
        
        /// <summary>
        /// 清除全部预设图片缓存
        /// </summary>
        public virtual void Clean()
        {
        }
        
        protected unsafe CHwordUIImageManager* GetNativeUIImageManager()
        {
            // Always returns null.
            return null;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // Both flags reach only empty hooks.
            if (bDisposing)
            {
                disposeNative();
                return;
            }
            disposeManaged();
        }
		
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// EDIT模式的UI绘制操作
    /// </summary>
    public class HwordEditorUIImageManager : HwordUIImageManager
    {
        /// <summary>
        /// 缓存HwordFrameProxy对象
        /// </summary>
        private HwordFrameProxy m_Frame;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="frame">主外框代理</param>
        public HwordEditorUIImageManager(HwordFrameProxy frame)
            : base()
        {
            // The frame is held only by this field, and disposal does not clear it.
            m_Frame = frame;
        }
        
        private void disposeNative()
        {
        }
        
        private void disposeManaged()
        {
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // The finally block runs base.Dispose(true) even though disposeNative returns early,
            // and the false path ends in base.Dispose(false), so the base hooks always run after
            // this class's hooks.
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
    }
}
