/*
 * Keeps one Google OAuth token in memory and mirrors it in the current user's registry, so every
 * process that reads the same key sees the same sign-in. SetToken writes through Save. Init,
 * UpdateToken and Load pull the stored copy back, and UpdateToken compares the saved Stamp with
 * the one last loaded so that a token written elsewhere is picked up. Each save stamps the entry
 * with the current file time, and the text of that stamp is the password used to encrypt the
 * access token, refresh token and account, so Load must read Stamp before anything else. A hash of
 * the encrypted access-token bytes decides whether a stored entry is accepted at all.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Google.Apis.Auth.OAuth2.Responses;
using Microsoft.Win32;
using System.IO;

using System.Security.Cryptography;


using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Talretec.GoogleDrive
{
    internal class AccessTokenProc
    {
        /// <summary>
        /// Both paths live under HKEY_CURRENT_USER. DeleteToken opens the parent Storage key so it
        /// can remove the GoogleDrive subkey as a whole.
        /// </summary>
        private const string RegistryPath_Storage = @"SOFTWARE\TALRETEC\Shared\Storage";
        private const string RegistryPath_GoogleDrive = @"SOFTWARE\TALRETEC\Shared\Storage\GoogleDrive";
        private const string RegistryName_GoogleDrive = "GoogleDrive";
        private const string RegistryName_Stamp = "Stamp";
        private const string RegistryName_Token = "Token";
        private const string RegistryName_Refresh = "Refresh";
        private const string RegistryName_Type = "Type";
        private const string RegistryName_Expire = "Expire";
        private const string RegistryName_Hash = "Hash";
        private const string RegistryName_Account = "Account";


        /// <summary>
        /// File-time stamp of the entry last accepted by Load, where 0 means nothing has been
        /// loaded. UpdateToken reloads whenever the registry holds a different non-zero stamp.
        /// </summary>
        private long tokenStamp;
        /// <summary>
        /// Null means signed out or never loaded. It is replaced only as a whole, either by
        /// SetToken or by a Load whose hash matched.
        /// </summary>
        private TokenResponse token;
        /// <summary>
        /// Saved encrypted together with the token, so it must be set before SetToken for a new
        /// address to reach the registry.
        /// </summary>
        private string accountEmail;

        /// <summary>
        /// Reads the registry only when nothing is cached, so a token that was already set is not
        /// overwritten by the stored copy.
        /// </summary>
        public void Init()
        {
            if (token == null)
            {
                Load();
            }
        }

        /// <summary>
        /// Persists a new token. Null is ignored, and a token that Equals the cached one causes no
        /// write, so the stamp and the encrypted values stay as they were.
        /// </summary>
        public void SetToken(TokenResponse token)
        {
            if (token == null)
            {
                return;
            }

            if (this.token != null)
            {
                if (this.token.Equals(token))
                    return;
            }

            this.token = token;
            Save();
        }

        public TokenResponse GetToken()
        {
            return token;
        }

        /// <summary>
        /// Returns true when the key vanished while something was cached, or when the stored Stamp
        /// is non-zero and differs from tokenStamp. True does not guarantee that a token was
        /// loaded, because Load keeps the old values when the hash does not match.
        /// </summary>
        public Boolean UpdateToken()
        {
            RegistryKey googleKey = Registry.CurrentUser.OpenSubKey(RegistryPath_GoogleDrive, false);
            // 키가 존재하지 않거나 가져오는데 실패하면 returns null
            // 키가 불완전해서 값을 가져오는 데 실패할 수도 있다.
            if (googleKey == null)
            {
                //
                // 기존에는 키가 제거되더라도 token이 not null 일 수 있었다.
                //
                if (tokenStamp != 0 || token != null)
                {
                    // Both are cleared so that a second call, with the key still missing, returns
                    // false.
                    tokenStamp = 0;
                    token = null;
                    return true;
                }

                return false;
            }

            String tmpString;
            bool isChanged = false;
            long newStamp = 0;

            tmpString = googleKey.GetValue(RegistryName_Stamp, null) as String;
            if (string.IsNullOrEmpty(tmpString) == false)
            {
                // A non-numeric Stamp makes long.Parse throw. An empty or missing Stamp leaves
                // newStamp at 0, which never counts as a change.
                newStamp = long.Parse(tmpString);
                if (newStamp != 0 && newStamp != tokenStamp)
                {
                    isChanged = true;
                }
            }
            // Closed before Load, which opens its own handle.
            googleKey.Close();

            if (isChanged)
            {
                Load();
            }
            return isChanged;
        }

        /// <summary>
        /// Removes the whole GoogleDrive subkey with all its values, and clears the cache even when
        /// the key was already absent.
        /// </summary>
        public void DeleteToken()
        {
            // store에 있는 키 지워준다.
            RegistryKey storageKey = Registry.CurrentUser.OpenSubKey(RegistryPath_Storage, true);
            if (storageKey != null)
            {
                // google 밑에 키가 있는지 확인
                RegistryKey googleKey = storageKey.OpenSubKey(RegistryName_GoogleDrive);
                // DeleteSubKey throws for a missing subkey, so existence is checked first.
                if (googleKey != null)
                {
                    googleKey.Close();

                    // google 안에 있는 키와 값을 지워줌.
                    storageKey.DeleteSubKey(RegistryName_GoogleDrive);
                }

                storageKey.Close();
            }

            tokenStamp = 0;
            token = null;
        }

        /// <summary>
        /// Only checks that the Stamp, Token and Hash values exist. It neither decrypts nor
        /// verifies the hash, so true does not mean that Load will accept the entry.
        /// </summary>
        public Boolean IsExistRegistedToken()
        {
            Boolean isRegisted = false;
            RegistryKey googleKey = Registry.CurrentUser.OpenSubKey(RegistryPath_GoogleDrive, false);
            if (googleKey != null)
            {
                isRegisted = true;
                if(googleKey.GetValue(RegistryName_Stamp, null) == null)
                {
                    isRegisted = false;
                }
                if (isRegisted && googleKey.GetValue(RegistryName_Token, null) == null)
                {
                    isRegisted = false;
                }
                if (isRegisted && googleKey.GetValue(RegistryName_Hash, null) == null)
                {
                    isRegisted = false;
                }
                googleKey.Close();
            }
            return isRegisted;
        }

        public void SetAccountEmail(string accountEmail)
        {
            this.accountEmail = accountEmail;
        }

        public string GetAccountEmail()
        {
            return accountEmail;
        }

        /// <summary>
        /// Writes a fresh stamp every time. Each save therefore re-encrypts every value with a new
        /// password, and UpdateToken in other processes sees a change.
        /// </summary>
        private void Save()
        {
            if (token == null)
            {
                return;
            }

            //
            // 레드스트리 키를 오픈하고 없으면 생성한다.
            //
            RegistryKey googleKey = Registry.CurrentUser.OpenSubKey(RegistryPath_GoogleDrive, true);
            if (googleKey == null)
            {
                googleKey = Registry.CurrentUser.CreateSubKey(RegistryPath_GoogleDrive);
            }
            if (googleKey == null)
            {
                return;
            }

            //
            // 스탬프 저장
            //
            long tokenStampLong = DateTime.Now.ToFileTime();
            // ToFileTime counts 100-nanosecond intervals since 1601 UTC, so current stamps are
            // 18-digit numbers. Their decimal text is reused below as the encryption password.
            googleKey.SetValue(RegistryName_Stamp, tokenStampLong.ToString(), RegistryValueKind.String);

            //
            // 토큰 값 저장
            //
            byte[] info;
            // The Token value is the UTF-8 bytes of the Base64 ciphertext, stored as binary. The
            // hash below is taken over exactly these bytes, which is what Load recomputes.
            string encrypted = Encrypt256(token.AccessToken, tokenStampLong.ToString());
            info = Encoding.UTF8.GetBytes(encrypted);
            googleKey.SetValue(RegistryName_Token, info, RegistryValueKind.Binary);

            //
            // 해시 값 저장
            //
            string tokenHash = GetMD5Hash(info);
            // Stored as 32 uppercase hex digits, which Load compares ignoring case.
            googleKey.SetValue(RegistryName_Hash, tokenHash, RegistryValueKind.String);

            // Refresh, Type and Expire are written only when present, and Load likewise leaves
            // them unset when they are absent.
            if (string.IsNullOrEmpty(token.RefreshToken) == false)
            {
                encrypted = Encrypt256(token.RefreshToken, tokenStampLong.ToString());
                info = Encoding.UTF8.GetBytes(encrypted);
                googleKey.SetValue(RegistryName_Refresh, info, RegistryValueKind.Binary);
            }

            if (string.IsNullOrEmpty(token.TokenType) == false)
            {
                googleKey.SetValue(RegistryName_Type, token.TokenType, RegistryValueKind.String);
            }

            // Stored as decimal text, which Load parses back with long.Parse.
            if (token.ExpiresInSeconds != null)
            {
                googleKey.SetValue(RegistryName_Expire, token.ExpiresInSeconds.ToString(), RegistryValueKind.String);
            }

            // A null account is stored as an encrypted empty string, and the field itself becomes
            // empty.
            if (accountEmail == null)
            {
                accountEmail = "";
            }

            encrypted = Encrypt256(accountEmail, tokenStampLong.ToString());
            googleKey.SetValue(RegistryName_Account, encrypted, RegistryValueKind.String);

            googleKey.Close();
            return;
        }

        /// <summary>
        /// Reads Stamp first because it is the decryption password. Every other field, and
        /// tokenStamp itself, is committed only when the stored hash matches the Token bytes;
        /// otherwise the cached token and stamp are left as they were.
        /// </summary>
        private void Load()
        {
            RegistryKey googleKey = Registry.CurrentUser.OpenSubKey(RegistryPath_GoogleDrive, false);
            
            if (googleKey == null)
            {
                return;
            }

            TokenResponse newToken = new TokenResponse();
            long newStamp = 0;

            String tmpString;

            tmpString = googleKey.GetValue(RegistryName_Stamp, null) as String;
            
            if (string.IsNullOrEmpty(tmpString) == false)
            {
                // Without a Stamp, newStamp stays 0 and the text "0" is used as the decryption
                // password.
                newStamp = long.Parse(tmpString);
            }

            // Binary values come back as byte[], and a value of any other kind reads as null.
            byte[] value = googleKey.GetValue(RegistryName_Token, null) as byte[];
            if (value != null)
            {
                string encrypted = Encoding.UTF8.GetString(value);
                // Decrypted before the hash check, but the result is discarded unless the hash
                // matches.
                newToken.AccessToken = Decrypt256(encrypted, newStamp.ToString());
            }

            //
            // 토큰 값에 대한 해쉬 값이 다르면 토큰을 유효하지 않은 것으로 본다.
            // 해시 값이 일치하는지 확인
            //
            bool isHashMatched = false;
            tmpString = googleKey.GetValue(RegistryName_Hash, null) as String;
            if (string.IsNullOrEmpty(tmpString) == false)
            {
                string tokenHash = GetMD5Hash(value);
                // The comparison ignores case, so hex written in either case is accepted.
                if (tmpString.Equals(tokenHash, StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    isHashMatched = true;
                }
            }

            if (isHashMatched)
            {
                value = googleKey.GetValue(RegistryName_Refresh, null) as byte[];
                if(value != null)
                {
                    string refresh = Encoding.UTF8.GetString(value);
                    newToken.RefreshToken = Decrypt256(refresh, newStamp.ToString());
                }

                // Read as-is, so it may be null.
                newToken.TokenType = googleKey.GetValue(RegistryName_Type, null) as String;

                tmpString = googleKey.GetValue(RegistryName_Expire, null) as String;
                if (string.IsNullOrEmpty(tmpString) == false)
                {
                    newToken.ExpiresInSeconds = long.Parse(tmpString);
                }

                // The stamp is recorded only on a successful load, so UpdateToken keeps treating a
                // mismatching stored entry as changed.
                tokenStamp = newStamp;
                token = newToken;

                tmpString = googleKey.GetValue(RegistryName_Account, null) as String;
                if (string.IsNullOrEmpty(tmpString) == false)
                {
                    // Decrypted with the same stamp. A missing value resets the account to empty.
                    accountEmail = Decrypt256(tmpString, newStamp.ToString());
                }
                else
                {
                    accountEmail = "";
                }
            }
            
            googleKey.Close();
        }

        /// <summary>
        /// Turns text into Base64 ciphertext without '=' padding, using Rijndael with a 32-byte key
        /// and a 16-byte IV drawn, in that order, from PasswordDeriveBytes over the key text. The
        /// salt is the ASCII text of the key's length, so an 18-character stamp gives the salt
        /// "18". Decrypt256 must derive the same bytes in the same order.
        /// </summary>
        private string Encrypt256(String InputText, string key)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            // The plaintext is UTF-16 (Encoding.Unicode), and Decrypt256 decodes with the same
            // encoding.
            Byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(InputText);
            Byte[] Salt = Encoding.ASCII.GetBytes(key.Length.ToString());

            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(key, Salt);

            // Create a encryptor from the existing SecretKey bytes.
            ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

            // Create a MemoryStream that is going to hold the encrypted bytes 
            MemoryStream memoryStream = null;

            String strValue = string.Empty;

            try
            {

                memoryStream = new MemoryStream();
                MemoryStream outputStream = memoryStream;

                // Create a CryptoStream through which we are going to be processing our data. 
                //CryptoStreamMode.Write means that we are going to be writing data to the stream and the output will written in the MemoryStream we have provided.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write))
                {
                    // Ownership passes to the CryptoStream, whose disposal closes the
                    // MemoryStream. Nulling the variable stops the finally block from disposing it
                    // a second time, while outputStream keeps a reference for ToArray.
                    memoryStream = null;
                    // Start the encryption process.
                    cryptoStream.Write(PlainText, 0, PlainText.Length);

                    // Finish encrypting.
                    cryptoStream.FlushFinalBlock();

                    // Convert our encrypted data from a memory stream into a byte array.
                    strValue = Convert.ToBase64String(outputStream.ToArray()).TrimEnd(new char[] { '=' });
                }
            }
            finally
            {
                // The stream is still non-null here only when the CryptoStream was never
                // constructed.
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                    memoryStream = null;
                }
            }

            // Trailing '=' characters have been stripped. For example, 16 cipher bytes give 24
            // Base64 characters ending in "==", which are returned as 22.
            return strValue;
        }

        /// <summary>
        /// Reverses Encrypt256: it restores the stripped padding, decodes the Base64, and decrypts
        /// with a key and IV derived from the key text exactly as Encrypt256 derives them.
        /// </summary>
        private string Decrypt256(String InputText, string key)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();

            if ((InputText.Length % 4) != 0)
            {
                // Pads the input to a multiple of four. A 22-character input gets two '='
                // characters to reach 24, and a 43-character input gets one.
                int addCount = 4 - (InputText.Length % 4);
                string addString = "";
                for (int i = 0; i < addCount; ++i)
                {
                    addString += "=";
                }
                InputText += addString;
            }

            Byte[] EncryptedData = Convert.FromBase64String(InputText);
            Byte[] Salt = Encoding.ASCII.GetBytes(key.Length.ToString());

            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(key, Salt);

            // Create a decryptor from the existing SecretKey bytes.
            ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

            // Create a MemoryStream that is going to hold the encrypted bytes 
            MemoryStream memoryStream = null;

            String strValue = string.Empty;

            try
            {
                memoryStream = new MemoryStream(EncryptedData);

                // Create a CryptoStream through which we are going to be processing our data. 
                // CryptoStreamMode.Read means that we are going to be reading data out of the stream and the input bytes will read from the MemoryStream we have provided.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read))
                {
                    // The same ownership hand-off as in Encrypt256.
                    memoryStream = null;

                    // Since at this point we don't know what the size of decrypted data
                    // will be, allocate the buffer long enough to hold EncryptedData;
                    // DecryptedData is never longer than EncryptedData.
                    byte[] plainText = new byte[EncryptedData.Length];

                    // Start decrypting.
                    int DecryptedCount = cryptoStream.Read(plainText, 0, plainText.Length);

                    // Decodes only the bytes that the single Read returned, as UTF-16 to match
                    // Encrypt256.
                    strValue = Encoding.Unicode.GetString(plainText, 0, DecryptedCount);
                }
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                    memoryStream = null;
                }
            }

            return strValue;
        }

        /// <summary>
        /// Returns the MD5 digest as 32 uppercase hex characters, two per byte via "X2"; for
        /// example, the byte 0x0A becomes "0A".
        /// </summary>
        private string GetMD5Hash(byte[] buffer)
        {
            byte[] hash;

            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            hash = md5.ComputeHash(buffer);

            StringBuilder strRet = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                strRet.Append(hash[i].ToString("X2"));
            }
            return strRet.ToString();
        }
    }
}
