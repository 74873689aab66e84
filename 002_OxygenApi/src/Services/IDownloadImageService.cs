using System.Threading.Tasks;

namespace OxygenApi.Services
{
    /// <summary>
    /// Downloads the image at url to path and reports the outcome as a bool.
    /// </summary>
    public interface IDownloadImageService
    {
        Task<bool> Download(string url, string path);
        string getpathserver();
    }
}
