using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.ClientApp.Windows.UploadXML;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class UploadTests
    {
        readonly StandIn server;

        public UploadTests(StandIn server)
        {
            this.server = server;
        }

        static DataUpload WriteFile(string dir, string name, int companies)
        {
            Random r = new Random(companies);
            string body = string.Concat(Enumerable.Range(0, companies).Select(i => "<Company>" + Convert.ToBase64String(BitConverter.GetBytes(r.NextDouble())) + "</Company>"));
            File.WriteAllText(Path.Combine(dir, name), "<Companies><OperationalProgramId>OP1</OperationalProgramId>" + body + "</Companies>");
            return new DataUpload { ID = -1, FileName = name, FileUploadPath = dir, XsdId = 1, OpID = "OP1", Status = UploadStatus.Queued };
        }

        [Fact]
        public void EachFileIsZippedWholeAndHashedAsHex()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            foreach (DataUpload du in new[] { WriteFile(dir, "small.xml", 10), WriteFile(dir, "large.xml", 4000) })
            {
                string path = Path.Combine(dir, du.FileName);
                byte[] zip = UploadCtrl.CompressFileToMemory(path);
                Assert.Equal(File.ReadAllBytes(path), UploadCtrl.UnCompressFile(zip));
                byte[] md5 = System.Security.Cryptography.MD5.Create().ComputeHash(zip);
                Assert.Equal(BitConverter.ToString(md5).Replace("-", "").ToLowerInvariant(), UploadCtrl.GetMd5Hash(System.Security.Cryptography.MD5.Create(), zip));
                Assert.Equal(16, UploadCtrl.GetMD5File(du).Length);
            }
            Assert.Null(UploadCtrl.GetMD5File(new DataUpload { FileName = "missing.xml", FileUploadPath = dir }));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TwoFilesAreZippedSentInChunksAndAcceptedByTheirChecksum()
        {
            server.SignIn();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // a few hundred bytes (one short chunk), and about 100 KB of random text (several full chunks and a rest)
            List<DataUpload> uploads = new List<DataUpload> { WriteFile(dir, "small.xml", 10), WriteFile(dir, "large.xml", 4000) };
            UploadCtrlTransfer transfer = new UploadCtrlTransfer { Data = uploads };
            ManualResetEvent done = new ManualResetEvent(false);
            transfer.OnTaskCompleted += e => done.Set();

            transfer.CreateBackgroundWorker();

            Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)));
            Assert.All(uploads, du => Assert.Equal(UploadStatus.Uploaded, du.Status));
            Assert.All(uploads, du => Assert.True(du.ID > 0, du.ErrorMessage));
            Directory.Delete(dir, true);
        }
    }
}
