// Stand-in for the Google Drive v3 server: an in-memory Drive that the real DriveService client reaches in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Drive.v3;
using Google.Apis.Http;
using Google.Apis.Services;
using Newtonsoft.Json.Linq;

namespace GoogleDriveServer
{
    /// <summary>One file or folder kept by the server.</summary>
    public class DriveItem
    {
        public string Id, Name, MimeType, OriginalFilename;
        public List<string> Parents = new List<string>();
        public DateTime ModifiedTime = DateTime.UtcNow;
        public bool Trashed, Abusive, CanDownload = true;
        public byte[] Content = new byte[0];

        public bool IsNative { get { return MimeType.StartsWith(DriveServer.NativePrefix); } }
    }

    /// <summary>
    /// Answers files.get/list/create/update/delete/export, resumable media upload, media download and
    /// about.get from Items. CreateService() gives a DriveService whose requests come here, with no socket.
    /// </summary>
    public class DriveServer
    {
        public const string FolderType = "application/vnd.google-apps.folder";
        public const string NativePrefix = "application/vnd.google-apps.";

        public readonly List<DriveItem> Items = new List<DriveItem>();
        /// <summary>Every request seen, as "METHOD /path?query".</summary>
        public readonly List<string> Log = new List<string>();
        public string UserEmail = "user@example.com", UserName = "User";
        /// <summary>Applied to every name the client creates or renames, as the service would store it.</summary>
        public Func<string, string> NameRule = n => n;
        public string RootId { get; private set; }

        private int lastId;
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

        private class Session { public string FileId, Fields, MediaType; public JObject Meta; public MemoryStream Data = new MemoryStream(); }

        private class Err : Exception
        {
            public int Code; public string Reason;
            public Err(int code, string reason, string message) : base(message) { Code = code; Reason = reason; }
        }

        public DriveServer()
        {
            RootId = "0AROOT";
            Items.Add(new DriveItem { Id = RootId, Name = "My Drive", MimeType = FolderType });
        }

        public string AddFolder(string name, string parentId = null)
        {
            return AddFile(name, parentId, FolderType, null);
        }

        public string AddFile(string name, string parentId, string mimeType, byte[] content)
        {
            lock (Items)
            {
                var f = new DriveItem { Id = "f" + (++lastId), Name = name, MimeType = mimeType, Content = content ?? new byte[0] };
                f.Parents.Add(Find(parentId ?? RootId).Id);
                Items.Add(f);
                return f.Id;
            }
        }

        /// <summary>The item with this id ("root" names the root folder), or null.</summary>
        public DriveItem Find(string id)
        {
            if (id == "root")
                id = RootId;
            return Items.FirstOrDefault(f => f.Id == id);
        }

        public BaseClientService.Initializer CreateInitializer()
        {
            return new BaseClientService.Initializer { HttpClientFactory = new Factory(this), ApplicationName = "DriveServer", GZipEnabled = false };
        }

        public DriveService CreateService()
        {
            return new DriveService(CreateInitializer());
        }

        private class Factory : HttpClientFactory
        {
            private readonly DriveServer server;
            public Factory(DriveServer server) { this.server = server; }
            protected override HttpMessageHandler CreateHandler(CreateHttpClientArgs args) { return new Handler(server); }
        }

        private class Handler : HttpMessageHandler
        {
            private readonly DriveServer server;
            public Handler(DriveServer server) { this.server = server; }

            /// <summary>
            /// Requests are answered without looking at the Authorization header or any credential,
            /// unlike the Drive service, which answers a call without a valid OAuth token with 401.
            /// </summary>
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                byte[] body = request.Content == null ? new byte[0] : await request.Content.ReadAsByteArrayAsync();
                HttpResponseMessage response;
                lock (server.Items)
                {
                    response = server.Answer(request, body);
                }
                response.RequestMessage = request;
                return response;
            }
        }

