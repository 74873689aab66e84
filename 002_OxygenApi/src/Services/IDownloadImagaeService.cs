using System.Threading.Tasks;

namespace OxygenApi.Services
{
    /// <summary>
    /// Downloads the image at Uri to path and reports the outcome as a bool.
    /// </summary>
    public interface IDownloadImagaeService
    {
        Task<bool> Download(string Uri, string path);
        string getpathserver();
    }
}
