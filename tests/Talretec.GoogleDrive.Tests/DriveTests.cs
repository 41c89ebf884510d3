/*
 * Runs GoogleDriveCurrent, CrawlingList and FileTransfer against a DriveServer that the
 * constructor fills with /A/B/t.txt and that each test may add to. Open builds a DriveService from
 * that server and wires the parts together, so each test adds the folders or files it needs before
 * calling Open. Because xUnit makes a new class instance per test, each test starts from its own
 * server, but Define.RootFileId is static and is rewritten on each Open.
 */
using System.IO;
using System.Linq;
using Google.Apis.Drive.v3;
using GoogleDriveServer;
using Xunit;

namespace Talretec.GoogleDrive.Tests
{
    public class DriveTests
    {
        private readonly DriveServer server = new DriveServer();
        private readonly string folderA, folderB;
        private GoogleDriveCurrent current;
        private CrawlingList crawling;
        private DriveService service;

        public DriveTests()
        {
            folderA = server.AddFolder("A");
            // B is nested in A, so the tree is root, then A, then B, with t.txt inside B.
            folderB = server.AddFolder("B", folderA);
            server.AddFile("t.txt", folderB, "text/plain", new byte[] { 1, 2, 3 });
        }

        // As GoogleDriveMain.OpenGoogleService joins the parts.
        private void Open()
        {
            service = server.CreateService();
            // Resolves the current root id through the service and stores the id it returns in the
            // static Define.RootFileId, which the root GetID check depends on.
            Define.RootFileId = service.Files.Get(Define.RootFileId).Execute().Id;
            current = new GoogleDriveCurrent(service);
            crawling = new CrawlingList(service);
            // The crawling list is built first and then handed to current; a current without one
            // cannot resolve "?id" paths.
            current.SetCrawlingList(crawling);
        }

        [Fact]
        public void NavigatesByPathByIdAndBackToRoot()
        {
            Open();
            // A RootURL-prefixed path is accepted, and the returned item reports the plain path.
            Assert.Equal("/A/B", current.SetCurrentPath(Define.RootURL + "/A/B").GetPath());
            Assert.True(current.IsCurrnetPath("/A/B"));
            Assert.True(current.IsCurrnetPath("?" + folderB));
            // A failed move returns null and leaves the current path at /A/B.
            Assert.Null(current.SetCurrentPath("/A/missing"));
            Assert.Equal("/A/B", current.GetCurrentPath());

            Assert.Equal("/A", current.SetCurrentPath("?" + folderA).GetPath());
            // A local Windows path is not a Drive path, so the move is refused with null.
            Assert.Null(current.SetCurrentPath(@"C:\A"));
            Assert.Equal("/", current.SetCurrentPath("/").GetPath());
            Assert.Equal(Define.RootFileId, current.GetID());
            // A fresh GoogleDriveCurrent without a crawling list cannot resolve a folder id.
            Assert.Null(new GoogleDriveCurrent(service).SetCurrentPath("?" + folderA));
        }

        [Fact]
        public void ListsPastOnePageAndLooksItemsUp()
        {
            // Together with B this gives A 131 children, which is more than one listing page.
            for (int i = 0; i < 130; i++)
            {
                server.AddFile("f" + i, folderA, "text/plain", new byte[i]);
            }
            Open();
            current.SetCurrentPath("/A");
            // Valid indexes run from 0 to 130, so both 131 and -1 return null.
            Assert.Equal(131, current.GetItemCount());
            Assert.Null(current.GetItemAt(131));
            Assert.Null(current.GetItemAt(-1));

            ITalretecGoogleDriveItem f7 = current.GetItemFromPath("/A/f7");
            // f7 was created with new byte[7], so its size is 7.
            Assert.Equal(7, f7.GetSize());
            // Lookup by id or by URL returns the same cached instance as lookup by path.
            Assert.Same(f7, current.GetItemFromFileId(f7.GetFileId()));
            Assert.Same(f7, current.GetItemFromPath(f7.GetURL()));
            Assert.Null(current.GetItemFromFileId("/A/f7"));
        }

