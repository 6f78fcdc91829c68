/*
 * Streams the body of an HTTP GET into a stream the caller supplies. Any non-success status
 * becomes an ErrorDownloadingFromUrlException carrying the URL.
 */
using TelnoRix.Core.exceptions;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace TelnoRix.Core.util
{
    class DownloadService : IDownloadService
    {
        readonly HttpClient httpClient = new HttpClient();

        public DownloadService()
        {
        }

        public async Task Download(Uri from, Stream dest)
        {
            using HttpResponseMessage response = await httpClient.GetAsync(from);
            if (response.IsSuccessStatusCode)
            {
                // The destination stream is written to but never rewound or closed, so the caller
                // keeps ownership of it.
                await response.Content.CopyToAsync(dest);
            }
            else
            {
                throw new ErrorDownloadingFromUrlException(from.ToString());
            }
        }
    }
}
