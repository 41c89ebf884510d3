/*
 * Holds translation results and a translation proxy tied to a frame. TranslateData copies one pair
 * of native source and translated strings into managed strings, along with their item and story
 * numbers. HwordTranslateManagerProxy only keeps the frame; its stop handler and its disposal
 * hooks do nothing.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using TalretecBaseModule;
using TalretecOfficeModule;
using System.Runtime.InteropServices;

namespace HwordAppModule
{
    /// <summary>
    /// 翻译记录类，用于保存每次翻译结果。
    /// </summary>
    public class TranslateData
    {
        /// <summary>
        /// 相应段落序号,-1表示页眉或页脚
        /// </summary>
        public int itemId;
        /// <summary>
        /// 段落类型: -1表示页眉页脚,0表示正文
        /// </summary>
        public int storyType;
        /// <summary>
        /// 原文
        /// </summary>
        public string strText;
        /// <summary>
        /// 译文
        /// </summary>
        public string strTranslatedText;

        public unsafe TranslateData(int nItemID, int nStoryType, ushort* oriText, ushort* transText)
        {
            this.itemId = nItemID;
            this.storyType = nStoryType;
            // Copies UTF-16 characters up to the first zero, so the native buffers can be freed
            // once the constructor returns.
            this.strText = new string((char*)oriText);
            this.strTranslatedText = new string((char*)transText);
        }
    }

    /// <summary>
    /// 翻译代理类
    /// </summary>
    public class HwordTranslateManagerProxy : IDisposable
    {
        private HwordFrameProxy m_Frame = null;
        public HwordTranslateManagerProxy(HwordFrameProxy frame)
        {   
            // Kept for the lifetime of the proxy; disposal does not clear it.
            m_Frame = frame;
        }

        private void disposeNative()
        {
        }
        
        private void disposeManaged()
        {
        }

        /// <summary>
        /// 停止翻译
        /// </summary>
        public void OnTranslateStop()
        {
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // Either flag reaches an empty hook.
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
}