        [Fact]
        public void CreatesRenamesAndDeletes()
        {
            Open();
            current.SetCurrentPath("/A");
            // A's only child is B, from the constructor.
            Assert.Equal(1, current.GetItemCount());
            Assert.True(current.CreateFolder("New"));
            Assert.Equal(2, current.GetItemCount());
            ITalretecGoogleDriveItem created = current.GetItemFromPath("/A/New");
            Assert.False(created.IsFile());
            Assert.Equal(new[] { folderA }, server.Find(created.GetRawFileId()).Parents);
            // The new folder is added to the crawling list as well as to the listing.
            Assert.Single(crawling.SearchFolderId("/A/New", 0));

            Assert.True(current.Rename(created.GetFileId(), "Renamed"));
            Assert.Equal("/A/Renamed", created.GetPath());
            Assert.Equal("/A/Renamed", crawling.GetPath(created.GetRawFileId()));

            // From here the server answers each rename with a different name, so Rename reports
            // false and the item keeps its old name.
            server.NameRule = n => n + " (1)";
            Assert.False(current.Rename(created.GetFileId(), "Other"));
            Assert.Equal("Renamed", created.GetName());

            // Delete removes the folder from the server, the listing and the crawling list, and a
            // second delete of the same id fails.
            Assert.True(current.Delete(created.GetFileId()));
            Assert.Null(server.Find(created.GetRawFileId()));
            Assert.Equal(1, current.GetItemCount());
            Assert.Empty(crawling.SearchFolderId("/A/Renamed", 0));
            Assert.False(current.Delete(created.GetFileId()));
            Assert.False(current.CreateFolder(""));
        }

        [Fact]
        public void CrawlingListResolvesNestedAndDuplicateNames()
        {
            // Two root folders share the name Dup, and a third Dup sits under A; X is under the
            // second root Dup only.
            string dup1 = server.AddFolder("Dup");
            string dup2 = server.AddFolder("Dup");
            server.AddFolder("X", dup2);
            server.AddFolder("Dup", folderA);
            string shared = server.AddFolder("B");
            // With its parents cleared, this B cannot be reached by a path search, but GetPath
            // still names it /B.
            server.Find(shared).Parents.Clear();
            Open();

            // The trailing slash is ignored, and only the two root-level Dups match, not A's Dup.
            Assert.Equal(new[] { dup1, dup2 }, crawling.SearchFolderId("/Dup/", 0).Select(f => f.Id).OrderBy(id => id));
            Assert.Equal(folderB, crawling.SearchFolderId("/A/B", 0).Single().Id);
            Assert.Empty(crawling.SearchFolderId("/B", 0));
            Assert.Equal("/A/B", crawling.GetPath(folderB));
            // An unknown id yields the root path.
            Assert.Equal("/", crawling.GetPath("unknown"));
            Assert.Equal("/B", crawling.GetPath(shared));
            Assert.Empty(crawling.SearchFolderId("/", 0));

            // Navigation succeeds through the duplicate name because only one Dup holds X.
            Assert.Equal("/Dup/X", current.SetCurrentPath("/Dup/X").GetPath());
        }

        [Fact]
        public void AddItemPatchesOnlyACachedListing()
        {
            Open();
            current.SetCurrentPath("/A/B");
            var file = new Google.Apis.Drive.v3.Data.File { Id = "up1", Name = "up.txt", MimeType = "text/plain" };
            // The listing is not loaded yet, so the item gets a path but is not added; the count
            // below loads /A/B from the server, which has only t.txt.
            GoogleDriveItem uncached = current.AddItem(file);
            Assert.Equal("/A/B/up.txt", uncached.GetPath());
            Assert.Equal(1, current.GetItemCount());

            // The listing is now cached, so this call adds the item and the count becomes 2.
            GoogleDriveItem cached = current.AddItem(file);
            Assert.Equal(2, current.GetItemCount());
            file.Name = "up2.txt";
            // The same Id returns the existing item, updated in place with the new name, without
            // adding a second entry.
            Assert.Same(cached, current.AddItem(file));
            Assert.Equal("/A/B/up2.txt", cached.GetPath());
            Assert.Equal(2, current.GetItemCount());
        }