        private HttpResponseMessage Answer(HttpRequestMessage req, byte[] body)
        {
            var uri = req.RequestUri;
            Log.Add(req.Method + " " + uri.PathAndQuery);
            var q = new Dictionary<string, string>();
            foreach (var pair in uri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                q[Uri.UnescapeDataString(key)] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            string fields;
            q.TryGetValue("fields", out fields);
            string method = req.Method.Method;
            string path = uri.AbsolutePath;
            int v3 = path.IndexOf("/v3/");
            string[] seg = (v3 < 0 ? "" : path.Substring(v3 + 4)).Split('/');
            try
            {
                if (seg[0] == "about" && method == "GET")
                {
                    if (string.IsNullOrEmpty(fields))
                        throw new Err(400, "required", "The 'fields' parameter is required for this method.");
                    var user = new JObject { ["kind"] = "drive#user", ["displayName"] = UserName, ["me"] = true, ["emailAddress"] = UserEmail };
                    // The about resource here carries only user, so a fields selection naming
                    // other about fields such as storageQuota gets an object without them, where
                    // the Drive service fills them in.
                    return Json(Select(new JObject { ["kind"] = "drive#about", ["user"] = user }, fields));
                }
                if (seg[0] != "files" || seg.Length > 3)
                    throw new Err(404, "notFound", "Not Found");
                string id = seg.Length > 1 ? Uri.UnescapeDataString(seg[1]) : null;
                if (q.ContainsKey("upload_id"))
                    return Chunk(req, q["upload_id"], body);
                if (path.StartsWith("/upload/"))
                {
                    string type;
                    // Only uploadType=resumable is served, and any other upload type gets 400
                    // here; the Drive service also accepts uploadType=media and
                    // uploadType=multipart.
                    if (!q.TryGetValue("uploadType", out type) || type != "resumable")
                        throw new Err(400, "badRequest", "Only resumable uploads are supported.");
                    if (id != null)
                        Get(id);
                    var s = new Session { FileId = id, Fields = fields, Meta = Meta(body) };
                    IEnumerable<string> values;
                    if (req.Headers.TryGetValues("X-Upload-Content-Type", out values))
                        s.MediaType = values.First();
                    string sessionId = (++lastId).ToString();
                    sessions[sessionId] = s;
                    var started = new HttpResponseMessage(HttpStatusCode.OK);
                    started.Headers.Location = new Uri(uri, path + "?uploadType=resumable&upload_id=" + sessionId);
                    return started;
                }
                if (id == null && method == "GET")
                    return List(q, fields);
                if (id == null && method == "POST")
                    return FileJson(Create(Meta(body), null, null), fields);
                var f = Get(id);
                if (seg.Length == 3 && seg[2] == "export" && method == "GET")
                {
                    if (!f.IsNative || f.MimeType == FolderType)
                        throw new Err(403, "fileNotExportable", "Export only supports Docs Editors files.");
                    if (!q.ContainsKey("mimeType"))
                        throw new Err(400, "required", "Required parameter: mimeType");
                    // The stored Content is sent back as it is under the requested mimeType, with
                    // no conversion, whereas the Drive service converts the Docs Editors file into
                    // the requested format or fails when it cannot.
                    return Media(f.Content, q["mimeType"], req);
                }
                if (seg.Length == 2 && method == "GET")
                {
                    string alt;
                    if (!q.TryGetValue("alt", out alt) || alt != "media")
                        return FileJson(f, fields);
                    if (f.IsNative)
                        throw new Err(403, "fileNotDownloadable", "Only files with binary content can be downloaded. Use Export with Docs Editors files.");
                    if (!f.CanDownload)
                        throw new Err(403, "cannotDownloadFile", "The user does not have permission to download this file.");
                    if (f.Abusive && (!q.ContainsKey("acknowledgeAbuse") || q["acknowledgeAbuse"] != "true"))
                        throw new Err(403, "cannotDownloadAbusiveFile", "This file has been identified as malware or spam and cannot be downloaded.");
                    return Media(f.Content, f.MimeType, req);
                }
                if (seg.Length == 2 && method == "PATCH")
                    return FileJson(Update(f, Meta(body), null), fields);
                if (seg.Length == 2 && method == "DELETE")
                {
                    if (f.Id == RootId)
                        throw new Err(403, "cannotDeleteRoot", "The root folder cannot be deleted.");
                    var gone = new HashSet<string> { f.Id };
                    for (bool more = true; more;)
                    {
                        more = false;
                        foreach (var x in Items)
                            if (!gone.Contains(x.Id) && x.Parents.Any(gone.Contains))
                                more = gone.Add(x.Id);
                    }
                    Items.RemoveAll(x => gone.Contains(x.Id));
                    return new HttpResponseMessage(HttpStatusCode.NoContent) { Content = new ByteArrayContent(new byte[0]) };
                }
                throw new Err(404, "notFound", "Not Found");
            }
            catch (Err e)
            {
                var error = new JObject { ["domain"] = "global", ["reason"] = e.Reason, ["message"] = e.Message };
                var root = new JObject { ["error"] = new JObject { ["errors"] = new JArray(error), ["code"] = e.Code, ["message"] = e.Message } };
                var response = Json(root);
                response.StatusCode = (HttpStatusCode)e.Code;
                return response;
            }
        }

        private DriveItem Get(string id)
        {
            var f = Find(id);
            if (f == null)
                throw new Err(404, "notFound", "File not found: " + id + ".");
            return f;
        }

        private static JObject Meta(byte[] body)
        {
            return body.Length == 0 ? new JObject() : JObject.Parse(Encoding.UTF8.GetString(body));
        }

        private DriveItem Create(JObject meta, byte[] content, string mediaType)
        {
            // A file created with no mimeType in its metadata and no X-Upload-Content-Type header
            // is typed application/octet-stream, while the Drive service tries to detect the type
            // from the uploaded content.
            var f = new DriveItem { Id = "f" + (++lastId), Name = "Untitled", MimeType = mediaType ?? "application/octet-stream" };
            var parents = meta["parents"] as JArray;
            if (parents == null)
                f.Parents.Add(RootId);
            else
                foreach (var p in parents)
                    f.Parents.Add(Get((string)p).Id);
            Items.Add(f);
            return Update(f, meta, content ?? new byte[0]);
        }

        private DriveItem Update(DriveItem f, JObject meta, byte[] content)
        {
            // Only name, mimeType, originalFilename and trashed are taken from the metadata; other
            // writable fields such as description or starred are dropped without error, where the
            // Drive service stores them.
            if (meta["name"] != null)
                f.Name = NameRule((string)meta["name"]);
            if (meta["mimeType"] != null)
                f.MimeType = (string)meta["mimeType"];
            if (meta["originalFilename"] != null)
                f.OriginalFilename = (string)meta["originalFilename"];
            if (meta["trashed"] != null)
                f.Trashed = (bool)meta["trashed"];
            if (content != null)
                f.Content = content;
            f.ModifiedTime = DateTime.UtcNow;
            return f;
        }

        private HttpResponseMessage Chunk(HttpRequestMessage req, string sessionId, byte[] body)
        {
            Session s;
            if (!sessions.TryGetValue(sessionId, out s))
                throw new Err(404, "notFound", "No upload session " + sessionId + ".");
            s.Data.Write(body, 0, body.Length);
            var range = req.Content == null ? null : req.Content.Headers.ContentRange;
            if (range == null || range.Length == null || s.Data.Length < range.Length)
            {
                var more = new HttpResponseMessage((HttpStatusCode)308);
                if (s.Data.Length > 0)
                    more.Headers.TryAddWithoutValidation("Range", "bytes=0-" + (s.Data.Length - 1));
                return more;
            }
            sessions.Remove(sessionId);
            var f = s.FileId == null ? Create(s.Meta, s.Data.ToArray(), s.MediaType) : Update(Get(s.FileId), s.Meta, s.Data.ToArray());
            return FileJson(f, s.Fields);
        }

        private static HttpResponseMessage Media(byte[] content, string mediaType, HttpRequestMessage req)
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            var range = req.Headers.Range == null ? null : req.Headers.Range.Ranges.FirstOrDefault();
            long from = 0, to = content.Length - 1;
            if (range != null && content.Length > 0)
            {
                from = range.From ?? Math.Max(0, content.Length - range.To.Value);
                to = range.From != null && range.To != null ? Math.Min(range.To.Value, to) : to;
                response.StatusCode = HttpStatusCode.PartialContent;
            }
            response.Content = new ByteArrayContent(content, (int)from, (int)Math.Max(0, to - from + 1));
            response.Content.Headers.ContentType = new MediaTypeHeaderValue(mediaType);
            if (response.StatusCode == HttpStatusCode.PartialContent)
                response.Content.Headers.ContentRange = new ContentRangeHeaderValue(from, to, content.Length);
            return response;
        }

