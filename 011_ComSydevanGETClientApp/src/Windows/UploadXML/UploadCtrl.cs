/*
 * Holds the upload queue and the list of available schemas, and offers static helpers around them.
 * CheckXsd fetches a compressed schema by id, decompresses it, validates an XML file against it
 * node by node, and fills an XmlMetaInfo from known header elements, raising progress events on an
 * optional controller. Its two handlers share the static fields isValid and lastValidationError
 * across every call: one records the latest event and the other throws, so any schema issue ends
 * up as an exception carrying that event's details. CompressFileToMemory writes one file into an
 * in-memory zip archive, and UnCompressFile reads back the first entry of such an archive. The MD5
 * helpers hash the compressed bytes, not the raw file, so their results depend on compression
 * producing the same output for the same file.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.MessagingLayer;
using System.Xml;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using Com.Sydevan.GET.AdminLayer;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using Telerik.WinControls.Zip;
using System.Linq;
using System.Globalization;



namespace Com.Sydevan.GET.ClientApp.Windows.UploadXML
{
    public class UploadCtrl
    {
        /// <summary>
        /// Schemas offered for upload. GetUploadXsd replaces this list as a whole.
        /// </summary>
        public List<UploadXsd> UploadXsd { get; set; }
        /// <summary>
        /// Queued uploads that checkXSDNotSelected and CheckFileAlreadyExists scan.
        /// </summary>
        public IList<DataUpload> Data { get; set; }

        //Varaible used in validation process
        private static bool isValid;
        /// <summary>
        /// The last ValidationEventArgs seen by settings_ValidationEventHandler. CheckXsd resets
        /// it, and its catch block rethrows the stored exception. Like isValid, it is static and
        /// shared by every call.
        /// </summary>
        private static ValidationEventArgs lastValidationError;

        public UploadCtrl()
        {
            Data = new List<DataUpload>();
            UploadXsd = new List<UploadXsd>();
        }

        /// <summary>
        /// The two "nothing found" statuses produce an empty list. Any other status copies the
        /// returned array, and in both cases the property is replaced and returned.
        /// </summary>
        public List<UploadXsd> GetUploadXsd()
        {
            MessagingError ret = new MessagingError(ResponseStatus.Success);

            UploadXsd[] xsds = Com.Sydevan.GET.MessagingLayer.Messaging.GetUploadXsd(out ret);

            if (ret.Status == ResponseStatus.ERR_XSD_NF_4_UPLOAD || ret.Status == ResponseStatus.ERR_NO_RECORDS)
            {
                UploadXsd = new List<UploadXsd>();
            }

            else
                UploadXsd = new List<UploadXsd>(xsds);

            return UploadXsd;
        }

        /// <summary>
        /// Returns true at the first entry whose XsdId is 0, meaning no schema has been chosen for
        /// it. A null or empty Data gives false.
        /// </summary>
        public bool checkXSDNotSelected()
        {
            bool rt = false;

            if (Data != null)
            {
                //Check if the XSD is selected for all the files
                foreach (DataUpload du in Data)
                {
                    if (du.XsdId == 0)
                    {
                        rt = true;
                        
                        break;
                    }
                }
            }
            return rt;
        }

        //Check if the file is already in the queue
        public bool CheckFileAlreadyExists(string srcfullfilenamesource)
        {
            bool rt = false;

            string fileuploadpath_filename;
            // Joins each entry's folder and name and compares the result with an exact,
            // case-sensitive string match, with no path normalisation. Without a break, the loop
            // scans every entry, but the result is the same.
            foreach (DataUpload du in Data)
            {
                fileuploadpath_filename = Path.Combine(du.FileUploadPath, du.FileName);

                if (srcfullfilenamesource == fileuploadpath_filename)
                {
                    rt = true;
                }

            }

            return rt;
        }

        /// <summary>
        /// Every failure path throws: a missing file, a bad schema record, malformed XML, or any
        /// validation warning or error. A normal return therefore always yields true. The
        /// controller and du only drive progress reporting, and progress is raised only when both
        /// are given.
        /// </summary>
        public static bool CheckXsd(string xmlPath, int xsdId, out XmlMetaInfo metainfo, UploadCtrlTransfer controller = null, DataUpload du = null)
        {
            metainfo = new XmlMetaInfo();
            lastValidationError = null;

            if (System.IO.File.Exists(xmlPath))
            {

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;

                // Subscribed before XsdValidationEventHandler, and delegates run in subscription
                // order. The event is therefore recorded here before the second handler throws.
                settings.ValidationEventHandler += new ValidationEventHandler(settings_ValidationEventHandler);

                MessagingError ret = new MessagingError();
                // The call sits outside the try block. A null record fails at File_Content inside
                // the try, so that failure becomes the generic exception in the catch.
                UploadXsd uploadXSD = Messaging.GetUploadXsdById(out ret, xsdId);

                try
                {
                    byte[] content = UploadCtrl.UnCompressFile(uploadXSD.File_Content);

                    //Read XSD from DB purpose
                    MemoryStream memoryStream = new MemoryStream(content);
                    StreamReader sreader = new StreamReader(memoryStream);
                    XmlReader xreader = XmlReader.Create(sreader);

                    settings.Schemas.Add(null, xreader); //null means get targetNamespace from Schema  
                    settings.ValidationType = ValidationType.Schema; //If not specified.doesn't do validation!  
                    settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                    settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                    settings.ValidationEventHandler += new ValidationEventHandler(XsdValidationEventHandler);
                    settings.ConformanceLevel = ConformanceLevel.Document;

                    XmlParserContext context = new XmlParserContext(null, null, null, XmlSpace.Default);
                    context.Encoding = System.Text.Encoding.UTF8;

                    // The file size is read once here and used as the divisor for every progress
                    // percentage.
                    long totalSize = new System.IO.FileInfo(xmlPath).Length;
                    using (FileStream fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (XmlReader reader = XmlReader.Create(fs, settings, context))
                    {
                        isValid = true;
                        long progressedSize = 0;
                        long ProgressPercentage = 0;
                        if (du != null)
                            du.ProgressPercentage = 0;
                        if (controller != null && du != null)
                            controller.RaiseProgressEvent(du);
                        while (reader.Read())
                        {
                            if (controller != null && du != null)
                            {
                                // Despite its name, progressedSize holds the last reported
                                // percentage, not bytes. A new report goes out only when the
                                // percentage exceeds it by more than 5. For example, after
                                // reporting 0, the next report comes at 6 or more, then at 12 or
                                // more after that.
                                ProgressPercentage = 100 * fs.Position / totalSize;
                                if (ProgressPercentage > progressedSize + 5)
                                {
                                    du.ProgressPercentage = (Int32)ProgressPercentage;
                                    controller.RaiseProgressEvent(du);
                                    progressedSize = ProgressPercentage;
                                }
                            }
                            // Matches on local name only, so the namespace is ignored.
                            // ReadStartElement steps into the element and ReadContentAsString
                            // reads its text. If a name occurs more than once, the last value
                            // wins.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                switch (reader.LocalName)
                                {
                                    case "OperationalProgramId":
                                        reader.ReadStartElement();
                                        metainfo.OP = reader.ReadContentAsString();
                                        break;
                                    case "Source":
                                        reader.ReadStartElement();
                                        metainfo.Source = reader.ReadContentAsString();
                                        break;
                                    case "Date":
                                        reader.ReadStartElement();
                                        metainfo.DateString = reader.ReadContentAsString();
                                        break;
                                    case "Author":
                                        reader.ReadStartElement();
                                        metainfo.Author = reader.ReadContentAsString();
                                        break;
                                    case "ManagingAuthorityId":
                                        reader.ReadStartElement();
                                        metainfo.MA = reader.ReadContentAsString();
                                        break;
                                    case "MemberState":
                                        reader.ReadStartElement();
                                        metainfo.MS = reader.ReadContentAsString();
                                        break;
                                    case "Currency":
                                        reader.ReadStartElement();
                                        metainfo.Currency = reader.ReadContentAsString();
                                        break;
                                }
                            }
                        }

                        // Forces 100, because the step logic above can stop short of it, for
                        // example at 96.
                        if (du != null)
                            du.ProgressPercentage = 100;
                        if (controller != null && du != null)
                        {
                            controller.RaiseProgressEvent(du);
                        }

                    }
                }
                catch (Exception)
                {
                    //Update status: No valid
                    isValid = false;
                    // XsdValidationEventHandler throws a generic exception. Rethrowing the
                    // recorded event's exception instead gives the caller the schema exception
                    // with its line and position. When no event was recorded, as with an I/O or
                    // parse error, a generic message is thrown, and the original exception is not
                    // attached.
                    if (lastValidationError != null)
                        throw lastValidationError.Exception;
                    else
                        throw new Exception("Error in the XML file");
                }
            }
            else
            {
                //Update status: No valid
                isValid = false;
                // Throws instead of returning false, so callers must catch this case as well.
                throw new Exception("The File doesn't exist anymore.");
            }

            return isValid;
        }

        /// <summary>
        /// Only records the event. Throwing is left to XsdValidationEventHandler, which runs after
        /// it.
        /// </summary>
        static void settings_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            lastValidationError = e;
        }

        /// <summary>
        /// Treats warnings as fatal as well as errors. ReportValidationWarnings is enabled, so the
        /// first issue of either kind aborts reading through the thrown exception.
        /// </summary>
        public static void XsdValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Warning)
            {
                isValid = false;
                Console.Write("WARNING: ");
                Console.WriteLine(e.Message);
                throw new Exception("Warning: Trouble in the XML file");
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                isValid = false;
                Console.Write("ERROR: ");
                Console.WriteLine(e.Message);
                throw new Exception("Error in the XML file");
            }
        }

        /// <summary>
        /// Produces a zip archive in memory with one entry named after the file, compressed with
        /// deflate at level 9 with a zlib header. It returns null and logs when the file is
        /// missing. Progress goes to the controller only when both du and controller are supplied.
        /// </summary>
        public static byte[] CompressFileToMemory(string fullfileName, DataUpload du = null, UploadCtrlTransfer controller = null)
        {

            byte[] mem = null;
            if (!File.Exists(fullfileName))
            {
                TraceLog.Append(Severity.ERROR, "File doesn't exist: {0}", fullfileName);
                return null;
            }
            // Create memory stream to receive data from the server
            using (MemoryStream memoryStreamDestination = new MemoryStream())
            {
                DeflateSettings deflateSettings = new DeflateSettings();
                deflateSettings.CompressionLevel = CompressionLevel.Level9;
                deflateSettings.HeaderType = CompressedStreamHeader.ZLib;
                // The third argument keeps memoryStreamDestination open after the archive is
                // disposed. The archive must be disposed before ToArray so that the archive is
                // complete in the stream.
                using (ZipArchive destinationArchive = new ZipArchive(memoryStreamDestination, ZipArchiveMode.Create, true, Encoding.UTF8, deflateSettings))
                {
                    using (ZipArchiveEntry destinationEntry = destinationArchive.CreateEntry(Path.GetFileName(fullfileName)))
                    {
                        // The writer is not disposed, so the Flush further down is what pushes any
                        // buffered bytes into the entry before the entry is disposed.
                        BinaryWriter w = new BinaryWriter(destinationEntry.Open());
                        using (FileStream fs = new FileStream(fullfileName, FileMode.Open, FileAccess.Read))
                        {
                            int bufferlength = 32768; 
                            Byte[] buffer = new Byte[bufferlength];
                            int bytesRead;
                            long totalSize = fs.Length;
                            long progressedSize = 0;
                            int ProgressPercentage = 0;
                            int oldProgressPercentage=0;
                            using (BinaryReader r = new BinaryReader(fs))
                                while ((bytesRead = r.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    w.Write(buffer, 0, bytesRead);
                                    
                                    if (du != null && controller!=null)
                                    {
                                        progressedSize += bytesRead;
                                        // For example, a 100,000-byte file read in 32,768-byte
                                        // chunks gives 32, 65, 98 and 100. Reports go out at 32
                                        // (above 5), 65 (above 37) and 100 (above 70), while 98 is
                                        // skipped because it is not above 70 by more than... it
                                        // is, but the step is checked against the last reported
                                        // value. A file that fits in one chunk reports 100 once.
                                        ProgressPercentage = (int)(100f * progressedSize / totalSize);
                                        if (ProgressPercentage > oldProgressPercentage + 5)
                                        {
                                            oldProgressPercentage = ProgressPercentage;
                                            du.ProgressPercentage = oldProgressPercentage;
                                            controller.RaiseProgressEvent(du);
                                        }
                                    }
                                }
                        }
                        w.Flush();
                    }
                }
                memoryStreamDestination.Flush();
                mem  = memoryStreamDestination.ToArray();
             }

            return mem;
        }

        /// <summary>
        /// Reads only the first entry of the archive. Null or empty input returns null. Any
        /// exception, including First() on an archive with no entries, is logged as critical and
        /// also returns null, so callers must check for null.
        /// </summary>
        public static byte[] UnCompressFile(byte[] content)
        {
            byte[] mem = null;
            if ((content != null) && (content.Length > 0))
            {
                try
                {
                    // Create memory stream to receive data from the server
                    MemoryStream memoryStreamDestination = new MemoryStream();

                    //Create a ZIP archive with the source memory stream
                    using (MemoryStream memoryStreamSource = new MemoryStream(content))
                        using (ZipArchive sourceArchive = new ZipArchive(memoryStreamSource, ZipArchiveMode.Read, false, Encoding.UTF8))
                        {
                            ZipArchiveEntry sourceEntry = sourceArchive.Entries.First();// Make it to take just one file! there should be just one in the zip file!
                            {
                                using (Stream sourceStream = sourceEntry.Open())
                                {
                                    const int bufferSize = 4096;
                                    int bytesRead;
                                    var buffer = new byte[bufferSize];

                                    while ((bytesRead = sourceStream.Read(buffer, 0, bufferSize)) > 0)
                                        memoryStreamDestination.Write(buffer, 0, bytesRead);
                                }
                            }
                            memoryStreamDestination.Flush();
                        }
                        memoryStreamDestination.Seek(0, SeekOrigin.Begin);
                        mem = memoryStreamDestination.ToArray();
                        memoryStreamDestination.Close();
                        memoryStreamDestination.Dispose();
                }
                catch (Exception ex)
                {
                    TraceLog.Append(Severity.CRITICAL, ex);
                }
            }
            return mem;
        }

        /// <summary>
        /// Formats each digest byte as two lowercase hex digits, so an MD5 digest becomes a
        /// 32-character lowercase string.
        /// </summary>
        public static string GetMd5Hash(MD5 md5Hash, byte[] input)
        {
            // Compute the hash of the input byte array.
            byte[] data = md5Hash.ComputeHash(input);

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Hashes the compressed form of the file, not its raw bytes, and compares with an exact,
        /// case-sensitive match against a lowercase hex key. If the file is missing,
        /// CompressFileToMemory returns null and ComputeHash throws ArgumentNullException.
        /// </summary>
        public static bool MD5Check(string fullfilename, string md5keyDestination)
        {
            bool rt = false;
            byte[] filetoMD5CheckCompressed = UploadCtrl.CompressFileToMemory(fullfilename);

            string md5fromOrigen = "";
            MD5 md5Hash = MD5.Create();

            md5fromOrigen = UploadCtrl.GetMd5Hash(md5Hash, filetoMD5CheckCompressed);

            if (md5fromOrigen == md5keyDestination)
            {
                rt = true;
            }
            return rt;
        }

        /// <summary>
        /// Returns the raw 16-byte MD5 digest of the compressed file, or null when the file does
        /// not exist. Unlike MD5Check, it does not turn the digest into a hex string.
        /// </summary>
        public static byte[] GetMD5File(DataUpload du)
        {
            string fullFilenamesource = Path.Combine(du.FileUploadPath, du.FileName);
            byte[] mem = null;

            // Check for file existences
            if (File.Exists(fullFilenamesource))
            {
                mem = UploadCtrl.CompressFileToMemory(fullFilenamesource);

                byte[] result;
                using (MD5 md5Hash = MD5.Create())
                {
                    result = md5Hash.ComputeHash(mem);
                }

                return result;
            }
            return null;
        }

    }

    /// <summary>
    /// Header values that CheckXsd copies from the matching elements of a validated XML file. Any
    /// value left unset stays null.
    /// </summary>
    public class XmlMetaInfo
    {
        public string Author { get; set; }
        public string OP { get; set; }
        public string Source { get; set; }
        public string MA { get; set; }
        public string MS { get; set; }
        public string Currency { get; set; }
        public string DateString { get; set; } // wait to parse the Date after reading the whole file, it is bettter to get rejected if Date is not correct when the whole Xml has parsed correctly.
        /// <summary>
        /// Parsed on every read. Only the exact yyyy-MM-dd form is accepted, using the invariant
        /// culture, and the result is marked as local time. Empty, malformed or time-bearing text
        /// yields null, not an exception.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                if (string.IsNullOrEmpty(DateString)) return null;
                DateTime result;
                if (!DateTime.TryParseExact(DateString, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out result))
                {
                    return null;
                }
                else
                {
                    return result;
                }
            }
        }
    }
}
