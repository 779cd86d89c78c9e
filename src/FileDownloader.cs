/*
 * Downloads one HTTP file into the temp folder and reports progress, status and outcome only
 * through events. Callers run Init first, which sends a HEAD request to learn the size and range
 * support and picks the result path. StartDownload then blocks until the download ends. Without
 * range support, one WebClient request writes the file. With it, the file is cut into 536576-byte
 * parts, each fetched with a ranged GET into its own temp file; missing parts are retried in whole
 * passes, then merged into the result file. A part counts as downloaded when its temp file exists.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace OnlineInstaller
{
    /// <summary>
    /// Represents an file downloader
    /// </summary>
    public class FileDownloader
    {
        #region Delegates

        public delegate void FinishHandler(string fileName);
        public delegate void ExceptionHandler(FileDownloader downloader, string exceptionMessage);
        public delegate void DownloadFailedHandler(FileDownloader downloader);
        public delegate void StatusMessageHandler(string statusMessage);
        public delegate void StatusEventHandler(DownloaderEvents downloaderEvents);
        public delegate void DownloadProgressChangedHandler(int progressPercentage);

        #endregion

        #region Fields

        /// <summary>
        /// Set to 10 by the constructor and passed to Parallel.ForEach for the part downloads.
        /// </summary>
        readonly int _threadCount;
        private readonly string _fileName = string.Empty;
        /// <summary>
        /// Number of retry passes over missing parts after the first pass; StartDownload(int)
        /// overwrites it.
        /// </summary>
        private int _repeatsCount = 3;
        private bool _canResume;
        /// <summary>
        /// Filled from Content-Length in GetFileHeaders; stays 0 if the header is missing or does
        /// not parse as an Int32.
        /// </summary>
        private int _fileSize;
        /// <summary>
        /// Equals _fileSize after Init, which makes the whole file one part; StartDownload replaces
        /// it with 536576 when ranges are supported.
        /// </summary>
        private int _partSize;
        private int _downloadProgressPercentage;
        /// <summary>
        /// Bytes counted as done in the multipart path, changed only through Interlocked in
        /// ProgressIncreased and ProgressRewrite.
        /// </summary>
        private int _downloadProgressLoadedBytes;
        private List<PartFileName> _list;
        /// <summary>
        /// Static, so the fail counters of all instances share one lock.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Set true only by the single-part completion handler on success or by MergeParts after
        /// writing the result file.
        /// </summary>
        public bool IsDownloadSucceeded;
        private int _failsCount;
        private string _resultFileName;

        #endregion

        #region Events
        public event FinishHandler DownloadFileCompleted;
        private void InvokeDownloadFileCompleted(string fileName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException; the other
            // Invoke methods follow the same pattern.
            FinishHandler handler = DownloadFileCompleted;
            if (handler != null) handler(fileName);
        }

        public event ExceptionHandler DownloadException;
        private void InvokeDownloadException(FileDownloader downloader, string exceptionMessage)
        {
            ExceptionHandler handler = DownloadException;
            if (handler != null) handler(downloader, exceptionMessage);
        }

        public event DownloadFailedHandler DownloadFailed;
        private void InvokeDownloadFailed(FileDownloader downloader)
        {
            DownloadFailedHandler handler = DownloadFailed;
            if (handler != null) handler(downloader);
        }

        public event DownloadFailedHandler DownloadPartFailed;
        private void InvokeDownloadPartFailed(FileDownloader downloader)
        {
            DownloadFailedHandler handler = DownloadPartFailed;
            if (handler != null) handler(downloader);
        }

        public event StatusMessageHandler DownloadStatusMessage;
        private void InvokeDownloadStatusMessage(string statusMessage)
        {
            StatusMessageHandler handler = DownloadStatusMessage;
            if (handler != null) handler(statusMessage);
        }

        public event StatusEventHandler DownloadEvent;
        private void InvokeDownloadEvent(DownloaderEvents downloaderEvents)
        {
            StatusEventHandler handler = DownloadEvent;
            if (handler != null) handler(downloaderEvents);
        }

        public event DownloadProgressChangedHandler DownloadProgressChanged;
        private void InvokeDownloadProgressChanged(int progressPercentage)
        {
            DownloadProgressChangedHandler handler = DownloadProgressChanged;
            if (handler != null) handler(progressPercentage);
        }

        #endregion

        #region Properties

        public string ResultFileName
        {
            get
            {
                return _resultFileName;
            }
            set
            {
                _resultFileName = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// fileName is the remote URL; the local file name is chosen later in Init.
        /// </summary>
        public FileDownloader(string fileName)
        {
            _threadCount = 10;
            _fileName = fileName;
            _downloadProgressPercentage = 0;
        }

        #endregion

        #region Methods

        public void Init()
        {
            Init(_threadCount, false);
        }
        public void Init(bool product)
        {
            Init(_threadCount, product);
        }
        /// <summary>
        /// Must run before StartDownload, since the size, range support and ResultFileName all come
        /// from here.
        /// </summary>
        public void Init(int threadCount, bool product)
        {
            InvokeDownloadStatusMessage("Getting http headers.");
            GetFileHeaders();
            if (product)
            {
                // Product files get a random integer before the extension, so a URL ending in
                // setup.exe yields setup, a number and .exe in the temp folder, and each Init
                // gives a new result path and new part names.
                ResultFileName = Path.GetTempPath() + Path.GetFileNameWithoutExtension(_fileName) + new Random().Next() + Path.GetExtension(_fileName);
            }
            else
            {
                // Non-product files keep their remote name, so a later run picks the same path and
                // part names and can reuse parts already on disk.
                ResultFileName = Path.GetTempPath() + Path.GetFileName(_fileName);
            }
                _partSize = _fileSize;
        }

        /// <summary>
        /// Failures are reported through DownloadException and not rethrown, leaving _canResume as
        /// it was (false on a fresh instance), so StartDownload then takes the single-part path.
        /// </summary>
        private void GetFileHeaders()
        {
            string acceptRanges = string.Empty;

            HttpWebResponse response = null;
            HttpWebRequest request = null;

            try
            {
                request = WebRequest.Create(_fileName) as HttpWebRequest;
                if (request != null)
                {
                    request.Method = "HEAD";
                    response = request.GetResponse() as HttpWebResponse;
                }
                if (response != null)
                {
                    int contentLength;
                    if (Int32.TryParse(response.Headers["Content-Length"], out contentLength))
                    {
                        _fileSize = contentLength;
                    }
                    acceptRanges = response.Headers["Accept-Ranges"];
                }
                // Any Accept-Ranges value not containing none, such as bytes, enables the
                // multipart path; a missing header disables it.
                if (!string.IsNullOrEmpty(acceptRanges) && !acceptRanges.Contains("none"))
                {
                    _canResume = true;
                }
                else
                {
                    _canResume = false;
                }
            }
            catch (Exception ex)
            {
                InvokeDownloadException(this, ex.Message);
            }
            finally
            {
                if (response != null) response.Close();
                if (request != null) request.Abort();
            }
        }

        public void StartDownload()
        {
            StartDownload(_repeatsCount);
        }

        /// <summary>
        /// Blocks the calling thread until the download ends; success shows as
        /// DownloadFileCompleted and IsDownloadSucceeded, failure as DownloadFailed and
        /// DownloaderEvents.DownloadFailed.
        /// </summary>
        public void StartDownload(int repsCount)
        {
            _repeatsCount = repsCount;

            if (_canResume)
            {
                // A 1200000-byte file gives three parts: 0–536576, 536576–1073152 and
                // 1073152–1200000.
                _partSize = 536576;
                InvokeDownloadEvent(DownloaderEvents.MultiPartStarted);
                InvokeDownloadStatusMessage("Multipart download started");
                ProcessMultiPartDownload();
                return;
            }

            InvokeDownloadEvent(DownloaderEvents.SinglePartStarted);
            InvokeDownloadStatusMessage("Single part download started");
            ProcessSinglePartDownload();
        }

        private void ProcessSinglePartDownload()
        {
            DownloadFile(_fileName, ResultFileName);
        }

        /// <summary>
        /// The completion handler works on ResultFileName, not on localFilename.
        /// </summary>
        public void DownloadFile(string remoteFilename, string localFilename)
        {
            try {
                WebClient wc = new WebClient();
                wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Win64; x64; Trident/4.0; Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1) ; .NET CLR 2.0.50727; SLCC2; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; Tablet PC 2.0; .NET4.0C; .NET4.0E)");
                wc.DownloadProgressChanged += (WebClientDownloadProgressChanged);
                wc.DownloadFileCompleted += (WebClientDownloadFileCompleted);
                // Waits for the download, so it is done when StartDownload returns.
                wc.DownloadFileTaskAsync(new Uri(remoteFilename), localFilename).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // Exceptions from the blocking wait are reported, not rethrown, so StartDownload
                // returns normally on failure.
                InvokeDownloadException(this, ex.Message);
            }
        }

        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Single-part progress passes WebClient's own percentage straight through, bypassing
            // ProgressBackend and its status messages.
            InvokeDownloadProgressChanged(e.ProgressPercentage);
        }

        private void WebClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                // What arrived of the file is no result.
                File.Delete(ResultFileName);
                InvokeDownloadEvent(DownloaderEvents.DownloadFailed);
                InvokeDownloadFailed(this);
                return;
            }
            // Set before the completion event so handlers already see success.
            IsDownloadSucceeded = true;
            InvokeDownloadFileCompleted(ResultFileName);
            InvokeDownloadEvent(DownloaderEvents.DownloadFinished);
        }

        private void ProcessMultiPartDownload()
        {
            // Built once here from _partSize and ResultFileName; MergeParts rebuilds an identical
            // list.
            _list = GetPartFileList();

            InvokeDownloadStatusMessage("Starting download in " + _threadCount + " threads.");
            // Runs the first pass plus up to _repeatsCount retry passes before returning.
            ProcessMultiPartDownload(_repeatsCount);
            // The failure is reported already; the parts downloaded so far stay for a resume.
            if (!CheckIfAllPartsDownloaded())
                return;

            InvokeDownloadStatusMessage("Merging temp files.");
            MergeParts();
        }

        /// <summary>
        /// Set by the first part download so the start delay in DownloadFileSync happens once per
        /// instance; it is never reset, so retry passes start without it.
        /// </summary>
        private bool _wasDesynced = false;
        private void ProcessMultiPartDownload(int repsCount)
        {
            // Counts parts left from an earlier run or pass, so progress resumes from there
            // instead of from zero.
            CalcResumedProgress();

            Parallel.ForEach(_list, _threadCount, part => {
                string curPartFileName = part.GetPartFileName();
                // Parts whose temp file already exists are skipped, which is how both retry passes
                // and a new run resume.
                if(!System.IO.File.Exists(curPartFileName))
                {
                    var res = DownloadFileSync(_fileName, part.GetPartFileName(), part.BeginPos, part.EndPos, 10);
                    if (!res)
                        lock (_locker)
                        {
                            // The lock keeps concurrent increments from being lost.
                            _failsCount++;
                        }
                }
            });

            // With the default of three repeats a download gets at most four passes, each retry
            // after a 15-second wait; a pass that completes all parts ends the recursion without a
            // failure event.
            if (repsCount > 0 && !CheckIfAllPartsDownloaded())
            {

                InvokeDownloadStatusMessage("Global download retry " + repsCount);
                InvokeDownloadEvent(DownloaderEvents.WaitBeforeRetry);
                Thread.Sleep(15000);
                ProcessMultiPartDownload(repsCount - 1);
            }
            else if (!CheckIfAllPartsDownloaded())
            {
                // Raised only once, by the innermost call that ran out of repeats.
                InvokeDownloadEvent(DownloaderEvents.DownloadFailed);
                InvokeDownloadFailed(this);
            }
        }

        /// <summary>
        /// Stops at the first missing part file; an empty list counts as complete, which is the
        /// case when _fileSize is 0.
        /// </summary>
        private bool CheckIfAllPartsDownloaded()
        {
            bool success = true;
            foreach (PartFileName part in _list)
            {
                string fileName = part.GetPartFileName();
                if (!File.Exists(fileName))
                {
                    success = false;
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// Cuts [0, _fileSize) into consecutive parts of _partSize bytes with the last one
        /// shortened; EndPos is exclusive here, so a part's length is EndPos minus BeginPos.
        /// </summary>
        private List<PartFileName> GetPartFileList()
        {
            List<PartFileName> listOfParts = new List<PartFileName>();

            int counter = 0;
            while (counter < _fileSize)
            {
                int beginPos = counter;
                int endPos = counter + _partSize;
                if (endPos > _fileSize)
                {
                    endPos = _fileSize;
                }
                listOfParts.Add(new PartFileName(ResultFileName, beginPos, endPos));

                counter = counter + _partSize;
            }
            return listOfParts;
        }

        private void MergeParts()
        {
            // The whole file is assembled in memory, so memory use equals the file size.
            byte[] bytes = new byte[_fileSize];
            long pos = 0;

            List<PartFileName> list = GetPartFileList();
            bool isSuccess = true;

            list.ForEach(delegate(PartFileName part)
            {
                string partFileName = part.GetPartFileName();
                // A missing part deletes every part file still on disk, so the next attempt
                // downloads everything again; return only ends this part's delegate, and the
                // remaining parts then take this branch too.
                if (!File.Exists(partFileName))
                {
                    list.ForEach(delegate(PartFileName l)
                    {
                        string fileName = l.GetPartFileName();
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                    });
                    isSuccess = false;
                    return;
                }

                var loadedBytes = File.ReadAllBytes(partFileName);
                for (int i = 0; i < loadedBytes.Length; i++)
                {
                    // Parts are copied in list order, so pos advances by each part's length and
                    // lands every part at its BeginPos.
                    bytes[pos++] = loadedBytes[i];
                }
                // Each part file is deleted once copied, so on success no part files remain.
                File.Delete(part.GetPartFileName());
            });
            if (!isSuccess)
            {
                InvokeDownloadException(this, "Failed to merge files. Retry.");
                InvokeDownloadFailed(this);
                InvokeDownloadEvent(DownloaderEvents.DownloadFailed);
            }
            else
            {
                File.WriteAllBytes(ResultFileName, bytes);
                InvokeDownloadFileCompleted(ResultFileName);
                InvokeDownloadEvent(DownloaderEvents.DownloadFinished);
                IsDownloadSucceeded = true;
            }
        }

        /// <summary>
        /// Downloads one byte range into a temp file; any exception is reported through
        /// DownloadException and the DownloadPartFailed downloader event and turns into a false
        /// result instead of being thrown.
        /// </summary>
        private bool DownloadFileSync(string remoteFilename, string localFilename, int beginPos, int endPos, int repeatsCount)
        {
            if(!_wasDesynced)
            {
                // Random(0) has a fixed seed, so the delay is the same on every run, somewhere
                // from 5 to 9 seconds.
                Thread.Sleep(new Random(0).Next(5, 10) * 1000);
                _wasDesynced = true;
            }

            long bytesProcessed = 0;
            string ex = string.Empty;
            bool hasError = false;
            int blockFileSize = endPos - beginPos;
            // Sized to the part's exclusive length; ProcessResponseStream fills it.
            byte[] downloadedFile = new byte[blockFileSize];

            Stream remoteStream = null;
            WebResponse weWebResponse = null;
            InvokeDownloadEvent(DownloaderEvents.DownloadPartStarted);
            try
            {
                HttpWebRequest request = WebRequest.Create(remoteFilename) as HttpWebRequest;
                if (request != null)
                {
                    request.Proxy = WebRequest.GetSystemWebProxy();
                    request.Method = "GET";
                    request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                    request.Timeout = System.Threading.Timeout.Infinite;
                    request.KeepAlive = true;
                    // AddRange's end is inclusive, so the server can send one byte past
                    // blockFileSize; ProcessResponseStream drops anything beyond the buffer.
                    request.AddRange(beginPos, endPos);

                    weWebResponse = request.GetResponse();
                    if (weWebResponse != null)
                    {
                        remoteStream = weWebResponse.GetResponseStream();
                        // A read that stalls for 10 seconds throws, failing this part so a later
                        // pass can retry it, while the request timeout itself is infinite.
                        remoteStream.ReadTimeout = 10000;

                        ProcessResponseStream(remoteStream, ref bytesProcessed, blockFileSize, ref downloadedFile); //Process the download
                        // bytesProcessed counts every byte read, including any excess, so only a
                        // short response fails this check.
                        if (bytesProcessed < blockFileSize)
                            throw new IOException("The connection closed before the part was downloaded.");
                        ProgressIncreased(blockFileSize);

                        // The part file is created only after the whole range is in memory, so its
                        // existence marks a completed range for the skip and merge checks.
                        using (FileStream fs = File.Create(localFilename))
                        {
                            fs.Write(downloadedFile, 0, blockFileSize);
                            fs.Close();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ex = exception.Message;

                InvokeDownloadException(this, ex);
                hasError = true;
            }
            finally
            {
                if (weWebResponse != null) weWebResponse.Close();
                if (remoteStream != null) remoteStream.Close();
            }
            if (hasError)
            {
                InvokeDownloadEvent(DownloaderEvents.DownloadPartFailed);
                return false;
            }
            else
            {
                InvokeDownloadEvent(DownloaderEvents.DownloadPartFinished);
            }

            return true;
        }

        /// <summary>
        /// Reads 262144-byte chunks until the stream ends, copying each byte to its offset in
        /// downloadedFile while that offset is below blockFileSize.
        /// </summary>
        private void ProcessResponseStream(Stream remoteStream, ref long bytesProcessed, int blockFileSize, ref byte[] downloadedFile)
        {
            int bytesSize = 262144;
            var buffer = new byte[bytesSize];

            long i;
            do
            {
                i = remoteStream.Read(buffer, 0, buffer.Length);

                 for (int b = 0; b < i; b++)
                 {
                     if (bytesProcessed + b >= blockFileSize)
                         break;

                     lock (this)
                     {
                         downloadedFile[bytesProcessed + b] = buffer[b];
                     }
                 }
                                                        
                // Adds the full read count even past the block end, so bytesProcessed can exceed
                // blockFileSize by the bytes dropped.
                Interlocked.Add(ref bytesProcessed, i);
            } while (i > 0);
        }

        private void CalcResumedProgress()
        {
            int downloadedPartsLength = 0;

           _list.ForEach(delegate(PartFileName part)
                {
                    string curPartFileName = part.GetPartFileName();
                    if (File.Exists(curPartFileName))
                    {
                        // Uses the part's planned length, not the size of the file on disk.
                        downloadedPartsLength += part.EndPos - part.BeginPos;
                    }
                }
            );
            ProgressRewrite(downloadedPartsLength);
        }

        private void ProgressIncreased(int blockSize)
        {
            Interlocked.Add(ref _downloadProgressLoadedBytes, blockSize); //Thread safe assign and return
            ProgressBackend();
        }

        private void ProgressRewrite(int value)
        {
            Interlocked.Exchange(ref _downloadProgressLoadedBytes, value); //Thread safe assign and return
            ProgressBackend();
        }

        private void ProgressBackend()
        {
            int progress = _downloadProgressLoadedBytes;
            // The product is computed in long because bytes times 100 overflows int above about 21
            // MB; for example, 1572864 of 5242880 bytes gives 30.
            int progressPercentage = (int)((long)progress * 100 / _fileSize);
            // Listeners are notified only when the whole percentage changes, so small increments
            // do not flood them.
            if (_downloadProgressPercentage == progressPercentage)
            {
                return;
            }

            Interlocked.Exchange(ref _downloadProgressPercentage, progressPercentage); //Thread safe assign and return

            const int kb = 1024;
            const int mb = 1024 * 1024;
            // Below 1024 KB the status is in kilobytes, otherwise in megabytes with integer
            // division; 1572864 of 5242880 bytes reads 1 of 5 megabytes.
            if ((_downloadProgressLoadedBytes / kb) < 1024)
            {
                InvokeDownloadStatusMessage(string.Format("Downloaded {0} kilobytes from {1}.", progress / kb, _fileSize / kb));
            }
            else if ((_downloadProgressLoadedBytes / kb) >= 1024)
            {
                InvokeDownloadStatusMessage(string.Format("Downloaded {0} megabytes from {1}.", progress / mb, _fileSize / mb));
            }
            InvokeDownloadProgressChanged(_downloadProgressPercentage);
        }

        #endregion

        #region PartFileName struct

        /// <summary>
        /// One byte range [BeginPos, EndPos) and its temp file, named begin.end.base in the temp
        /// folder, such as 0.536576.setup for a result named setup.exe.
        /// </summary>
        private struct PartFileName
        {
            public readonly int BeginPos;
            public readonly int EndPos;
            private readonly string _fileId;
            private readonly string _fileName;

            public PartFileName(string fileName, int beginPos, int endPos)
            {
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
                _fileId = GetHash(fileNameWithoutExt);
                BeginPos = beginPos;
                EndPos = endPos;
                _fileName = BeginPos + "." + EndPos + "." + _fileId;
                _fileName = Path.GetTempPath() + _fileName;
            }

            /// <summary>
            /// Returns the name unchanged, so part files of different downloads differ only by base
            /// name and range.
            /// </summary>
            private static string GetHash(string fileName)
            {
                return fileName;
            }

            public string GetPartFileName()
            {
                return _fileName;
            }
        }
        #endregion
    }
}
