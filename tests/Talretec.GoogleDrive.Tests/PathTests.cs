/*
 * Checks how GoogleDriveItem builds paths, URLs, ids and sizes, and how the static Util helpers
 * parse and validate Drive paths, without a server. Data makes a Drive file record with a fixed
 * size of 42 and a fixed modified time.
 */
using System;
using Xunit;

namespace Talretec.GoogleDrive.Tests
{
    public class PathTests
    {
        private static Google.Apis.Drive.v3.Data.File Data(string id, string name, string mimeType)
        {
            return new Google.Apis.Drive.v3.Data.File { Id = id, Name = name, MimeType = mimeType, Size = 42, ModifiedTime = new DateTime(2024, 3, 5, 7, 8, 9) };
        }

        [Fact]
        public void RootItemHasRootPathUrlAndId()
        {
            // The parameterless constructor makes the root item, which has no parent id.
            GoogleDriveItem root = new GoogleDriveItem();
            Assert.Equal("/", root.GetPath());
            Assert.Equal(Define.RootURL, root.GetURL());
            Assert.Equal("?" + Define.RootFileId, root.GetFileId());
            Assert.Equal("", root.GetParentFileId());
            Assert.False(root.IsFile());
        }

        [Fact]
        public void FolderAndFileItemsJoinPathsUrlsAndIds()
        {
            // The parent path "/a/" is joined without a doubled slash, and a folder reports size 0
            // even though Size is 42.
            GoogleDriveItem folder = new GoogleDriveItem(Data("fo1", "b", Define.MimeType_Folder), "p1", "/a/");
            Assert.Equal("/a/b", folder.GetPath());
            Assert.Equal(Define.RootURL + "/a/b", folder.GetURL());
            Assert.Equal(0, folder.GetSize());

            GoogleDriveItem file = new GoogleDriveItem(Data("fi1", "c.txt", "text/plain"), "p1", "/a");
            Assert.True(file.IsFile());
            Assert.Equal("/a/c.txt", file.GetPath());
            // A file's URL places "?id" before its name, while a folder's URL holds only its path.
            Assert.Equal(Define.RootURL + "/a/?fi1/c.txt", file.GetURL());
            Assert.Equal("?fi1", file.GetFileId());
            Assert.Equal("?p1", file.GetParentFileId());
            Assert.Equal(42, file.GetSize());
            // The time is formatted as an RFC 1123 string with a GMT suffix.
            Assert.Equal("Tue, 05 Mar 2024 07:08:09 GMT", file.GetLastModifiedTime());

            // ConvertGooglePath drops the "?id" segment, and GetItemIdFromPath takes the id from
            // either a URL or a "?id" form.
            Assert.Equal("/a/c.txt", Util.ConvertGooglePath(file.GetURL()));
            Assert.Equal("fi1", Util.GetItemIdFromPath(file.GetURL()));
            Assert.Equal("fi1", Util.GetItemIdFromPath(file.GetFileId()));
        }

        [Fact]
        public void UtilPathRules()
        {
            Assert.True(Util.IsGooglePath("/"));
            Assert.True(Util.IsGooglePath("?abc"));
            Assert.True(Util.IsGooglePath(Define.RootURL));
            Assert.True(Util.IsGooglePath(Define.RootURL + "/a"));
            Assert.False(Util.IsGooglePath(null));
            Assert.False(Util.IsGooglePath(@"C:\a\b.txt"));
            // The RootURL prefix must be followed by "/" or end the string.
            Assert.False(Util.IsGooglePath(Define.RootURL + "x/a"));

            Assert.Equal("/", Util.ConvertGooglePath(Define.RootURL));
            // Doubled and trailing slashes are removed.
            Assert.Equal("/a/b", Util.ConvertGooglePath("/a//b/"));
            Assert.Equal("", Util.ConvertGooglePath("?abc"));
            // A path with no "?id" segment, or an empty id, gives "".
            Assert.Equal("", Util.GetItemIdFromPath("/a/b"));
            Assert.Equal("", Util.GetItemIdFromPath("?"));

            // The handle is static; setting it to zero clears it back to null, which leaves it as
            // other tests expect.
            Assert.Null(Util.GetWin32Handle());
            Util.SetWin32Handle(0x1234);
            Assert.Equal(new IntPtr(0x1234), Util.GetWin32Handle().Handle);
            Util.SetWin32Handle(0);
            Assert.Null(Util.GetWin32Handle());
        }
    }
}
