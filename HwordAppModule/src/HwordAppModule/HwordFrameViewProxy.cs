/*
 * Pairs a managed frame view site with a native wrapper created from it. SetSite stores the site
 * and builds the wrapper, GetFrameNativeSite hands that wrapper to native callers, and disposal
 * destroys and frees it. Both Dispose paths end in disposeManaged, so the wrapper is released
 * whichever flag is passed.
 */
using System;
using TalretecOfficeModule;
using TalretecCommonUIModule;
using TalretecParameterSetModule;
using TalretecBaseModule;

namespace HwordAppModule
{
    /// <summary>
    /// IHwordFrameViewSiteProxy的实现类
    /// 功能范围:external 外框视图对象的代理类，Frame接收VISA的消息;UI的初始化时从这里获取外框视图对象，来初始化外框视图对象代理类
    /// </summary>

    public class HwordFrameViewProxy : IDisposable
    {
        //定义代理外观对象
        private IHwordFrameViewSiteProxy m_Site;
        //定义native指针
        unsafe private HwordFrameViewSiteProxy* m_NativeSite;
        public HwordFrameViewProxy()
        {
        }
        private void disposeNative()
        {
            // The native path reuses the managed-path cleanup, so either flag frees the native
            // site.
            disposeManaged();
        }
        private unsafe void disposeManaged()
        {
            // The site is destructed and then freed, and the field is cleared.
            HwordFrameViewSiteProxy* siteInNative = m_NativeSite;
            // After the field is cleared, a second Dispose finds null and does nothing.
            if (siteInNative != null)
            {
                siteInNative->Site_dtor();
                NativeModule.Delete(siteInNative, 8u);
                m_NativeSite = null;
            }
        }
        unsafe public HwordFrameViewSiteProxy* GetFrameNativeSite()
        {

            // Null before SetSite is called and after disposal.
            return m_NativeSite;
        }

        unsafe public void SetSite(IHwordFrameViewSiteProxy site)
        {
            m_Site = site;
            // The wrapper is built from the given site, so SetSite must be called before native
            // callers ask GetFrameNativeSite for it.
            m_NativeSite = HwordFrameViewSiteProxy.Create(site);
        }
        #region 释放模式定义开始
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
        #endregion
    }
}
