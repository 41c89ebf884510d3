/*
 * Keeps an in-memory cache of the user's non-trashed Google Drive folders and answers path
 * questions from it without further requests. The cache fills lazily: SearchFolderId and GetPath
 * call Update when it is empty, which pages through the Drive folder listing, while Add, Delete
 * and Update(File) patch single entries afterward. SearchFolderId turns a slash-separated path
 * into the folders that match it level by level down from Define.RootFileId, and GetPath walks
 * parent ids back up to that root to rebuild a path. Every lookup is a linear scan by id or name
 * over the one shared list.
 */
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using System.Collections;
using System.Collections.Generic;

namespace Talretec.GoogleDrive
{
    class CrawlingList
    {
        /// <summary>
        /// Holds one path segment and every cached folder whose name equals it, wherever that
        /// folder sits; SearchFolderId later narrows these by parent.
        /// </summary>
        class SearchName
        {
            public string Name;
            public List<File> Files;

            public SearchName(string name)
            {
                Name = name;
                Files = new List<File>();
            }
        }

        private DriveService driveService;
        /// <summary>
        /// An empty list is read as not yet loaded, so a Drive with no folders is listed again on
        /// each search or path lookup.
        /// </summary>
        private List<File> crawlingList = new List<File>(); 

        public CrawlingList(DriveService driveService)
        {
            this.driveService = driveService;
        }

        public bool IsEmpty()
        {
            if (crawlingList == null)
            {
                return true;
            }

            if (crawlingList.Count != 0)
            {
                return false;
            }

            return true;
        }

        public void Clear()
        {
            crawlingList.Clear();
        }

