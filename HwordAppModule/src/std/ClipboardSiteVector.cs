using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Native std::vector of clipboard sites: first, last and end pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ClipboardSiteVector
    {
    }
}
