/*
 * COM-visible codes numbered by position: None 0, Abort 1, Error_TimeOut 2.
 */
using System.Runtime.InteropServices;

namespace Talretec.GoogleDrive
{
    [ComVisible(true)]
    public enum MessageCode
    {
        None,
        Abort,
        Error_TimeOut
    }
}