        public bool Update()
        {
            // Because the cache is cleared first, a listing that fails partway leaves only the
            // pages fetched before the error.
            Clear();
           
            try
            {
                var pageToken = (string)null;
                do
                {
                    var request = driveService.Files.List();
                    var result = (FileList)null;
                    {
                        // mimeType = 'application/vnd.google-apps.folder'
                        request.Q = "trashed=false and mimeType = 'application/vnd.google-apps.folder'";
                        // Only id, name and parents are requested, so the cached File objects
                        // carry only these, which is all that the searches here read.
                        request.Fields = "nextPageToken, files(id, name, parents)";
                        request.PageToken = pageToken;
                        // With 100 per page, 250 folders take three requests, and the last one
                        // returns no NextPageToken, which ends the loop.
                        request.PageSize = 100;
                        result = request.Execute();
                    }

                    if (result == null)
                    {
                        break;
                    }

                    // Add files
                    foreach (var file in result.Files)
                    {
                        crawlingList.Add(file);
                    }

                    pageToken = result.NextPageToken;
                }
                while (pageToken != null);
            }
            catch(System.Exception)
            {
                // Any exception from a request ends the crawl with false; SearchFolderId and
                // GetPath ignore this result and work with whatever was cached.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Splits folderPath into segments and returns the folders whose names chain down from the
        /// root through every segment. For example, "/A/B/" is trimmed to "A/B", giving segments A
        /// and B; the first level keeps folders named A whose parent is the root id, and the second
        /// keeps folders named B whose parent is one of those A ids, which are returned. An empty
        /// list means no chain matched.
        /// </summary>
        public List<File> SearchFolderId(string folderPath, int maxItem)
        {
            if (IsEmpty())
            {
                Update();
            }

            ArrayList searchList = new ArrayList();
            {
                // Init
                var path = folderPath;
                if (0 == path.IndexOf("/"))
                {
                    path = path.Substring(1);
                }

                if (path.EndsWith("/"))
                {
                    path = path.Remove(path.Length - 1);
                }

                // Parsing
                while(true)
                {
                    var indexOf = path.IndexOf("/");
                    // A value of -1 means no slash is left. An index of 0 also stops parsing, so
                    // "A//B" yields A and then "/B" as the final segment.
                    if(0 >= indexOf)
                    {
                        break;
                    }

                    var item = path.Substring(0, indexOf);
                    path = path.Remove(0, indexOf + 1);
                    searchList.Add(new SearchName(item));
                }

                // Last
                searchList.Add(new SearchName(path));
            }

            // Searching
            {
                // Buckets every cached folder by name in one pass; a name repeated in the path, as
                // in "A/A", puts the same folders in both buckets.
                foreach (var item in crawlingList)
                {
                    foreach (SearchName searchName in searchList)
                    {
                        if (item.Name.CompareTo(searchName.Name) == 0)
                        {
                            searchName.Files.Add(item);
                        }
                    }
                }
            }

            // Result
            List<string> beforeList = new List<string>();
            List<string> nowList = new List<string>();
            List<File> result = null;
            {
                // beforeList holds the ids accepted at the previous level and starts with the root
                // id; nowList collects this level's matches and replaces beforeList after each
                // segment.
                beforeList.Add(Define.RootFileId);
                foreach (SearchName searchFilelist in searchList)
                {
                    // result exists only at the last segment, so earlier levels record ids in
                    // nowList without adding anything to result.
                    if (searchList.IndexOf(searchFilelist) == (searchList.Count - 1))
                    {
                        // Last
                        result = new List<File>();
                    }


                    foreach (File searchFileItem in searchFilelist.Files)
                    {
                        bool exit = false;
                        // A folder shared with the user may come without parents; it matches no level.
                        if (searchFileItem.Parents == null)
                        {
                            continue;
                        }
                        // A folder matches a level if any of its parents was accepted at the level
                        // above; exit stops at the first such parent, so each folder is counted
                        // once.
                        foreach (string parentsId in searchFileItem.Parents)
                        {
                            foreach (string beforeId in beforeList)
                            {
                                if (parentsId == beforeId)
                                {
                                    nowList.Add(searchFileItem.Id);
                                   
                                    // Matching
                                    {
                                        exit = true;
                                        if (result == null)
                                        {
                                            break;
                                        }
                                        result.Add(searchFileItem);
                                    }
                                    break;
                                }
                            }

                            if (exit)
                            {
                                break;
                            }
                        }
                    }

                    beforeList = new List<string>(nowList);
                    nowList.Clear();
                }

                if (result == null)
                {
                    // None
                    result = new List<File>();
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds a slash path by following first parents from folderId up to Define.RootFileId,
        /// then joining the names root-first. For example, B with parent A, whose parent is the
        /// root id, gives "/A/B", and the root id itself gives "/". If an id along the way is not
        /// cached, the walk stops and only the names found so far are joined.
        /// </summary>
        public string GetPath(string folderId)
        {
            if (string.IsNullOrEmpty(folderId))
            {
                return null;
            }

            if(IsEmpty())
            {
                Update();
            }

            // Init
            List<File> reverseList = new List<File>(); 
            {
                var id = folderId;
                while(id.CompareTo(Define.RootFileId) != 0)
                {
                    bool found = false;
                    foreach(File item in crawlingList)
                    {
                        if(item.Id.CompareTo(id) == 0)
                        {
                            reverseList.Add(item);
                            // Only the first parent is followed, so a folder with several parents
                            // gets one path; one without parents ends the walk there.
                            id = item.Parents == null ? Define.RootFileId : item.Parents[0];
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        break;
                    }
                }

                reverseList.Reverse();
            }
            
            string result = "/";
            foreach (File item in reverseList)
            {
                // Adds a separator unless the text already ends in one, so the leading "/" is not
                // doubled.
                if (result.LastIndexOf("/") != result.Length - 1)
                {
                    result += "/";
                }
                result += item.Name;
            }

            return result;
        }

        /// <summary>
        /// Adds a folder unless one with the same id is cached; a null folder is ignored, and so is
        /// any folder while the cache is not yet filled, since the first search fetches them all.
        /// </summary>
        public void Add(File newFolder)
        {
            if (newFolder == null || IsEmpty())
            {
                return;
            }

            foreach (File item in crawlingList)
            {
                if (item.Id.CompareTo(newFolder.Id) == 0)
                {
                    return;
                }
            }

            crawlingList.Add(newFolder);
        }

        /// <summary>
        /// Removes the first cached folder with this id; returning right after Remove keeps the
        /// foreach from going on over the changed list.
        /// </summary>
        public void Delete(string folderId)
        {
            if(string.IsNullOrEmpty(folderId))
            {
                return;
            }

            foreach (File item in crawlingList)
            {
                if(item.Id.CompareTo(folderId) == 0)
                {
                    crawlingList.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Swaps the cached entry that has the same id for the given object, which moves it to the
        /// end of the list; unlike Add, an id that is not cached is ignored.
        /// </summary>
        public void Update(File updateFolder)
        {
            if (updateFolder == null)
            {
                return;
            }

            foreach (File item in crawlingList)
            {
                if (item.Id.CompareTo(updateFolder.Id) == 0)
                {
                    crawlingList.Remove(item);
                    crawlingList.Add(updateFolder);
                    return;
                }
            }
        }
    }
}
