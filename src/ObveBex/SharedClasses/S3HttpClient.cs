/*
 * Downloads a URL into a file in a given folder and returns the path, using one HttpClient wrapped
 * in Sentry's message handler. The file's extension comes from the Content-Disposition filename
 * when present, and otherwise from a short list of media types. Dispose releases the HttpClient,
 * and disposedValue makes repeat calls do nothing.
 */
using Sentry;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObveBex
{
    class S3HttpClient : IDisposable
    {
        private readonly HttpClient _httpClient;
        private bool disposedValue;

        public S3HttpClient()
        {
            _httpClient = new HttpClient(new SentryHttpMessageHandler());
        }

        public async Task<string> DownloadAsync(string url, string outputPath, string filename)
        {
            using (var response = await _httpClient.GetAsync(url))
            {
                // A non-success status throws here, before any file is created.
                response.EnsureSuccessStatusCode();

                // Format looks like: Content-Disposition: attachment; filename="attachment-9-fallback.png"
                string cdFilename = response.Content.Headers.ContentDisposition?.FileName;
                string extension = null;
                if (!string.IsNullOrEmpty(cdFilename))
                {
                    // Surrounding quotes are stripped, so a quoted "a.png" becomes a.png and
                    // yields .png.
                    if (cdFilename.StartsWith("\""))
                    {
                        cdFilename = cdFilename.Substring(1, cdFilename.Length - 2);
                    }
                    extension = Path.GetExtension(cdFilename);
                }

                // Fallback when no usable extension was found: a filename of inv-7 with image/jpeg
                // gives inv-7.jpeg, while an unlisted media type leaves the name without an
                // extension.
                if (string.IsNullOrEmpty(extension))
                {
                    switch (response.Content.Headers.ContentType.MediaType)
                    {
                        case "application/pdf":
                            extension = ".pdf";
                            break;
                        case "image/jpeg":
                            extension = ".jpeg";
                            break;
                        case "image/png":
                            extension = ".png";
                            break;
                    }
                }

                var filePath = Path.Combine(outputPath, filename + extension);
                // File.Create replaces any existing file at that path.
                using (var writer = File.Create(filePath))
                {
                    await response.Content.CopyToAsync(writer);
                }
                return filePath;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _httpClient.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Ändra inte den här koden. Lägg rengöringskoden i metoden 'Dispose(bool disposing)'.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
