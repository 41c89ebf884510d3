using System;

namespace HwordAppModule
{
    /// ! @class HwordEditorDocProxy
    /// ! @brief한/글 에서 사용하는 Document Proxy Class
    public class HwordEditorDocProxy : HwordDocProxy
    {
        #region Constructor & Memory Release

        /// ! @param [in] pDocument 문서 객체의 포인터
        unsafe public HwordEditorDocProxy(IHwordDocument* pDocument) : base(pDocument) 
        {
        }
        #endregion // Constructor & Memory Release
    }
}
