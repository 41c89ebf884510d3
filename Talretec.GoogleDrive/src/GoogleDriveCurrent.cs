/*
 * Tracks one "current" Google Drive folder and keeps a cache of its direct children, using the
 * Drive v3 API and an optional CrawlingList of known folders. SetCurrentPath turns a path or id
 * string into a folder. It first fetches the item by id and asks the crawling list for its
 * parent's path, and falls back to finding the parent folders by path and querying for a child
 * named like the last segment. Moving to a different folder calls Refresh, which only marks the
 * cache stale. The item accessors call UpdateItems to reload it, and CreateFolder, Delete, Rename
 * and AddItem patch the cache and crawling list without a reload.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.Drive.v3;

namespace Talretec.GoogleDrive
{
	[ComVisible(false)]
	[ComSourceInterfaces(typeof(ITalretecGoogleDriveCurrent))]
	class GoogleDriveCurrent : ITalretecGoogleDriveCurrent
	{
		/// <summary>
		/// Starts at the root item, which has no Drive metadata and reports Define.RootFileId and
		/// "/"; the child cache stays empty until the first UpdateItems call.
		/// </summary>
		public GoogleDriveCurrent(DriveService driveService)
		{
			rootItem = new GoogleDriveItem();
			currentItem = rootItem;
			this.driveService = driveService;
		}

        public ITalretecGoogleDriveItem SetCurrentPath(string newPath)
		{
			// Strings that Util.IsGooglePath rejects return null before any API call, and the
			// current folder stays as it was.
			if (Util.IsGooglePath(newPath) == false)
			{
				return null;
			}

			//文字列でのファイルIDが与えられていたら、ファイルIDで検索する。
			string itemId = Util.GetItemIdFromPath(newPath);
			//パス表記が与えられた場合はパス表記で検索する
			string path = Util.ConvertGooglePath(newPath);

			//与えられたファイルパスと現地点が等しい場合は何もせずに終了
			if(currentItem != null)
			{
				// Returns early without Refresh, so asking again for the current folder by id or
				// by path keeps its cached children.
				if(string.IsNullOrEmpty(itemId) == false && currentItem.GetRawFileId().CompareTo(itemId) == 0)
				{
					return currentItem;
				}
				if(string.IsNullOrEmpty(path) == false && currentItem.GetPath().CompareTo(path) == 0)
				{
					return currentItem;
				}
			}

			//RootフォルダのIDかファイルのパスかどうかで特別処理
            if(string.IsNullOrEmpty(itemId) == false && itemId.CompareTo(Define.RootFileId) == 0
               || string.IsNullOrEmpty(path) == false && path.CompareTo("/") == 0)
            {
				// Refresh is called only when actually moving from another folder to the root, so
				// the cache is reset for the new folder.
				if(currentItem != rootItem)
				{
					Refresh();
				}
				currentItem = rootItem;
                return currentItem;
			}

			//RootパスかもしれないがGoogleDriveItem情報が一つもない
			//最初に「このコンピュータ」またはルートにある何かのフォルダをいじった時に発生
			string tempPath = "/";
			// This is the lookup by id. Files.Get fetches the item with its parents, and its
			// parent's path comes from crawlingList.GetPath. Any API error is printed and control
			// falls through to the path search below.
			if(string.IsNullOrEmpty(itemId) == false)
			{
				//ファイルIDが与えられているときにapiを使って階層パス情報を取得する
                Google.Apis.Drive.v3.Data.File item = null;
				try
				{
                    var getRequest = driveService.Files.Get(itemId);
                    getRequest.Fields = "id, name, mimeType, modifiedTime, parents";
                    item = getRequest.Execute();
				}
				catch(System.Exception e)
				{
					Console.WriteLine(e.Message);
				}
				
				if(item != null && item.Parents != null && crawlingList != null)
				{
					// Only the first parent is used, and an empty parent list is treated as the
					// root.
					string itemParentId = item.Parents.Count == 0 ? Define.RootFileId : item.Parents[0];
					tempPath = crawlingList.GetPath(itemParentId);
					if(UpdateCurrent(item, itemParentId, tempPath))
					{
						return currentItem;
					}
				}
			}
			
			//ここまで来たら、パス表記から該当IDを探す
            if (crawlingList == null)
            {
                //リストが存在しないと見えなくなる
                return null;
            }

		    //パス文字列のうし分けを取得
		    int index = path.LastIndexOf("/");
		    //../aaa.txt/とかになっていたらファイル名の入った部分を除去する
		    
			string parents = "";
            tempPath = "/";
			
            //取得したパスが存在していれば
			//その情報を参照するような用件も作って、スマートにsearchしていく
            if (0 < index)
            {
                // Builds an OR'ed parents clause from every folder the crawling list finds for the
                // parent path. For example, "/a/b" gives index 2 and tempPath "/a", and two
                // folders matching "/a" give "'id1' in parents or 'id2' in parents". For "/b"
                // (index 0) or a path without "/" (index -1) this block is skipped.
                List<Google.Apis.Drive.v3.Data.File> folders = null;

                tempPath = path.Substring(0, index);
                folders = crawlingList.SearchFolderId(tempPath, 0);
                if(folders != null)
                {
                    foreach(var folder in folders)
                    {
                        if (string.IsNullOrEmpty(parents) == false)
                        {
                            parents += " or ";
                        }
                        parents += string.Format("'{0}' in parents", folder.Id);
                    }
                }
            }
            //path不正とかで情報が得られなかった場合は親をrootにする
            //中途半途な情報で適用するかどうかはcheckNameで検索にヒットするかどうかで決める
			if(string.IsNullOrEmpty(parents))
			{
				// With no parent folder found, the search falls back to the root, so the name may
				// still match an item at the root. tempPath is reset so the new current item's
				// path is built under "/".
				parents = string.Format("'{0}' in parents", Define.RootFileId);
                tempPath = "/";
			}

            //今のパスで検索
            string checkName = path.Substring(index + 1);
            Google.Apis.Drive.v3.Data.FileList fileList = null;
            try
            {
                var listReq = driveService.Files.List();
                // Backslashes and single quotes in the name are escaped for the Drive query
                // syntax, and trashed items are excluded; only the first page of results is read.
                listReq.Q = string.Format("({0}) and name='{1}' and trashed=false", parents, checkName.Replace("\\", "\\\\").Replace("'", "\\'"));
                listReq.Fields = "nextPageToken, files(id, name, mimeType, size, modifiedTime, parents)";

                fileList = listReq.Execute();
            }
            catch (System.Exception)
            {
            }
            //該当するファイルがあればそれで更新してあげる
            if (fileList != null && 1 <= fileList.Files.Count)
            {
                // When several items match, the first one returned is taken. If UpdateCurrent
                // rejects it as a non-folder, the method returns null and the current folder is
                // unchanged.
                Google.Apis.Drive.v3.Data.File item = fileList.Files[0];
                string itemParentId = item.Parents.Count == 0 ? Define.RootFileId : item.Parents[0];
                if (UpdateCurrent(item, itemParentId, tempPath))
                {
                    return currentItem;
                }
            }
			
			return null;
		}


		/// <summary>
		/// Returns false for null or non-folder items and leaves the current folder unchanged. A
		/// folder with a different id becomes the current item and the cache is marked stale. The
		/// same id returns true without a refresh.
		/// </summary>
		private bool UpdateCurrent(Google.Apis.Drive.v3.Data.File file, string parentId, string parentPath)
		{
			if(file == null)
			{
				return false;
			}
			if(file.MimeType.CompareTo(Define.MimeType_Folder) != 0)
			{
				return false;
			}
			if(file.Id.CompareTo(currentItem.GetRawFileId()) != 0)
			{
				currentItem = new GoogleDriveItem(file, parentId, parentPath);
				Refresh();
			}
			return true;
		}

		public string GetCurrentPath()
		{
			return currentItem.GetPath();
		}

		/// <summary>
		/// Matches by converted path first and then by extracted id, so either form of the string
		/// identifies the current folder.
		/// </summary>
		public bool IsCurrnetPath(string path)
		{
			if(string.IsNullOrEmpty(path))
			{
				return false;
			}
			if(currentItem == null)
			{
				return false;
			}

			string compPath = Util.ConvertGooglePath(path);
			if(string.IsNullOrEmpty(compPath) == false && currentItem.GetPath().CompareTo(compPath) == 0)
			{
				return true;
			}
			string itemId = Util.GetItemIdFromPath(path);
			if(string.IsNullOrEmpty(itemId) == false && currentItem.GetRawFileId().CompareTo(itemId) == 0)
			{
				return true;
			}

			return false;
		}

		public ITalretecGoogleDriveItem GetCurrentItem()
		{
			return currentItem;
		}

		/// <summary>
		/// The next accessor that calls UpdateItems reloads the children from Drive, because the
		/// flag is set and the list emptied here.
		/// </summary>
		public void Refresh()
		{
			needUpdateItems = true;
			items.Clear();
		}

		public int GetItemCount()
		{
			UpdateItems();
			return items.Count;
		}

        /// <summary>
        /// Indexes into the cached children in the order the Drive list calls returned them; any
        /// out-of-range index gives null.
        /// </summary>
        public ITalretecGoogleDriveItem GetItemAt(int index)
		{
			UpdateItems();

			if(0 <= index && index < items.Count)
			{
				return items[index] as ITalretecGoogleDriveItem;
			}

			return null;
		}

        public ITalretecGoogleDriveItem GetItemFromPath(string path)
		{
			if(string.IsNullOrEmpty(path))
			{
				return null;
			}

			UpdateItems();
			
			string compPath = Util.ConvertGooglePath(path);
			// Each child's path is built from the current folder's path, so only direct children
			// of the current folder can match.
			foreach(GoogleDriveItem item in items)
			{
				if(item.GetPath().Equals(compPath))
				{
					return item;
				}
			}
			return null;
		}

        /// <summary>
        /// A string from which Util.GetItemIdFromPath yields no id returns null before the children
        /// are loaded.
        /// </summary>
        public ITalretecGoogleDriveItem GetItemFromFileId(string fileId)
		{
			string compId = Util.GetItemIdFromPath(fileId);
			if(string.IsNullOrEmpty(compId))
			{
				return null;
			}
		
			UpdateItems();

			foreach(GoogleDriveItem item in items)
			{
				if(item.GetRawFileId().CompareTo(compId) == 0)
				{
					return item;
				}
			}
			return null;
		}

		//API利用以外のメソッド
		//フォルダを作る
		public bool CreateFolder(string newFolderName)
		{
            if(string.IsNullOrEmpty(newFolderName) || driveService == null)
			    return false;

			//一応parentsを作っておく
			List<string> parents = new List<string>();
			// The new folder is always created inside the current folder.
			parents.Add(GetID());

            Google.Apis.Drive.v3.Data.File body = new Google.Apis.Drive.v3.Data.File()
            {
                Name = newFolderName,
                Parents = parents,
                MimeType = Define.MimeType_Folder
            };

            Google.Apis.Drive.v3.Data.File retItem = null;
            try
			{
                var createReq = driveService.Files.Create(body);
                createReq.Fields = "id, name, mimeType, modifiedTime, parents";
                retItem = createReq.Execute();
			}
			catch(Exception)
			{
				return false;
			}
			
			//items.Count == 0の場合は全取得されていないのでそのまま
			if(needUpdateItems == false)
			{
                // The folder is appended only to a loaded cache; a stale cache is rebuilt from
                // Drive on next access and will include it then.
                var item = new GoogleDriveItem(retItem, currentItem.GetRawFileId(), currentItem.GetPath());
				items.Add(item);
			}
			
			//リストに反映
			if(crawlingList != null)
			{
				// The crawling list receives the raw API result, so later path lookups in
				// SetCurrentPath can find the new folder.
				crawlingList.Add(retItem);
			}

			return true;
		}

		//ファイルを削除する
		public bool Delete(string fileId)
		{
			fileId = Util.GetItemIdFromPath(fileId);
			if(string.IsNullOrEmpty(fileId))
			{
				return false;
			}

			try
			{
                driveService.Files.Delete(fileId).Execute();
			}
			catch(Exception)
			{
				return false;
			}

			//タスク情報に反映
			foreach(GoogleDriveItem item in items)
			{
				// Removes at most one cached entry with this id; breaking right after Remove also
				// stops the foreach from continuing over a list it just changed.
				if(item.GetRawFileId().CompareTo(fileId) == 0)
				{
					items.Remove(item);
					break;
				}
			}

			//リストに反映
			if(crawlingList != null)
			{
				crawlingList.Delete(fileId);
			}

			return true;
		}

		//ファイル名かフォルダ名を更新する
		public bool Rename(string fileId, string newName)
		{
			if(string.IsNullOrEmpty(newName))
				return false;

			fileId = Util.GetItemIdFromPath(fileId);
			if(string.IsNullOrEmpty(fileId))
			{
				return false;
			}

            // Both Name and OriginalFilename are set to the new name.
            Google.Apis.Drive.v3.Data.File body = new Google.Apis.Drive.v3.Data.File()
            {
                Name = newName,
                OriginalFilename = newName,
            };

            Google.Apis.Drive.v3.Data.File retItem = null;
            try
			{
                var updateReq = driveService.Files.Update(body, fileId);
                updateReq.Fields = "id, name, originalFilename, mimeType, modifiedTime, parents";
                retItem = updateReq.Execute();
			}
			catch(Exception)
			{
				return false;
			}

			// A response without a name, or with a different name than requested, returns false,
			// and the cache and crawling list are then left as they were.
			if(retItem != null && string.IsNullOrEmpty(retItem.Name) == false)
			{
				if(retItem.Name.CompareTo(newName) != 0)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			
			//タスク情報に反映
			foreach(GoogleDriveItem item in items)
			{
				if(item.GetRawFileId().CompareTo(fileId) == 0)
				{
					// Passing null parent id and path keeps the item's existing parent data, since
					// Update only replaces non-empty values.
					item.Update(retItem, null, null);
					break;
				}
			}

			//リストに反映
			if(crawlingList != null)
			{
				crawlingList.Update(retItem);
			}

			return true;
		}

		public string GetID()
		{
			return currentItem.GetRawFileId();
		}

		//リストから該当情報を削除する。主にssdugin側での動作
		public void Delete(ITalretecGoogleDriveItem deleteItem)
		{
			// Only removes the given object from the cache; no API call is made and the crawling
			// list is not changed, and an object not in the list is ignored.
			if(deleteItem == null)
			{
				return;
			}
			items.Remove(deleteItem);
		}

		//クローリングリストをセットする
		public void SetCrawlingList(CrawlingList crawlingList)
		{
			this.crawlingList = crawlingList;
		}

		//自身の管理対象にGoogleDriveItemを加える(ssdugin側での動作)
		public GoogleDriveItem AddItem(Google.Apis.Drive.v3.Data.File addFile)
		{
			// A cached item with the same id is refreshed in place and returned. Otherwise a new
			// item under the current folder is returned, and it is cached only when the cache is
			// loaded.
			if(addFile == null)
			{
				return null;
			}

			//既に存在しているかどうかcheck
			foreach(GoogleDriveItem item in items)
			{
				if(item.GetRawFileId().CompareTo(addFile.Id) == 0)
				{
                    item.Update(addFile, null, null);
					return item;
				}
			}

			//存在しなかったら作成して追加
			GoogleDriveItem newItem = new GoogleDriveItem(addFile, currentItem.GetRawFileId(), currentItem.GetPath());
			//items.Count == 0の場合は全取得されていないので登録しない
			if(needUpdateItems == false)
			{
				items.Add(newItem);
			}
			return newItem;
		}

		private void UpdateItems()
		{
			// Returns while the cache is current; without a service the flag stays true and the
			// list stays as it is.
			if(needUpdateItems == false || driveService == null)
			{
				return;
			}

			items.Clear();

			// Fetches pages of up to 100 children until no nextPageToken comes back, so 250
			// children take three requests. A failed request leaves fileList null, which ends the
			// loop with the children gathered so far, and the cache is still marked loaded.
			string nextPageStr = null;
			do
			{
                var listReq = driveService.Files.List();
                listReq.Q = string.Format("'{0}' in parents and trashed=false", currentItem.GetRawFileId());
                listReq.Fields = "nextPageToken, files(id, name, mimeType, size, modifiedTime, parents)";
                listReq.PageToken = nextPageStr;
                listReq.PageSize = 100;

                Google.Apis.Drive.v3.Data.FileList fileList = null;
				try
				{
                    var retTask = listReq.ExecuteAsync();
                    retTask.Wait();
                    fileList = retTask.Result;
                }
				catch(Exception)
				{
				}

				nextPageStr = null;
				if(fileList != null)
				{
					if(fileList.Files != null)
					{
						foreach (Google.Apis.Drive.v3.Data.File curFile in fileList.Files)
						{
							items.Add(new GoogleDriveItem(curFile, currentItem.GetRawFileId(), currentItem.GetPath()));
						}
					}
					nextPageStr = fileList.NextPageToken;
				}

			} while (nextPageStr != null);

			needUpdateItems = false;
		}

        private Google.Apis.Drive.v3.DriveService driveService = null;
		private GoogleDriveItem currentItem = null;
        private GoogleDriveItem rootItem = null;
		//itemsの情報はdriveから毎回取得する必要はない
		//前回取得した情報と以前にitem作成時にrefreshで更新されているかどうかで判定して再取得する
		private System.Collections.ArrayList items = new System.Collections.ArrayList();
		/// <summary>
		/// True whenever items is not known to hold the current folder's children; Refresh and
		/// construction set it, and only a finished UpdateItems clears it.
		/// </summary>
		private bool needUpdateItems = true;
		//GoogleDriveのフォルダ情報を管理しておく
		private CrawlingList crawlingList = null;
	}
}
