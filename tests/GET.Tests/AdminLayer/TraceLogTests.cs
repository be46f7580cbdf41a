using System;
using System.IO;
using Com.Sydevan.GET.AdminLayer;
using Xunit;

namespace GET.Tests.AdminLayer
{
    public class TraceLogTests
    {
        [Fact]
        public void TraceLogWritesFilteredEntriesToItsFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "get-tests-log-" + Guid.NewGuid().ToString("N"));
            // Another test may have initialized the single log first; its file is then read.
            bool mine = TraceLog.Init(dir, null, "Test-", "log");

            string tag = Guid.NewGuid().ToString("N");
            TraceLog.Enable(Severity.ErrorsOnly);
            TraceLog.Append(Severity.Warning, "warn {0}", tag);
            TraceLog.Append(Severity.Error, "fail {0}", tag);
            TraceLog.Enable(Severity.Full);

            if (mine)
                Assert.Single(Directory.GetFiles(dir, "Test-*.log"));
            string log = TraceLog.Instance.GetCurrentLog();
            Assert.Contains("Date\tTime\tCat\tClass.Method\tMessage", log);
            Assert.Contains("\tERR\t", log);
            Assert.Contains("fail " + tag, log);
            Assert.DoesNotContain("warn " + tag, log);
        }
    }
}
