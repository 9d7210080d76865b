/*
 * Runs a file-manager endpoint for the "uploads" folder under the application root. A request
 * carrying one of the keys folder_upload, show_file, show_folder, folder_add or deletef saves an
 * uploaded file, lists a folder as HTML thumbnails, lists the folder tree as JSON, creates a
 * subfolder or deletes an entry. Every client-supplied path goes through PhysicalPath, which
 * resolves it against the application's physical root and throws unless the result lies inside the
 * uploads folder. The same relative path string, such as "uploads/images", drives both the disk
 * lookup and the URLs written into the listing through VirtualPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Routing;
using BRARALOR.administrator.common;
using System.IO;
using System.Web.Script.Serialization;
namespace BRARALOR.administrator.core.handlers
{
    public class UploadsHandler  : IHttpHandler ,IRouteHandler 
    {
        // Files the web server would compile or run rather than serve.
        static readonly string[] ServerExtensions = { ".aspx", ".ascx", ".ashx", ".asmx", ".asax", ".master", ".axd", ".svc", ".config", ".cs", ".dll", ".exe" };
        /// <summary>
        /// The five key checks are separate ifs, not else-ifs, so a request with several keys runs
        /// each action in turn and their outputs are concatenated; the ContentType set last wins.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A negative Expires marks the response as already expired, so listings are fetched
            // again after each change instead of coming from cache.
            context.Response.Expires = -1;
            // Used only as the start of the JSON folder tree; the folder paths the client sends
            // are themselves relative to the application root, such as "uploads/a".
            string folderRoot = "uploads";
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            try
            {
                if (context.Request.Params.AllKeys.Contains("folder_upload"))
                {
                    string fuploadFolder = context.Request.Form["folder_upload"];
                    // Creating the folder first makes a new target folder exist before SaveAs, and
                    // it also passes the client path through PhysicalPath, which throws for
                    // anything outside uploads.
                    CreateFolder(fuploadFolder);
                    string fileUploadRoot=PhysicalPath(fuploadFolder);
                    HttpPostedFile ufile = context.Request.Files["Filedata"];
                    var fname = ufile.FileName;
                    // Lower-casing first means the extension check compares lower-case text, so
                    // "Page.ASPX" is caught as ".aspx", and the saved name is lower-case too;
                    // FileInfo.Name keeps only the last segment if the browser sent a full client
                    // path.
                    var fi = new FileInfo(fname.ToLower());
                    // Only the stem goes through StripUnicode; the extension is reattached
                    // unchanged, so the check below sees the same extension that is saved.
                    var actualFileName = Path.GetFileNameWithoutExtension(fi.Name).StripUnicode() + fi.Extension;
                    if (ServerExtensions.Contains(fi.Extension))
                        throw new UnauthorizedAccessException("Access to the path is denied.");
                    ufile.SaveAs(Path.Combine(fileUploadRoot, actualFileName));
                    // The reply is the refreshed HTML listing of the upload folder, the same
                    // fragment the show_file action returns.
                    string result_str = ShowFileByFolder(fuploadFolder);
                    context.Response.Write(result_str);
                }
                //show file theo thư mục (select)
                if (context.Request.Params.AllKeys.Contains("show_file"))
                {
                    context.Response.ContentType = "text/plain";
                    context.Response.Write(ShowFileByFolder(context.Request["show_file"]));
                }

                //hiển thị thư mục
                if (context.Request.Params.AllKeys.Contains("show_folder"))
                {
                    // Replies with a JSON array of folder paths, such as
                    // ["uploads","uploads/a","uploads/a/b"].
                    var json_str = serializer.Serialize(GetDirInfo(PhysicalPath(folderRoot)));
                    context.Response.ContentType = "application/json";
                    context.Response.Write(json_str);
                }
                //thêm thư mục con
                if (context.Request.Params.AllKeys.Contains("folder_add"))
                {
                    string fuploadFolder = context.Request.Form["folder_add"];
                    // All spaces are removed, not only the outer ones, so " my docs " becomes
                    // "mydocs"; the reply is the whole folder tree again, not just the new folder.
                    fuploadFolder = fuploadFolder.Trim().Replace(" ", "");
                    CreateFolder(fuploadFolder);
                    var json_str = serializer.Serialize(GetDirInfo(PhysicalPath(folderRoot)));
                    context.Response.ContentType = "application/json";
                    context.Response.Write(json_str);
                }
                //xóa thư mục
                if (context.Request.Params.AllKeys.Contains("deletef"))
                {
                    // After deleting, the listing shown is of the folder named by "select", which
                    // can differ from the deleted path, for example the parent folder the client
                    // is displaying.
                    DeleteFileOrFolder(context.Request.Form["deletef"]);
                    context.Response.Write(ShowFileByFolder(context.Request["select"]));
                }
            }
            catch (Exception err)
            {
                // Failures, including the UnauthorizedAccessException from PhysicalPath and the
                // rejected-extension check, arrive as text starting with "Error: " under the
                // default status code, so clients must look at the text to detect them.
                context.Response.Write("Error: " + err.Message);
            }
        }
        /// <summary>
        /// The first entry is always the literal "uploads"; descendants of Root follow depth-first,
        /// each folder listed before its own children, e.g. "uploads/a", "uploads/a/b",
        /// "uploads/c".
        /// </summary>
        string[] GetDirInfo(string Root)
        {
            var list = new List<string>();
            list.Add("uploads");
            var host = HttpRuntime.AppDomainAppPath;
            // Declared as null first so the lambda can refer to itself for the recursive call.
            Action<DirectoryInfo> Recurse = null;
            Recurse = (DirectoryInfo parent) =>
            {
                // get each child folder
                var subDirs = parent.GetDirectories().ToList();
                for (int i = 0; i < subDirs.Count; i++)
                {
                    string d = subDirs[i].FullName;
                    string r = d.Replace(host, string.Empty);
                    r = r.Replace("\\", "/");
                    list.Add(r);
                    // recurse for each subdirectory
                    Recurse(subDirs[i]);
                }
            };
            Recurse(new DirectoryInfo(Root));
            return list.ToArray(); 
        }

        /// <summary>
        /// Returns an empty string when the resolved folder does not exist; otherwise returns one
        /// Bootstrap row holding a thumbnail cell for each subfolder and file.
        /// </summary>
        string ShowFileByFolder(string path_dir)
        {
            string result_str = string.Empty;
            string physical_path = PhysicalPath(path_dir);
            
            if (System.IO.Directory.Exists(physical_path))
            {
                result_str = "<div class=\"row\">";
                string[] files = new DirectoryInfo(physical_path).GetFiles()
                                            .OrderByDescending(f => f.CreationTime)
                                            .Select(f => f.Name)
                                            .ToArray();
                IEnumerable<string> dirs =new DirectoryInfo(physical_path).GetDirectories()
                                             .OrderByDescending(d=>d.CreationTime)
                                             .Select(d => d.Name);
                // Folders come first, newest first, then files, newest first; Union drops a name
                // that appears in both lists, so a file and a folder with the same name show once.
                string[] filesAndDirs = dirs.Union(files).Distinct().ToArray();
                foreach (string item in filesAndDirs)
                {
                    string url = VirtualPath(path_dir) + "/" + Path.GetFileName(item);
                    string type = "UNKNOW";
                    string ext = Path.GetExtension(item);
                    // The type comes from the extension alone, so a file without an extension
                    // shows as FOLDER and a folder with a dot in its name is typed by its suffix;
                    // a later match overwrites an earlier one.
                    if (string.IsNullOrEmpty(ext))
                        type = "FOLDER";
                    if (ext.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".xls", StringComparison.InvariantCultureIgnoreCase))
                        type = "EXCEL";
                    if (ext.Equals(".doc", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".docx", StringComparison.InvariantCultureIgnoreCase))
                        type = "WORD";
                    if (ext.Equals(".txt", StringComparison.InvariantCultureIgnoreCase))
                        type = "TXT";
                    if (ext.Equals(".zip", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".rar", StringComparison.InvariantCultureIgnoreCase))
                        type = "ZIP";
                    if (ext.Equals(".jpg", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".gif", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".png", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".jpeg", StringComparison.InvariantCultureIgnoreCase))
                        type = "IMG";
                    if (ext.Equals(".mp3", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".avi", StringComparison.InvariantCultureIgnoreCase) | ext.Equals(".mid", StringComparison.InvariantCultureIgnoreCase))
                        type = "MEDIA";
                    if (ext.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                        type = "PDF";
                    
                    result_str += "<div class=\"col-sm-2\" style=\"margin-bottom:7px;\" >";
                    result_str += "<div class=\"thumbnail\">";
                    #region thẻ thumbnail

                    // The checkbox value and the close button name both carry the item's URL,
                    // built as VirtualPath(path_dir) + "/" + name.
                    result_str += "<input type=\"checkbox\" name=\"urlfiles\" value='" + HttpUtility.HtmlEncode(url) + "' class=\"pull-left\" />";
                    result_str += "<button type=\"button\" class=\"close\"  name='" + HttpUtility.HtmlEncode(url) + "' aria-hidden=\"true\">&times;</button>";
                    switch (type)
                    {
                        case "FOLDER":
                            result_str += "<img src='/administrator/templates/icons/folder.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "' >";
                            break;
                        case "EXCEL":
                            result_str += "<img src='/administrator/templates/icons/excel.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "' >";
                            break;
                        case "WORD":
                            result_str += "<img src='/administrator/templates/icons/word.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "' >";
                            break;
                        case "TXT":
                            result_str += "<img src='/administrator/templates/icons/txt.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "' >";
                            break;
                        case "ZIP":
                            result_str += "<img src='/administrator/templates/icons/rar.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "' >";
                            break;
                        case "MEDIA":
                            result_str += "<img src='/administrator/templates/icons/media.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "' >";
                            break;
                        case "IMG":
                            // Images use the file itself as the preview, scaled to 48x48, instead
                            // of a fixed icon.
                            result_str += "<img style=\"width: 48px; height: 48px\" src='" + HttpUtility.HtmlEncode(url) + "' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "'>";
                            break;
                        case "PDF":
                            result_str += "<img src='/administrator/templates/icons/pdf.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "' >";
                            break;
                        default:
                            result_str += "<img src='/administrator/templates/icons/unknow.png' alt='" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "'>";
                            break;
                    }
                    // Names longer than 8 characters are cut to their first 8 plus "...", e.g.
                    // "report2024.pdf" shows as "report20...".
                    if (Path.GetFileName(item).Length > 8)
                        result_str += "<p>" + HttpUtility.HtmlEncode(Path.GetFileName(item).Substring(0, 8)) + "...</p>";
                    else
                        result_str += "<p>" + HttpUtility.HtmlEncode(Path.GetFileName(item)) + "</p>";

                    #endregion
                    result_str += "</div>";
                    result_str += "</div>";
                }
                result_str += "</div>";
            }
            return result_str;
        }

        
        /// <summary>
        /// Joins the application's virtual path and dir without inserting a separator, then turns
        /// backslashes into slashes; at site root "/" plus "uploads/a" gives "/uploads/a".
        /// </summary>
        string VirtualPath(string dir)
        {
            string virtual_path = string.Empty;
            virtual_path = HttpRuntime.AppDomainAppVirtualPath + dir;
            virtual_path = virtual_path.Replace("\\", "/");
            return virtual_path;
        }
        /// <summary>
        /// Normalizes both slash kinds and lets GetFullPath collapse "..", so
        /// "uploads/../web.config" resolves outside the uploads folder and throws, while
        /// "uploads/a/../b" resolves to uploads\b and passes.
        /// </summary>
        string PhysicalPath(string dir)
        {
            string physical_path=string.Empty;
            physical_path = HttpRuntime.AppDomainAppPath + dir;
            physical_path = physical_path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            string root = Path.GetFullPath(HttpRuntime.AppDomainAppPath + "uploads");
            // The trailing separator keeps a sibling such as "uploads2" from passing the prefix
            // test against "uploads".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            physical_path = Path.GetFullPath(physical_path);
            // The second test admits the uploads folder itself: "uploads" resolves without a
            // trailing separator, so only appending one makes it equal root.
            if (!physical_path.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                && !(physical_path + Path.DirectorySeparatorChar).Equals(root, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Access to the path is denied.");
            return physical_path;
        }

        void DeleteFileOrFolder(string path)
        {
            string sPath = PhysicalPath(path);
            // GetAttributes throws for a path that does not exist, which ProcessRequest reports as
            // an "Error: " reply.
            FileAttributes attr = System.IO.File.GetAttributes(sPath);
            
            if ((attr & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
            {
                // Files are deleted, then subfolders recursively, so Directory.Delete without the
                // recursive flag runs on an already empty folder.
                DirectoryInfo dirInfo = new DirectoryInfo(sPath);
                //delete files
                foreach (FileInfo fi in dirInfo.GetFiles())
                    fi.Delete();
                //delete folders
                foreach (DirectoryInfo d in dirInfo.GetDirectories())
                    d.Delete(true);
                //Delete folder
                Directory.Delete(sPath);
            }
            else
            {
                File.Delete(sPath);
            }
        }
        /// <summary>
        /// CreateDirectory also creates missing parents, so "uploads/a/b" works when "uploads/a"
        /// does not exist yet; an existing folder is left as it is.
        /// </summary>
        void CreateFolder(string dir)
        {
            string sPath = PhysicalPath(dir); ;
            if (!Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);
        }

        /// <summary>
        /// Routing receives this same instance; the handler keeps no per-request fields, only the
        /// static extension list.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
