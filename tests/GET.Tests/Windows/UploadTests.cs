/*
 * Tests that XML files are zipped, hashed, sent in chunks and processed by the server fixture, and
 * that the upload windows list, cancel, delete, resubmit and validate those files. Most tests sign
 * in to the fixture first, write their files into a fresh random temp folder with WriteFile, and
 * reach private window members through reflection with Field, Reflect.Call and the private
 * UpdateContent. Tests that wait on a background worker either pump messages themselves or run
 * inside SignedIn.OnUIThread, so that the worker's callbacks come back to the test's own thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.UploadXml;
using Com.Sydevan.GET.ClientApp.Windows.UploadXML;
using Com.Sydevan.GET.ConfigurationLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Windows
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, and the constructor receives the
    /// StandIn object that the collection supplies.
    /// </summary>
    [Collection("GETServer")]
    public class UploadTests
    {
        readonly StandIn server;

        public UploadTests(StandIn server)
        {
            this.server = server;
        }

        /// <summary>
        /// Random is seeded with the count, so the same count always gives the same bytes. Each
        /// Company holds the base64 of one 8-byte double, which is 12 characters, so each element
        /// is 31 characters. For example, 10 companies give 310 characters and 4000 companies give
        /// 124,000, plus the root and OperationalProgramId. The extra text goes after the
        /// companies, inside the root.
        /// </summary>
        static DataUpload WriteFile(string dir, string name, int companies, string more = "")
        {
            Random r = new Random(companies);
            string body = string.Concat(Enumerable.Range(0, companies).Select(i => "<Company>" + Convert.ToBase64String(BitConverter.GetBytes(r.NextDouble())) + "</Company>"));
            File.WriteAllText(Path.Combine(dir, name), "<Companies><OperationalProgramId>OP1</OperationalProgramId>" + body + more + "</Companies>");
            // ID -1 marks an upload that the server has not numbered yet, and XsdId 1 goes with
            // OP1.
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
                // The round trip must give back the file byte for byte.
                Assert.Equal(File.ReadAllBytes(path), UploadCtrl.UnCompressFile(zip));
                // The expected hash is built independently of UploadCtrl: the MD5 of the zip,
                // written as lowercase hex without dashes.
                byte[] md5 = System.Security.Cryptography.MD5.Create().ComputeHash(zip);
                Assert.Equal(BitConverter.ToString(md5).Replace("-", "").ToLowerInvariant(), UploadCtrl.GetMd5Hash(System.Security.Cryptography.MD5.Create(), zip));
                // 16 is the length in bytes of a raw MD5 digest.
                Assert.Equal(16, UploadCtrl.GetMD5File(du).Length);
            }
            // A file that does not exist gives null rather than an exception.
            Assert.Null(UploadCtrl.GetMD5File(new DataUpload { FileName = "missing.xml", FileUploadPath = dir }));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TwoFilesAreZippedSentInChunksProcessedOfferedForDeletionGoneOnceDeletedAndSentAgainOnceResubmitted()
        {
            server.SignIn();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // a few hundred bytes (one short chunk), and about 100 KB of random text (several full chunks and a rest)
            List<DataUpload> uploads = new List<DataUpload> { WriteFile(dir, "small.xml", 10), WriteFile(dir, "large.xml", 4000) };
            UploadCtrlTransfer transfer = new UploadCtrlTransfer { Data = uploads };
            ManualResetEvent done = new ManualResetEvent(false);
            // The WaitOne below blocks without pumping messages. That works only while no window
            // has been built on this thread; later in this test, the wait pumps messages instead.
            transfer.OnTaskCompleted += e => done.Set();

            transfer.CreateBackgroundWorker();

            Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)));
            Assert.All(uploads, du => Assert.Equal(UploadStatus.Processed, du.Status));
            // A positive ID means the server registered the upload. If it did not, ErrorMessage
            // becomes the failure text.
            Assert.All(uploads, du => Assert.True(du.ID > 0, du.ErrorMessage));
            // the status window lists them from the server and offers to delete them
            UploadTransferXMLWindow status = new UploadTransferXMLWindow(false);
            // UpdateContent is called with true, here reading the list from the server; the other
            // tests pass false and fill Data by hand.
            typeof(UploadTransferXMLWindow).GetMethod("UpdateContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(status, new object[] { true, null });
            DataGridView grid = (DataGridView)Field(status, "dgViewTransfer");
            // Only this test's rows are checked, because the server's list can hold uploads from
            // other tests.
            Assert.All(grid.Rows.Cast<DataGridViewRow>().Where(r => uploads.Any(du => du.ID == ((DataUpload)r.DataBoundItem).ID)),
                r => Assert.Equal("Delete", r.Cells["DeleteDetails"].Tag));
            // one deleted (as its Delete button does) is listed no more
            Com.Sydevan.GET.MessagingLayer.MessagingError error;
            // DeleteFile returns true on success and reports a failure through error.
            Assert.True(transfer.DeleteFile(uploads[0], out error));
            typeof(UploadTransferXMLWindow).GetMethod("UpdateContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(status, new object[] { true, null });
            Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => ((DataUpload)r.DataBoundItem).ID == uploads[0].ID);
            // the other, resubmitted (as its Resubmit button does), is sent again by the next transfer and processed
            Assert.True(transfer.ResubmitFile(uploads[1], out error));
            // The event is cleared so that the first transfer's Set cannot satisfy the second
            // wait.
            done.Reset();
            // The first worker must be gone, within 5 seconds, before a second worker is created.
            Assert.True(SpinWait.SpinUntil(() => transfer.Worker == null, 5000));
            transfer.CreateBackgroundWorker();
            // (the status window made this thread a UI thread: the transfer's end comes through its messages)
            Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return done.WaitOne(0); }, 60000));
            Assert.Equal(UploadStatus.Processed, uploads[1].Status);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AnUploadSelectedInTheStatusListCanStillBeCancelledAfterTheListIsRefreshed()
        {
            server.SignIn();
            using (UploadTransferXMLWindow status = new UploadTransferXMLWindow(false))
            {
                status.Show();
                // none has a server id yet: the one sent, one that failed, and one waiting its turn
                DataUpload sent = new DataUpload { ID = -1, FileName = "big.xml", OpID = "OP1", Status = UploadStatus.Sending };
                DataUpload waiting = new DataUpload { ID = -1, FileName = "next.xml", OpID = "OP1", Status = UploadStatus.Waiting };
                // All three have ID -1, so rows can only be told apart by the objects they are
                // bound to.
                status.UploadCtrlTransfer.Data = new List<DataUpload> { new DataUpload { ID = -1, FileName = "failed.xml", OpID = "OP1", Status = UploadStatus.Error }, sent, waiting };
                MethodInfo update = typeof(UploadTransferXMLWindow).GetMethod("UpdateContent", BindingFlags.Instance | BindingFlags.NonPublic);
                update.Invoke(status, new object[] { false, null });
                DataGridView grid = (DataGridView)Field(status, "dgViewTransfer");
                // the user lists them by name, the failed one first
                grid.Sort(grid.Columns["FileName"], System.ComponentModel.ListSortDirection.Descending);
                // Making a cell of that row current also selects the row, and the refresh below
                // must keep this selection.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => r.DataBoundItem == sent).Cells[1];

                // each progress tick of the transfer refreshes the list
                update.Invoke(status, new object[] { false, null });
                // the one waiting is listed while the other is sent
                Assert.Contains(waiting, grid.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem));
                Button cancel = (Button)Field(status, "btnCancel");
                // The button is enabled only while a selection survives the refresh.
                Assert.True(cancel.Enabled);
                cancel.PerformClick();
                // The cancellation reaches the object behind the selected row, whatever its
                // position after the sort.
                Assert.Equal(UploadStatus.Cancelled, sent.Status);
            }
        }

        [Fact]
        public void AFileIsProcessedAfterTheStatusWindowOfAnEarlierSignInIsDisposed()
        {
            server.SignIn();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            DataUpload du = WriteFile(dir, "list.xml", 3);
            // Without this, completion would be posted to whichever thread first built a control.
            SignedIn.OnUIThread(() =>
            {
                // the status window of the earlier sign-in, closed and disposed at its sign-out
                UploadTransferXMLWindow earlier = new UploadTransferXMLWindow(false);
                earlier.Show();
                earlier.Close();
                // The window is disposed before the transfer starts, as happens at sign-out.
                earlier.Dispose();
                UploadCtrlTransfer transfer = new UploadCtrlTransfer { Data = new List<DataUpload> { du } };
                bool done = false;
                transfer.OnTaskCompleted += e => done = true;
                transfer.CreateBackgroundWorker();
                // Pumps for at most 60 seconds; the status assertion after it is what fails if the
                // transfer never finishes.
                SignedIn.PumpUntil(() => done, 60);
            });
            Assert.Equal(UploadStatus.Processed, du.Status);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TheStatusColumnsHeaderKeepsItsTextAsTheGridFormatsIt()
        {
            server.SignIn();
            SignedIn.OnUIThread(() =>
            {
                using (UploadTransferXMLWindow status = new UploadTransferXMLWindow(false))
                {
                    status.Show();
                    DataGridView grid = (DataGridView)Field(status, "dgViewTransfer");
                    // a header cell is formatted with the row index -1
                    DataGridViewCellFormattingEventArgs header = new DataGridViewCellFormattingEventArgs(grid.Columns["TransferStatus"].Index, -1, "Status", typeof(string), new DataGridViewCellStyle());
                    // The handler is called directly, as the grid calls it while painting.
                    Reflect.Call(status, "dgViewTransfer_CellFormatting", grid, header);
                    // The handler must leave a header value as it came.
                    Assert.Equal("Status", header.Value);
                }
            });
        }

        [Fact]
        public void CancellingTheSelectedUploadsLeavesTheOnesAlreadyProcessed()
        {
            server.SignIn();
            using (UploadTransferXMLWindow status = new UploadTransferXMLWindow(false))
            {
                status.Show();
                DataUpload sent = new DataUpload { ID = -1, FileName = "big.xml", OpID = "OP1", Status = UploadStatus.Sending };
                DataUpload done = new DataUpload { ID = -1, FileName = "small.xml", OpID = "OP1", Status = UploadStatus.Processed };
                status.UploadCtrlTransfer.Data = new List<DataUpload> { sent, done };
                // Passing false refreshes from Data, which holds one upload being sent and one
                // already processed.
                typeof(UploadTransferXMLWindow).GetMethod("UpdateContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(status, new object[] { false, null });
                DataGridView grid = (DataGridView)Field(status, "dgViewTransfer");
                // the user selects both and cancels
                foreach (DataGridViewRow row in grid.Rows)
                    row.Selected = true;
                Button cancel = (Button)Field(status, "btnCancel");
                Assert.True(cancel.Enabled);
                cancel.PerformClick();
                Assert.Equal(UploadStatus.Cancelled, sent.Status);
                // A processed upload keeps its status even when it is selected for cancelling.
                Assert.Equal(UploadStatus.Processed, done.Status);
            }
        }

        [Fact]
        public void AnExAnteChecksFileDetailsShowItsFileInTheExAnteUploadStatus()
        {
            Start.StartTests.SignedIn("alice", (fw, file) =>
            {
                try
                {
                    // the task on an ex-ante check, whose file is the upload 1
                    BOList check = new BOList(new BOEntity(BODictionary.GetEntityDef(MessagingSettings.EC_ExAnteEntityName), 18));
                    // The context task opens the status window docked in the frame's panel and
                    // moves to the check's file.
                    Reflect.Call(fw, "ContextTaskFileDetails", "UploadedFileDetails", check, null, fw.frameworkDockPanel);

                    // Single also asserts that exactly one status window was docked.
                    UploadTransferXMLWindow status = fw.frameworkDockPanel.Contents.OfType<UploadTransferXMLWindow>().Single();
                    Assert.Equal(1, ((DataUpload)((DataGridView)Field(status, "dgViewTransfer")).CurrentRow.DataBoundItem).ID);
                }
                finally
                {
                    // Signing out in finally means a failed assertion still leaves no session
                    // behind for the next test.
                    Reflect.Call(fw, "DisconnectUser");
                }
            });
        }

        static object Field(object o, string name)
        {
            // GetField returns null for an unknown name, so a misspelled field fails here with
            // NullReferenceException.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Makes the cell of du's row in the named column current and opens it for editing. The
        /// cast assumes a combo-box column and throws for any other column.
        /// </summary>
        static ComboBox Edit(DataGridView grid, DataUpload du, string column)
        {
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => r.DataBoundItem == du).Cells[column];
            grid.BeginEdit(true);
            return (ComboBox)grid.EditingControl;
        }

        [Fact]
        public void AFileIsAddedOnceAndItsOpIdSetsTheSchemaThatCanAlsoBePickedByHand()
        {
            server.SignIn();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, WriteFile(dir, "list.xml", 3).FileName);
            UploadSelectXMLWindow window = new UploadSelectXMLWindow(false);
            window.Show();
            // DataSetAddFile is the private step that adds a chosen file to the list.
            typeof(UploadSelectXMLWindow).GetMethod("DataSetAddFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { file });
            // Single asserts that adding the file created exactly one upload.
            DataUpload du = window.UploadSelectCtrl.Data.Single();
            Assert.True(window.UploadSelectCtrl.CheckFileAlreadyExists(file));

            DataGridView grid = (DataGridView)Field(window, "dgViewUpload");
            ComboBox opid = Edit(grid, du, "OPID");
            // FindStringExact gives the index of the OP1 item, and setting SelectedIndex picks it
            // as a user would.
            opid.SelectedIndex = opid.FindStringExact("OP1");
            // EndEdit commits the value into the bound DataUpload and returns false if the commit
            // fails.
            Assert.True(grid.EndEdit());
            Assert.Equal("OP1", du.OpID);
            // Choosing OP1 alone sets the schema to 1.
            Assert.Equal(1, du.XsdId);
            // Picking index 0 and then 1 by hand shows that XsdId follows the combo's index both
            // ways.
            foreach (int xsd in new[] { 0, 1 })
            {
                Edit(grid, du, "XSD").SelectedIndex = xsd;
                Assert.True(grid.EndEdit());
                Assert.Equal(xsd, du.XsdId);
            }
            window.Close();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ValidationReportsAValidAndAnInvalidFileAgainstTheSchemaChosen()
        {
            server.SignIn();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // The Turnover element follows the companies, which the schema is expected to reject.
            foreach (DataUpload du in new[] { WriteFile(dir, "good.xml", 2), WriteFile(dir, "bad.xml", 2, "<Turnover>1</Turnover>") })
            {
                ValidationDescriptionDialog dialog = new ValidationDescriptionDialog("Company list.xsd", 1, Path.Combine(dir, du.FileName), true);
                ListBox log = (ListBox)Field(dialog, "listBox1");
                // The dialog's validation worker reports back to this thread only through the
                // context installed here.
                SignedIn.OnUIThread(() =>
                {
                    dialog.Show();
                    // Waits for at least one log line and for the worker field to be cleared, at
                    // most 30 seconds.
                    SignedIn.PumpUntil(() => log.Items.Count > 0 && Field(dialog, "worker") == null, 30);
                });
                // The verdict is the last log line, in the translated wording of the dictionary.
                Assert.Equal(TranslationDictionary.TranslateKey(du.FileName == "good.xml" ? "m_validFile" : "m_invalidFile"), log.Items[log.Items.Count - 1]);
                dialog.Close();
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InTheExAnteUploadAnOpIdPicksTheExAnteSchema()
        {
            server.SignIn();
            Com.Sydevan.GET.MessagingLayer.MessagingError error;
            // Every map entry returned for argument 1 points to schema 2, so Distinct leaves just
            // that one id.
            Assert.Equal(new[] { 2 }, Com.Sydevan.GET.MessagingLayer.Messaging.GetXsdMap(out error, 1).Select(m => m.XsdId).Distinct());
        }
    }
}
