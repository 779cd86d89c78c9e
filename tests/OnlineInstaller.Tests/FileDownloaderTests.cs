using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using OnlineInstaller;
using Xunit;

namespace OnlineInstaller.Tests
{
    public class FileDownloaderTests : IDisposable
    {
        readonly string _www = Env.TempDir();
        readonly Process _web;

        public FileDownloaderTests()
        {
            // The geo table is empty because only file serving is used here.
            _web = Env.StartWeb("", _www);
        }

        public void Dispose()
        {
            Env.Stop(_web);
        }

        [Fact]
        public void RangedPartsMergeIntoTheServedFile()
        {
            // Parts of 536576 bytes, the last one short; past 21 MB the percentage still fits.
            var data = new byte[22000000];
            // 22000000 = 41 × 536576 + 384, so there are 42 parts and the last holds 384 bytes.
            // Seed 1 makes the bytes the same on every run.
            new Random(1).NextBytes(data);
            File.WriteAllBytes(Path.Combine(_www, "big.bin"), data);
            var downloader = new FileDownloader("http://127.0.0.1:18080/big.bin");
            string completed = null;
            var progress = new List<int>();
            downloader.DownloadFileCompleted += fileName => completed = fileName;
            downloader.DownloadProgressChanged += percentage => progress.Add(percentage);

            downloader.Init(true);
            downloader.StartDownload();

            Assert.True(downloader.IsDownloadSucceeded);
            Assert.Equal(downloader.ResultFileName, completed);
            Assert.Equal(data, File.ReadAllBytes(completed));
            // The last report must be exactly 100, not just close to it.
            Assert.Equal(100, progress[progress.Count - 1]);
            Assert.All(progress, percentage => Assert.InRange(percentage, 0, 100));
            File.Delete(completed);
        }

        [Fact]
        public void PartsThatFailAreNotWrittenAndTheOthersAreKeptForAResume()
        {
            string served = Path.Combine(_www, "shrinking.bin");
            // At 1300000 bytes the parts are 0–536576, 536576–1073152 and 1073152–1300000.
            File.WriteAllBytes(served, new byte[1300000]);
            var downloader = new FileDownloader("http://127.0.0.1:18080/shrinking.bin");
            int failures = 0;
            string completed = null;
            downloader.DownloadFailed += d => failures++;
            downloader.DownloadFileCompleted += fileName => completed = fileName;

            // The file shrinks after its size was read: the second part comes short, the third not at all.
            downloader.Init();
            // At 600000 bytes, part one is still whole, part two gets only 63424 bytes and part
            // three starts past the end.
            File.WriteAllBytes(served, new byte[600000]);
            downloader.StartDownload(0);

            // Two parts fail, yet the run must raise DownloadFailed only once.
            Assert.Equal(1, failures);
            Assert.Null(completed);
            string temp = Path.GetTempPath();
            // Part files sit in the system temp folder as "begin.end.name" with the extension
            // dropped. The whole first part stays there for a resume.
            Assert.True(File.Exists(temp + "0.536576.shrinking"));
            Assert.False(File.Exists(temp + "536576.1073152.shrinking"));
            // The temp folder is shared between runs, so the kept part is removed by hand.
            File.Delete(temp + "0.536576.shrinking");
        }

        [Fact]
        public void AServerWithoutRangesIsDownloadedInOnePiece()
        {
            var data = new byte[300000];
            new Random(2).NextBytes(data);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18081/");
            listener.Start();
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext throws once the finally closes the listener, and the empty
                        // catch then ends this worker.
                        HttpListenerContext context = listener.GetContext();
                        context.Response.ContentLength64 = data.Length;
                        if (context.Request.HttpMethod == "GET")
                            context.Response.OutputStream.Write(data, 0, data.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            });
            try
            {
                var downloader = new FileDownloader("http://127.0.0.1:18081/setup.exe");
                string completed = null;
                downloader.DownloadFileCompleted += fileName => completed = fileName;

                downloader.Init();
                downloader.StartDownload();

                Assert.True(downloader.IsDownloadSucceeded);
                Assert.Equal(data, File.ReadAllBytes(completed));
                File.Delete(completed);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void AnUnreachableServerReportsTheErrorAndNothingIsDownloaded()
        {
            // Nothing is expected to listen on port 1, so the connection is refused.
            var downloader = new FileDownloader("http://127.0.0.1:1/big.bin");
            var errors = new List<string>();
            string completed = null;
            downloader.DownloadException += (d, message) => errors.Add(message);
            downloader.DownloadFileCompleted += fileName => completed = fileName;

            downloader.Init();
            downloader.StartDownload();

            Assert.NotEmpty(errors);
            Assert.Null(completed);
            Assert.False(downloader.IsDownloadSucceeded);
            // ResultFileName is set even though nothing arrived, so the missing file is what is
            // checked.
            Assert.False(File.Exists(downloader.ResultFileName));
        }

        [Fact]
        public void ParallelForEachRunsEveryItemOfAnArray()
        {
            // Fewer items than workers, and more.
            foreach (int count in new[] { 2, 25 })
            {
                var seen = new List<int>();
                // The sorted list must equal 0..count-1, so a skipped or repeated item fails.
                Parallel.ForEach(Enumerable.Range(0, count).ToArray(), 5, i => { lock (seen) seen.Add(i); });
                Assert.Equal(Enumerable.Range(0, count), seen.OrderBy(i => i));
            }
        }
    }
}
