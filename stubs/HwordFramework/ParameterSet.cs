// Stands in for the suite's parameter set module (TalretecParameterSetModule), the base module's string
// marshalling (TalretecBaseModule) and the common UI module (TalretecCommonUIModule).
using System;
using System.Collections.Generic;

namespace TalretecParameterSetModule
{
    public interface IActionManagerCli { }

    public class TalretecParameterSet : IDisposable
    {
        public readonly Dictionary<int, object> Items = new Dictionary<int, object>();
        public bool IsDisposed;

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

namespace TalretecBaseModule
{
    public static unsafe class MarshalUtil
    {
        public static string ToNetString(ushort* text)
        {
            return text == null ? null : new string((char*)text);
        }
    }
}

namespace TalretecCommonUIModule
{
    public enum CommonUIModule { }
}