        [Fact]
        public void TransferRefusesBeforeTheDialog()
        {
            Open();
            string local = Path.GetTempFileName();
            string noDownload = server.AddFile("locked.bin", folderA, "application/octet-stream", new byte[4]);
            // The file exists, but its download flag is off, so the download below must be
            // refused.
            server.Find(noDownload).CanDownload = false;
            FileTransfer transfer = new FileTransfer(service, current, null);

            Assert.False(transfer.Upload("", "?" + folderA, "/A/x", false));
            // The local source file does not exist.
            Assert.False(transfer.Upload(local + ".missing", "?" + folderA, "/A/x", false));
            Assert.False(transfer.Download("/A/B/t.txt", local + ".new", true));
            Assert.False(transfer.Download("?" + folderB, local, false));
            // No item has this id.
            Assert.False(transfer.Download("?missing", local + ".new", true));
            Assert.False(transfer.Download("?" + noDownload, local + ".new", true));
            File.Delete(local);
        }

        [Fact]
        public void TransferAnswersByWhatWasDone()
        {
            Open();
            string local = Path.GetTempFileName();
            string doc = server.AddFile("doc", folderA, Define.MimeType_GoogleDocument, new byte[] { 7, 8 });
            string bin = server.AddFile("b.bin", folderA, "application/octet-stream", new byte[] { 1, 2, 3 });
            FileTransfer transfer = new FileTransfer(service, current, null);
            // As in a host's UI thread: the dialog's worker reports back through the message loop, and
            // the handler lets the dialog go on when its OnLoad cannot load WPF for its title.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            // Application.ThreadException is static, so this handler is removed again at the end
            // of the test.
            System.Threading.ThreadExceptionEventHandler ignore = (s, e) => { };
            System.Windows.Forms.Application.ThreadException += ignore;

            // A folder cannot be downloaded, even with overwrite on.
            Assert.False(transfer.Download("?" + folderB, local, true));
            Assert.True(transfer.Download("?" + doc, local, true));
            // A Google Document is saved with ".docx" appended to the local path.
            Assert.Equal(new byte[] { 7, 8 }, File.ReadAllBytes(local + ".docx"));
            Assert.True(transfer.Download("?" + bin, local, true));
            // Other files are written to the exact local path, replacing the temp file because
            // overwrite is on.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(local));
            string directory = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path.GetDirectoryName(local));
            // A bare file name is resolved against the current directory, which is restored right
            // after.
            Assert.True(transfer.Download("?" + bin, Path.GetFileName(local), true));
            Directory.SetCurrentDirectory(directory);

            Assert.False(transfer.Upload(local, "?missing", "/A/x", true));
            // An upload to a missing parent fails and creates nothing named x on the server.
            Assert.DoesNotContain(server.Items, i => i.Name == "x");
            // Setting FileData.Id makes this an upload to an existing file; because the local file
            // is missing, the dialog ends with Abort.
            var update = new FileTransferDlg(service, FileTransferDlg.TransType.Upload, null) { FileData = new Google.Apis.Drive.v3.Data.File { Id = bin }, LocalPath = local + ".gone", Filename = "b.bin" };
            Assert.Equal(System.Windows.Forms.DialogResult.Abort, update.ShowDialog());
            System.Windows.Forms.Application.ThreadException -= ignore;
            File.Delete(local);
            File.Delete(local + ".docx");
        }
    }
}
