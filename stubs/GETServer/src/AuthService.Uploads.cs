// Stand-in for the GET server: the upload web methods of the authentication service (AuthService.asmx), as the
// client's AuthServiceProxy calls them: files sent in chunks and checked against their MD5, processed once complete
// (the file checked against its schema: Processed, or in error with the reason), listed back, deleted, resubmitted,
// and the upload schemas (XSD) of the data file with their operating programmes. Also the download of an uploaded file
// (UploadXMLService.ashx, reached as /UploadXMLService.svc/GetUploadXMLFile).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Services;
using System.Xml;
using System.Xml.Schema;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;

namespace GETServer
{
    public partial class AuthService
    {
        static DataResponse<ArrayContainer<UploadStatusInfo>> Status(Upload up, UploadStatus status, bool result)
        {
            return List(new[] { new UploadStatusInfo(up.Id, status, result) });
        }

        /// <summary>An upload not complete that got chunks, but none for a minute, has timed out (the client stopped sending
        /// it); one that got none yet waits for the client's next transfer.</summary>
        static UploadStatus StatusOf(Upload up)
        {
            return up.Deleted ? UploadStatus.Deleted : up.Error != null ? UploadStatus.Error : up.Complete ? UploadStatus.Processed
                : up.Data.Length == 0 ? UploadStatus.Pending : DateTime.Now - up.Touched > TimeSpan.FromMinutes(1) ? UploadStatus.Timeout : UploadStatus.Uploading;
        }

