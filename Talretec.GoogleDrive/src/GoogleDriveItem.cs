/*
 * Wraps one Drive v3 file record, or the root when built without arguments, together with the id
 * and path of its parent folder. Paths and URLs join the stored parent path with the item's name.
 * Ids come back either raw or with a "?" prefix for the string form. Update swaps in newer
 * metadata and keeps the parent data unless non-empty replacements are given.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.Drive.v3;

namespace Talretec.GoogleDrive
{
	[ComVisible(false)]
	[ComSourceInterfaces(typeof(ITalretecGoogleDriveItem))]
	internal class GoogleDriveItem : ITalretecGoogleDriveItem
	{
        public GoogleDriveItem()
        {
            isRoot = true;
            fileInfo = null;
            isFile = false;
        }

        /// <summary>
        /// Folder status comes only from the MIME type, and any other or missing type counts as a
        /// file; fileInfo must not be null because its MimeType is read.
        /// </summary>
        public GoogleDriveItem(Google.Apis.Drive.v3.Data.File fileInfo, string parentId, string parentPath)
		{
			isRoot = false;
			this.fileInfo = fileInfo;
			//デフォルトはファイルとしておく
			isFile = true;
			
			if(string.IsNullOrEmpty(this.fileInfo.MimeType) == false && this.fileInfo.MimeType.CompareTo(Define.MimeType_Folder) == 0)
			{
				isFile = false;
			}
			
			this.parentId = parentId;
			this.parentPath = parentPath;
		}
		
		public string GetName()
		{
			if(fileInfo == null)
			{
				return "";
			}
			return fileInfo.Name;
		}
	
		/// <summary>
		/// Parent path "/a" and name "b" give "/a/b", and parent path "/" gives "/b" without a
		/// doubled slash; a non-root item needs a non-null parentPath here.
		/// </summary>
		public string GetPath()
		{
			if(isRoot)
			{
                return "/";
            }

            string retPath = parentPath;
			
			if(retPath.LastIndexOf("/") != retPath.Length - 1)
			{
				retPath += "/";
			}
			retPath += GetName();

			return retPath;
		}

		/// <summary>
		/// Folders get Define.RootURL, the parent path and the name. Files also insert the
		/// "?"-prefixed id from GetFileId as an extra segment before the name.
		/// </summary>
		public string GetURL()
		{
			if(isRoot)
			{
				return Define.RootURL;
			}
			string url;
			if(IsFile() == false)
			{
				url = System.String.Format("{0}{1}", Define.RootURL, parentPath);
				if(url.LastIndexOf("/") != url.Length - 1)
				{
					url += "/";
				}
				url += GetName();
			}
			else
			{
				url = System.String.Format("{0}{1}", Define.RootURL, parentPath);
				if(url.LastIndexOf("/") != url.Length - 1)
				{
					url += "/";
				}
				url += GetFileId();
				url += "/";
				url += GetName();
			}
			return url;
		}
		
		public string GetFileId()
		{
			//rootの場合は文字列表記のこの特別なパスを返してあげる(../root/nameみたいな)
			if(isRoot || fileInfo == null)
			{
                // The root and items without metadata share the root id in the "?"-prefixed form.
                return System.String.Format("?{0}", Define.RootFileId);
            }
			return System.String.Format("?{0}", fileInfo.Id); 
		}

        /// <summary>
        /// Empty for the root; otherwise the stored parent id with the same "?" prefix as
        /// GetFileId.
        /// </summary>
        public string GetParentFileId()
        {
            if (isRoot || fileInfo == null)
			{
                return "";
            }
            return System.String.Format("?{0}", parentId);
        }

		public bool IsFile()
		{
			return isFile;
		}

		/// <summary>
		/// Folders report 0, and so do files whose size is not set.
		/// </summary>
		public long GetSize()
		{
			//ファイルじゃないのでサイズはない
			if(isFile == false)
			{
				return 0;
			}
            if (fileInfo != null)
            {
                if (fileInfo.Size != null)
                {
                    return (long)fileInfo.Size;
                }
            }
            return 0;
		}

		public string GetLastModifiedTime()
		{
            if (fileInfo != null)
            {
                if (fileInfo.ModifiedTime != null)
                {
                    // The value is formatted as it is, with en-US day and month names and a
                    // literal "GMT" label; no time-zone conversion is done here.
                    return ((DateTime)fileInfo.ModifiedTime).ToString("ddd, dd MMM yyyy HH':'mm':'ss 'GMT'", CultureInfo.CreateSpecificCulture("en-US"));
                }
            }
            return "";
		}

		//フォルダ作成などでフレッシュしてもよい場合に呼ぶことを想定している
        public void Update(Google.Apis.Drive.v3.Data.File fileInfo, string parentId, string parentPath)
		{
            if (fileInfo != null)
            {
                this.fileInfo = fileInfo;
                //デフォルトはファイルとしておく
                isFile = true;

                if (string.IsNullOrEmpty(this.fileInfo.MimeType) == false && this.fileInfo.MimeType.CompareTo(Define.MimeType_Folder) == 0)
                {
                    isFile = false;
                }
            }
            if (string.IsNullOrEmpty(parentId) == false)
            {
                this.parentId = parentId;
			}
            if (string.IsNullOrEmpty(parentPath) == false)
            {
                this.parentPath = parentPath;
			}
		}
        /// <summary>
        /// Unlike GetFileId, this returns the id without the "?" prefix; it is the form used in API
        /// queries and in id comparisons.
        /// </summary>
        public string GetRawFileId()
        {
            if (isRoot || fileInfo == null)
			{
                return Define.RootFileId;
            }
            return fileInfo.Id;
        }

        private Google.Apis.Drive.v3.Data.File fileInfo = null;
		private bool isFile = false;
		/// <summary>
		/// Set only by the parameterless constructor; it makes GetPath, GetURL and the id getters
		/// return root values regardless of fileInfo.
		/// </summary>
		private bool isRoot = false;

		//親フォルダのIDとパス
		private string parentId;
		private string parentPath;
	}
}
