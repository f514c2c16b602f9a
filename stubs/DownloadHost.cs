// Stand-in for the client's download hosts (a direct file host, MediaFire, Google Drive), which
// can't be reached here. Tests start it on 127.0.0.1 at a free port; it serves the files of one
// folder:
//   /files/<name>                       the file itself (text/html for .html files)
//   /uc?export=download&id=<name>       a Drive-like warning page with a download-form
//   /download?id=<name>&confirm=t       where that form leads: the file
//   /mediafire/<name>                   a MediaFire-like page whose downloadButton links the file
// A name the folder doesn't hold gets 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace TelriRa.Stubs
{
    /// <summary>
    /// Serves the files of one folder the way the download hosts lead to them.
    /// </summary>
    public sealed class DownloadHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;

        public DownloadHost(string folder)
        {
            _folder = folder;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public string BaseUrl { get; }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception)
                {
                    // the client went away mid-answer, as a cancelled download does
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            string name = path.Length > 1 ? path[1] : request.QueryString["id"] ?? "";
            string file = Path.Combine(_folder, Path.GetFileName(name));
            if (!File.Exists(file) || (path[0] == "download" && request.QueryString["confirm"] != "t"))
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }

            switch (path[0])
            {
                case "files":
                case "download":
                    Send(response, File.ReadAllBytes(file), file.EndsWith(".html") ? "text/html" : "application/zip");
                    break;
                case "uc":
                    Send(response, Encoding.UTF8.GetBytes(
                        "<html><body><p>Can't scan this file for viruses.</p>" +
                        "<form id=\"download-form\" action=\"" + BaseUrl + "download\" method=\"get\">" +
                        "<input type=\"submit\" value=\"Download anyway\"/>" +
                        "<input type=\"hidden\" name=\"id\" value=\"" + name + "\">" +
                        "<input type=\"hidden\" name=\"confirm\" value=\"t\">" +
                        "</form></body></html>"), "text/html; charset=utf-8");
                    break;
                case "mediafire":
                    Send(response, Encoding.UTF8.GetBytes(
                        "<html><body><a class=\"input\" id=\"downloadButton\" href=\"" + BaseUrl + "files/" + name +
                        "\">Download</a></body></html>"), "text/html; charset=utf-8");
                    break;
                default:
                    response.StatusCode = 404;
                    response.Close();
                    break;
            }
        }

        private static void Send(HttpListenerResponse response, byte[] body, string contentType)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
