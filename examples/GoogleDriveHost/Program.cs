using System;
using Talretec.GoogleDrive;

// Does what the suite's file dialogs do with the COM component: create it, set the language and the
// parent window, open the service, then take the current folder and the file transfer object.
class Program
{
    static void Main()
    {
        try
        {
            ITalretecGoogleDriveMain drive = new GoogleDriveMain();
            drive.SetLCID(1042);
            drive.SeParentWin32Handle(0);
            Console.WriteLine("Open: " + drive.Open() + ", error code: " + drive.GetErrorCode());
            Console.WriteLine("IsOpen: " + drive.IsOpen() + ", account: " + drive.GetAccountEMail());
            ITalretecGoogleDriveCurrent current = drive.GetCurrent();
            Console.WriteLine("Current: " + (current == null ? "none (not signed in)" : current.GetCurrentPath()));
            Console.WriteLine("FileTransfer: " + (drive.GetFileTransfer() == null ? "none (not signed in)" : "ready"));
            ((IDisposable)drive).Dispose();
        }
        catch (Exception e)
        {
            Console.WriteLine("Stopped: " + e.GetType().Name + ": " + e.Message);
        }
    }
}