        private HttpResponseMessage List(Dictionary<string, string> q, string fields)
        {
            int size = 100, start = 0;
            string value;
            if (q.TryGetValue("pageSize", out value) && (!int.TryParse(value, out size) || size < 1 || size > 1000))
                throw new Err(400, "invalid", "Invalid value for pageSize: " + value);
            if (q.TryGetValue("pageToken", out value) && !int.TryParse(value, out start))
                throw new Err(400, "invalid", "Invalid Value: pageToken");
            Func<DriveItem, bool> filter = f => true;
            if (q.TryGetValue("q", out value))
            {
                try
                {
                    // Only the term forms listed on Query parse; Drive queries such as "name
                    // contains 'x'", "modifiedTime > '...'" or "'me' in owners" throw
                    // FormatException here and give 400, though the Drive service accepts them.
                    filter = new Query(value, this).Parse();
                }
                catch (FormatException)
                {
                    throw new Err(400, "invalid", "Invalid Value: q");
                }
            }
            var hits = Items.Where(f => f.Id != RootId && filter(f)).ToList();
            var files = new JArray(hits.Skip(start).Take(size).Select(ToJson));
            var list = new JObject { ["kind"] = "drive#fileList", ["incompleteSearch"] = false, ["files"] = files };
            // Page tokens are plain decimal offsets into the filtered list, not opaque strings as
            // from the Drive service: with pageSize 100 and 250 hits the tokens are "100" and then
            // "200", and the page from 200 carries none.
            if (start + size < hits.Count)
                list["nextPageToken"] = (start + size).ToString();
            return Json(Select(list, fields ?? "kind,incompleteSearch,nextPageToken,files(kind,id,name,mimeType)"));
        }

