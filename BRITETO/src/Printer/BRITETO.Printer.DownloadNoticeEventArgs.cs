using System;

namespace BRITETO.Printer
{
    /// <summary>
    /// 下载通知事件参数
    /// <para>What a download reports at each step: counts and sizes of the whole download and of
    /// the current file, and the error of a failed one.</para>
    /// </summary>
    public class DownloadNoticeEventArgs : EventArgs
    {
        public DownloadNoticeEventType EventType { get; set; }
        public string ErrorMessage { get; set; }
        public Exception OccuredException { get; set; }
        public int FileCount { get; set; }
        public long TotalFileSize { get; set; }
        public int TotalPackageCount { get; set; }
        public long TotalDownloadedSize { get; set; }
        public int TotalDownloadedPackageCount { get; set; }
        public string CurrentFileName { get; set; }
        public int CurrentFileItemNo { get; set; }
        public long CurrentFileSize { get; set; }
        public int CurrentFilePackageCount { get; set; }
        public int CurrentFilePackageNo { get; set; }
        public long CurrentDownloadSize { get; set; }
        public bool PromptRestartPrinter { get; set; }
    }
}
