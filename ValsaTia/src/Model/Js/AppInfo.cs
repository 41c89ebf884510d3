/*
 * Holds the host application's name, version and locale id (LCID), as AppInfoModel fills them in.
 */
namespace ValsaTia.Model.Js
{
    public class AppInfo
    {
        public string name { get; set; }
        public string version { get; set; }
        public int lcid { get; set; }
    }
}