        private HttpResponseMessage FileJson(DriveItem f, string fields)
        {
            return Json(Select(ToJson(f), fields ?? "kind,id,name,mimeType"));
        }

        private static JObject ToJson(DriveItem f)
        {
            var o = new JObject { ["kind"] = "drive#file", ["id"] = f.Id, ["name"] = f.Name, ["mimeType"] = f.MimeType };
            if (f.Parents.Count > 0)
                o["parents"] = new JArray(f.Parents);
            if (!f.IsNative)
                o["size"] = f.Content.Length.ToString();
            o["modifiedTime"] = f.ModifiedTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
            o["trashed"] = f.Trashed;
            if (f.OriginalFilename != null)
                o["originalFilename"] = f.OriginalFilename;
            o["capabilities"] = new JObject { ["canDownload"] = f.CanDownload };
            return o;
        }

        private static HttpResponseMessage Json(JToken body)
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(body.ToString(Newtonsoft.Json.Formatting.None), Encoding.UTF8, "application/json");
            return response;
        }

        /// <summary>Keeps only the parts named by a fields selection such as "nextPageToken, files(id, name)".</summary>
        private static JToken Select(JToken value, string fields)
        {
            var o = value as JObject;
            if (o == null || fields == null || fields.Trim() == "*")
                return value is JArray ? new JArray(((JArray)value).Select(v => Select(v, fields))) : value;
            var result = new JObject();
            int depth = 0, start = 0;
            for (int i = 0; i <= fields.Length; i++)
            {
                char c = i < fields.Length ? fields[i] : ',';
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ',' && depth == 0)
                {
                    string part = fields.Substring(start, i - start).Trim();
                    start = i + 1;
                    int open = part.IndexOf('(');
                    // Only "name" and "name(subfields)" selections are understood; the slash form
                    // such as "files/id", which Google partial responses also accept, matches no
                    // key here and leaves that part out of the result.
                    string name = open < 0 ? part : part.Substring(0, open).Trim();
                    if (o[name] != null)
                        result[name] = open < 0 ? o[name] : Select(o[name], part.Substring(open + 1, part.Length - open - 2));
                }
            }
            return result;
        }

        /// <summary>
        /// Parses a q filter: terms "'ID' in parents", "name = '..'", "mimeType != '..'", "trashed = false",
        /// joined by and, or, not and parentheses ("and" binds tighter than "or"). Strings take \' and \\ escapes.
        /// </summary>
        private class Query
        {
            private readonly List<string> tokens = new List<string>();
            private readonly DriveServer server;
            private int pos;

            public Query(string text, DriveServer server)
            {
                this.server = server;
                for (int i = 0; i < text.Length;)
                {
                    char c = text[i];
                    if (char.IsWhiteSpace(c))
                        i++;
                    else if (c == '\'')
                    {
                        var sb = new StringBuilder("'");
                        for (i++; ; i++)
                        {
                            if (i >= text.Length)
                                throw new FormatException();
                            if (text[i] == '\'')
                                break;
                            if (text[i] == '\\' && ++i >= text.Length)
                                throw new FormatException();
                            sb.Append(text[i]);
                        }
                        i++;
                        tokens.Add(sb.ToString());
                    }
                    else if (c == '!' && i + 1 < text.Length && text[i + 1] == '=')
                    {
                        tokens.Add("!=");
                        i += 2;
                    }
                    else if (c == '(' || c == ')' || c == '=')
                    {
                        tokens.Add(c.ToString());
                        i++;
                    }
                    else
                    {
                        int s = i;
                        while (i < text.Length && char.IsLetterOrDigit(text[i]))
                            i++;
                        if (s == i)
                            throw new FormatException();
                        tokens.Add(text.Substring(s, i - s));
                    }
                }
            }

            public Func<DriveItem, bool> Parse()
            {
                var result = Or();
                if (pos != tokens.Count)
                    throw new FormatException();
                return result;
            }

            private string Next()
            {
                if (pos >= tokens.Count)
                    throw new FormatException();
                return tokens[pos++];
            }

            private bool Take(string word)
            {
                if (pos < tokens.Count && string.Equals(tokens[pos], word, StringComparison.OrdinalIgnoreCase))
                {
                    pos++;
                    return true;
                }
                return false;
            }

            private Func<DriveItem, bool> Or()
            {
                var left = And();
                while (Take("or"))
                {
                    var a = left; var b = And();
                    left = f => a(f) || b(f);
                }
                return left;
            }

            private Func<DriveItem, bool> And()
            {
                var left = Unary();
                while (Take("and"))
                {
                    var a = left; var b = Unary();
                    left = f => a(f) && b(f);
                }
                return left;
            }

            private Func<DriveItem, bool> Unary()
            {
                if (Take("not"))
                {
                    var a = Unary();
                    return f => !a(f);
                }
                if (Take("("))
                {
                    var a = Or();
                    if (!Take(")"))
                        throw new FormatException();
                    return a;
                }
                string first = Next();
                if (first.StartsWith("'"))
                {
                    if (!Take("in") || !Take("parents"))
                        throw new FormatException();
                    string id = first.Substring(1);
                    return f => { var p = server.Find(id); return p != null && f.Parents.Contains(p.Id); };
                }
                string op = Next();
                if (op != "=" && op != "!=")
                    throw new FormatException();
                string value = Next();
                bool equal = op == "=";
                if (first == "trashed" && (value == "true" || value == "false"))
                    return f => (f.Trashed == (value == "true")) == equal;
                if (!value.StartsWith("'"))
                    throw new FormatException();
                value = value.Substring(1);
                if (first == "name")
                    return f => (f.Name == value) == equal;
                if (first == "mimeType")
                    return f => (f.MimeType == value) == equal;
                throw new FormatException();
            }
        }
    }
}
