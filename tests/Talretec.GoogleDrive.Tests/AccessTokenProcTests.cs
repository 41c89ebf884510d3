/*
 * Tests check AccessTokenProc, which keeps a Google OAuth token, its account e-mail and a Hash
 * value in the current user's registry under KeyPath. A token written by one instance must load in
 * another through Init, and a changed Hash must make the stored token be rejected. UpdateToken
 * must report changes made by another writer, deletions included. The last test checks that
 * GoogleDriveMain.Close drops its drive service and removes the stored token.
 */
using System.Reflection;
using System.Runtime.Serialization;
using Google.Apis.Auth.OAuth2.Responses;
using GoogleDriveServer;
using Microsoft.Win32;
using Xunit;

namespace Talretec.GoogleDrive.Tests
{
    public class AccessTokenProcTests
    {
        /// <summary>
        /// The key the token store writes; tests change its Hash value directly.
        /// </summary>
        private const string KeyPath = @"SOFTWARE\TALRETEC\Shared\Storage\GoogleDrive";

        /// <summary>
        /// Deletes any stored token first, so each test starts with none.
        /// </summary>
        private static AccessTokenProc Fresh()
        {
            new AccessTokenProc().DeleteToken();
            return new AccessTokenProc();
        }

        private static TokenResponse Token(string access)
        {
            // The refresh token is derived from the access token, so a loaded token shows which
            // write it came from.
            return new TokenResponse { AccessToken = access, RefreshToken = "refresh-" + access, TokenType = "Bearer", ExpiresInSeconds = 3599 };
        }

        [Fact]
        public void SavedTokenLoadsBackInAnotherInstance()
        {
            AccessTokenProc writer = Fresh();
            writer.SetAccountEmail("user@example.com");
            writer.SetToken(Token("access-1"));

            AccessTokenProc reader = new AccessTokenProc();
            reader.Init();
            TokenResponse loaded = reader.GetToken();
            Assert.Equal("access-1", loaded.AccessToken);
            Assert.Equal("refresh-access-1", loaded.RefreshToken);
            Assert.Equal("Bearer", loaded.TokenType);
            Assert.Equal(3599, loaded.ExpiresInSeconds);
            Assert.Equal("user@example.com", reader.GetAccountEmail());
            // A second instance reads every field and the e-mail back through Init.
            Assert.True(reader.IsExistRegistedToken());
        }

        [Fact]
        public void ChangedHashRejectsStoredToken()
        {
            Fresh().SetToken(Token("access-2"));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath, true))
            {
                // Replacing the stored Hash value should make Init reject the token.
                key.SetValue("Hash", "00", RegistryValueKind.String);
            }

            AccessTokenProc reader = new AccessTokenProc();
            reader.Init();
            Assert.Null(reader.GetToken());
        }

        [Fact]
        public void UpdateTokenPicksUpAnotherWriterAndDeleteClearsIt()
        {
            Fresh().SetToken(Token("old"));
            AccessTokenProc reader = new AccessTokenProc();
            reader.Init();
            System.Threading.Thread.Sleep(20);
            new AccessTokenProc().SetToken(Token("new"));

            // UpdateToken reports true once for the other writer's token, then false with no
            // further change.
            Assert.True(reader.UpdateToken());
            Assert.Equal("new", reader.GetToken().AccessToken);
            Assert.False(reader.UpdateToken());

            new AccessTokenProc().DeleteToken();
            Assert.False(reader.IsExistRegistedToken());
            // A deletion by another instance counts as a change, after which the reader holds no
            // token.
            Assert.True(reader.UpdateToken());
            Assert.Null(reader.GetToken());
            Assert.False(reader.UpdateToken());
        }

        // GoogleDriveMain's constructor needs WPF, so its fields are set as OpenGoogleService sets them.
        [Fact]
        public void EveryCloseReleasesTheServiceAndSignsOut()
        {
            // Makes the object without running its constructor; the two private fields are then
            // set by reflection.
            var main = (GoogleDriveMain)FormatterServices.GetUninitializedObject(typeof(GoogleDriveMain));
            FieldInfo service = typeof(GoogleDriveMain).GetField("driveService", BindingFlags.NonPublic | BindingFlags.Instance);
            AccessTokenProc tokens = Fresh();
            tokens.SetToken(Token("signed-in"));
            typeof(GoogleDriveMain).GetField("accessTokenProc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, tokens);

            service.SetValue(main, new DriveServer().CreateService());
            main.Close();
            Assert.Null(service.GetValue(main));
            // Close drops the drive service and deletes the stored token, so a new instance finds
            // none.
            Assert.False(new AccessTokenProc().IsExistRegistedToken());

            service.SetValue(main, new DriveServer().CreateService());
            main.Close();
            // A second Close with a fresh service drops that one as well.
            Assert.Null(service.GetValue(main));
        }
    }
}
