using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
            _web = Env.StartWeb("", _www);
        }

        public void Dispose()
        {
            Env.Stop(_web);
        }

        [Fact]
        public void RangedPartsMergeIntoTheServedFile()
        {
            // Three parts of 536576 bytes at most; the last one is short.
            var data = new byte[1300000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(Path.Combine(_www, "big.bin"), data);
            var downloader = new FileDownloader("http://127.0.0.1:18080/big.bin");
            string completed = null;
            var progress = new List<int>();
            downloader.DownloadFileCompleted += fileName => completed = fileName;
            downloader.DownloadProgressChanged += percentage => progress.Add(percentage);

            downloader.Init(true);
            downloader.StartDownload();

            Assert.True(downloader.IsDownloadSuccessed);
            Assert.Equal(downloader.ResultFileName, completed);
            Assert.Equal(data, File.ReadAllBytes(completed));
            Assert.Equal(100, progress[progress.Count - 1]);
            File.Delete(completed);
        }

        [Fact]
        public void AnUnreachableServerReportsTheErrorAndNothingIsDownloaded()
        {
            var downloader = new FileDownloader("http://127.0.0.1:1/big.bin");
            var errors = new List<string>();
            downloader.DownloadException += (d, message) => errors.Add(message);

            downloader.Init();
            downloader.StartDownload();

            Assert.NotEmpty(errors);
            Assert.False(downloader.IsDownloadSuccessed);
            Assert.False(File.Exists(downloader.ResultFileName));
        }
    }
}
