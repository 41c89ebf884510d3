/*
 * Wraps a lazily created native file template manager and reads its item list directly from native
 * memory. GetNative allocates the native object the first time any member needs it, and every
 * public member goes through GetNative. GetItemCount and GetItemPath read a pair of addresses at
 * byte offset 5032 of that object and treat the bytes between them as records placed 24 bytes
 * apart. Disposal hands the release of the native object to ReleaseNative.
 */
using System;
using System.Runtime.InteropServices;
using TalretecBaseModule;
using TalretecCommonUIModule;

namespace HwordAppModule
{
    public partial class CHwordFileTemplateMgr : IDisposable
    {
        /// <summary>
        /// Null until GetNative first succeeds; after that, every member reuses the same native
        /// object.
        /// </summary>
        private unsafe CFileTemplateMgr* m_Native;
        public unsafe CHwordFileTemplateMgr()
		{
            m_Native = null;
		}

        /// <summary>
        ///  此函数用于下载完内容到本地执行初始化内容
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LoadDownloadContents()
		{
            // Returns true only when the native call returns exactly 1; any other value, such as 0
            // or 2, gives false.
            return CHwordCommonTemplateMgr.LoadDownloadContents((CHwordCommonTemplateMgr*)GetNative()) == 1;
		}

        /// <summary>
        /// 获取行数
        /// </summary>
        public unsafe int GetItemCount()
		{
            TemplateItemVector* ct = (TemplateItemVector*)((byte*)GetNative() + 5032);
            // The count is the byte distance from the start address to the end address divided by
            // 24, so addresses 1000 and 1240 give 10 items.
            return (*(int*)((byte*)ct + 4) - *(int*)ct) / 24;
		}
		
        /// <summary>
        /// 获取指定项的路径
        /// </summary>
        /// <param name="index">项索引</param>
        public unsafe string GetItemPath(int index)
		{
            TemplateItemVector* ct2 = (TemplateItemVector*)((byte*)GetNative() + 5032);
            // An index at or past the count returns null below; a negative index passes this
            // signed check and is caught by the unsigned one.
            if (index < (*(int*)((byte*)ct2 + 4) - *(int*)ct2) / 24)
            {
                TemplateItemVector* ct = (TemplateItemVector*)((byte*)GetNative() + 5032);
                int vecFirst = *(int*)ct;
                int vecSize = (*(int*)((byte*)ct + 4) - vecFirst) / 24;
                // Casting to uint turns -1 into 4294967295, which is never below the size, so a
                // negative index reaches ThrowOutOfRange instead of reading before the first
                // record.
                if ((uint)vecSize <= (uint)index)
                {
                    NativeModule.ThrowOutOfRange();
                }
                // The record address is the start address plus index times 24; with a start of
                // 1000, index 2 gives 1048.
                TemplateItemRecord* ptr = (TemplateItemRecord*)(index * 24 + vecFirst);
                ushort* ptrRet = (ushort*)ptr;
                // When the int at offset 20 of the record is 8 or more, the characters are read
                // through the address held in the record's first 4 bytes; otherwise they are read
                // from the record itself.
                if (8u <= (uint)(*(int*)((byte*)ptr + 20)))
                {
                    ptrRet = (ushort*)(*(int*)ptr);
                }
			
                return MarshalUtil.ToNetString(ptrRet);
            }
            return null;
		}

        private unsafe CFileTemplateMgr* GetNative()
		{
            // The object is created on first use only; if allocation returns null, m_Native stays
            // null and the next call tries again.
            if (m_Native == null)
            {
                CFileTemplateMgr* ptr = (CFileTemplateMgr*)NativeModule.New(5204u);
                bool bok = false;
                CFileTemplateMgr* nativePtr;
                try
                {
                    if (ptr != null)
                    {
                        nativePtr = CFileTemplateMgr.CFileTemplateMgr_ctor(ptr);
                    }
                    else
                    {
                        nativePtr = null;
                    }
                    // This line is reached only when the constructor returned normally, so the
                    // finally block frees the 5204-byte block only if the constructor threw.
                    bok = true;
                }
                finally
                {
                    if (!bok)
                    {
                        NativeModule.Delete(ptr, 5204u);
                    }
                }
                m_Native = nativePtr;
            }
            return m_Native;
		}
		
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
		{
            // Both the explicit path and the finalizer path release the native object the same
            // way.
            ReleaseNative();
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
