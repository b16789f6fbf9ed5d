/*
 * Declares the callback that receives download progress notices as DownloadNoticeEventArgs.
 */
namespace BRITETO.Printer
{
    public delegate void DownloadNoticeEvent(DownloadNoticeEventArgs e);
}