        /// <summary>Processes a complete upload: reads the file out of its zip and checks it against the upload's
        /// schema; returns the reason it fails, or null.</summary>
        internal static string Process(Upload up)
        {
            XmlReaderSettings settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, DtdProcessing = DtdProcessing.Prohibit };
            settings.Schemas.Add(null, XmlReader.Create(new StringReader(Store.Xsds[up.Xsd][1])));
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(up.Data.ToArray()), ZipArchiveMode.Read))
                using (XmlReader r = XmlReader.Create(zip.Entries.First().Open(), settings))
                    while (r.Read()) { }
                return null;
            }
            catch (XmlSchemaException e) { return string.Format("{0}\n\n(Line {1}, Col {2})", e.Message, e.LineNumber, e.LinePosition); }
            catch (Exception e) { return e.Message; }
        }

        /// <summary>Runs the work on the user's upload of that id (NoRecord when there is none).</summary>
        static DataResponse<ArrayContainer<UploadStatusInfo>> OnUpload(string cid, int id, Func<Upload, DataResponse<ArrayContainer<UploadStatusInfo>>> work)
        {
            return Run(cid, u =>
            {
                Upload up = Store.Uploads.FirstOrDefault(x => x.Id == id && x.Owner == u.Id);
                return up == null ? No<ArrayContainer<UploadStatusInfo>>(ResponseStatus.NoRecord, "No such upload") : work(up);
            });
        }

        [WebMethod]
        public DataResponse<ArrayContainer<UploadStatusInfo>> BeginDataUpload(string cidstr, string filename, string file_upload_path, long file_size, string uploader_ad_credentials, string uploader_computer_name, int xsdid, string desc, byte[] checksum, DateTime file_modification_date, DateTime file_create_date)
        {
            return BeginDataUpload2(cidstr, filename, file_upload_path, file_size, uploader_ad_credentials, uploader_computer_name, xsdid, desc, null, checksum, file_modification_date, file_create_date);
        }

        /// <summary>Announces a file; the same file (name, size, checksum) already uploaded by the user is refused.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<UploadStatusInfo>> BeginDataUpload2(string cidstr, string filename, string file_upload_path, long file_size, string uploader_ad_credentials, string uploader_computer_name, int xsdid, string desc, string opid, byte[] checksum, DateTime file_modification_date, DateTime file_create_date)
        {
            return Run(cidstr, u =>
            {
                if (!Store.Xsds.ContainsKey(xsdid))
                    return No<ArrayContainer<UploadStatusInfo>>(ResponseStatus.UploadError, "Unknown schema " + xsdid);
                if (Store.Uploads.Any(x => x.Owner == u.Id && !x.Deleted && x.Name == filename && x.Size == file_size && x.Checksum != null && checksum != null && x.Checksum.SequenceEqual(checksum)))
                    return No<ArrayContainer<UploadStatusInfo>>(ResponseStatus.UploadWarning, "File already uploaded");
                Upload up = new Upload { Id = Store.Uploads.Count + 1, Owner = u.Id, Xsd = xsdid, Name = filename, Path = file_upload_path, Description = desc, OpId = opid,
                    Size = file_size, Checksum = checksum, Modified = file_modification_date, Created = file_create_date, Computer = uploader_computer_name, Uploaded = DateTime.Now };
                Store.Uploads.Add(up);
                return Status(up, UploadStatus.Pending, true);
            });
        }

        /// <summary>Appends the chunk's first bytes: the client sends the number of bytes to take (its last, short chunk
        /// comes in the whole 32 KB buffer), the chunks in order.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<UploadStatusInfo>> UploadDataChunk(string cidstr, byte[] data, long offset, int documentid)
        {
            return OnUpload(cidstr, documentid, up =>
            {
                if (up.Complete || up.Deleted || StatusOf(up) == UploadStatus.Timeout || offset < 0 || offset > data.Length)
                    return Status(up, StatusOf(up), false);
                up.Touched = DateTime.Now;
                up.Data.Seek(0, SeekOrigin.End);
                up.Data.Write(data, 0, (int)offset);
                return Status(up, UploadStatus.Uploading, true);
            });
        }

        /// <summary>Completes the upload when the bytes received (the zipped file, whose size is not the file's size
        /// announced) have the MD5 checksum given.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<UploadStatusInfo>> EndDataUpload(string cidstr, int documentid, byte[] checksum)
        {
            return OnUpload(cidstr, documentid, up =>
            {
                byte[] md5;
                using (MD5 h = MD5.Create())
                    md5 = h.ComputeHash(up.Data.ToArray());
                up.Complete = up.Data.Length > 0 && (checksum == null || md5.SequenceEqual(checksum));
                up.Error = up.Complete ? Process(up) : "The file received does not match its checksum";
                return Status(up, StatusOf(up), up.Error == null);
            });
        }

        [WebMethod]
        public DataResponse<ArrayContainer<UploadStatusInfo>> DeleteUploadedFile(string cidstr, int documentid)
        {
            return OnUpload(cidstr, documentid, up =>
            {
                up.Deleted = true;
                return Status(up, UploadStatus.Deleted, true);
            });
        }

        /// <summary>A deleted, failed or timed-out upload goes back to pending, without its bytes, to be sent again by the
        /// client's next transfer.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<UploadStatusInfo>> ResubmitUploadedFile(string cidstr, int documentid)
        {
            return OnUpload(cidstr, documentid, up =>
            {
                up.Deleted = up.Complete = false;
                up.Error = null;
                up.Data = new MemoryStream();
                up.Touched = DateTime.Now;
                return Status(up, UploadStatus.Pending, true);
            });
        }

        static DataUpload Listed(Upload up, User u)
        {
            return new DataUpload { ID = up.Id, FileName = up.Name, FileUploadPath = up.Path, Description = up.Description, OpID = up.OpId, XsdId = up.Xsd, Status = StatusOf(up), ErrorMessage = up.Error,
                ProgressPercentage = up.Complete ? 100 : (int)Math.Min(99, 100 * up.Data.Length / Math.Max(up.Size, 1)), FileSize = up.Size, Totalbyte = up.Data.Length, Md5 = up.Checksum,
                FileModificationDate = up.Modified, Filecreationdate = up.Created, UploadDate = up.Uploaded, UploaderName = Store.UserById(up.Owner).Login,
                UploaderComputerName = up.Computer, Owned = up.Owner == u.Id };
        }

        [WebMethod] public DataResponse<ArrayContainer<DataUpload>> GetUploadedFilesList(string cidstr, int xsd_type) { return GetUploadedFilesList2(cidstr, false, xsd_type); }

        /// <summary>The user's uploads (and those of the user's group with forgroups), not deleted, of the schemas of that type
        /// (0 data uploads, 1 ex-ante checks).</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<DataUpload>> GetUploadedFilesList2(string cidstr, bool forgroups, int xsd_type)
        {
            return Run(cidstr, u => List(Store.Uploads.Where(x => (x.Owner == u.Id || forgroups && Store.UserById(x.Owner).Group == u.Group)
                && !x.Deleted && Store.Xsds[x.Xsd][2] == xsd_type.ToString()).Select(x => Listed(x, u))));
        }

        /// <summary>The schemas with their type, each sent as a zip archive of its one .xsd file, as the client reads it.</summary>
        static IEnumerable<UploadXsd> Xsds(Func<int, bool> which)
        {
            return Store.Xsds.Where(x => which(x.Key)).Select(x => new UploadXsd(x.Value[0] + ".xsd", x.Value[0], x.Key, Store.Zip(x.Value[0] + ".xsd", x.Value[1])) { XsdType = int.Parse(x.Value[2]) });
        }

        [WebMethod] public DataResponse<ArrayContainer<UploadXsd>> GetUploadXsd(string cidstr) { return Run(cidstr, u => List(Xsds(id => true))); }
        [WebMethod] public DataResponse<ArrayContainer<UploadXsd>> GetUploadXsdById(string cidstr, int id) { return Run(cidstr, u => List(Xsds(x => x == id))); }

        /// <summary>Each schema of that type serves each of the user's operating programmes.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<XsdMapElement>> GetXsdMapElements(string cidstr, int xsd_type)
        {
            return Run(cidstr, u => List(Store.Xsds.Where(x => x.Value[2] == xsd_type.ToString()).SelectMany(x => u.OpIds.Select(op => new XsdMapElement(op, x.Key)))));
        }
    }

    /// <summary>GetUploadXMLFile?cidstring=…&amp;fileId=N: the file of the session's user's upload N (unzipped, as the user sent
    /// it); a refusal (403) when the session has no such upload, complete and not deleted.</summary>
    public class UploadFile : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            Upload up;
            byte[] data = null;
            lock (Store.Lock)
            {
                User u = Store.Session(context.Request.QueryString["cidstring"]);
                up = u == null ? null : Store.Uploads.FirstOrDefault(x => x.Id.ToString() == context.Request.QueryString["fileId"] && x.Owner == u.Id && x.Complete && !x.Deleted);
                if (up != null)
                    data = up.Data.ToArray();
            }
            if (up == null)
            {
                context.Response.StatusCode = 403;
                context.Response.Write("No such upload of yours");
                return;
            }
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + up.Name + "\"");
            using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                zip.Entries.First().Open().CopyTo(context.Response.OutputStream);
        }
    }
}
