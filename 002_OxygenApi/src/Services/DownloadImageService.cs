/*
 * Saves a remote picture as a .jpg in the web root's images folder and gives the public base URL
 * for those files. Download refuses names that lead out of that folder and sources that are not
 * http or https. It then downloads the file and returns whether the file exists.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System;
using System.Net;
using System.Threading.Tasks;

namespace OxygenApi.Services
{
    public class DownloadImageService : IDownloadImageService
    {
        private readonly IWebHostEnvironment _hostingEnvironment;
        private readonly IConfiguration _configuration;
        public DownloadImageService(IWebHostEnvironment hostingEnvironment, IConfiguration configuration)
        {
            _hostingEnvironment = hostingEnvironment;
            _configuration = configuration;
        }

        public async Task<bool> Download(string url, string path)
        {
            string imagesFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(_hostingEnvironment.WebRootPath, "images"));
            // The trailing separator makes the prefix test exact, so a sibling folder such as
            // images2 can't pass it.
            string folderPrefix = imagesFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())
                ? imagesFolder
                : imagesFolder + System.IO.Path.DirectorySeparatorChar;
            string image = System.IO.Path.GetFullPath(System.IO.Path.Combine(imagesFolder, path + ".jpg"));
            // The path "../x" resolves to the web root's x.jpg, which is outside the prefix, so
            // the method returns false before any download.
            if (!image.StartsWith(folderPrefix, StringComparison.Ordinal))
            {
                return false;
            }
            // new Uri throws on a relative or malformed URL.
            var source = new Uri(url);
            if (source.Scheme != Uri.UriSchemeHttp && source.Scheme != Uri.UriSchemeHttps)
            {
                return false;
            }
            using (WebClient webClient = new WebClient())
            {
                await webClient.DownloadFileTaskAsync(source, image);
            }
            if (System.IO.File.Exists(image))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public string getpathserver()
        {
            return _configuration["Domain"] + "/images";
        }
    }
}
