using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using log4net;
using SYNETOR.Infrastructure.Json;

namespace WELSAVIO.Base.Util
{
    /// <summary>
    /// A file server on this machine for trying uploads without the real one, at the address of the
    /// setting "fileServer" (else http://127.0.0.1:8090/). A multipart form posted to it has its
    /// files kept in the folder of the setting "fileServerRoot" (else "FileServer" in the temp
    /// folder) and is answered with their addresses as a JSON list; a GET of such an address gives
    /// the file back.
    /// </summary>
    public class FIleServer
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(FIleServer));
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        private static HttpListener _listener;

        private static string Prefix => AppConfig.Get("fileServer", "http://127.0.0.1:8090/");
        private static string Root => AppConfig.Get("fileServerRoot", Path.Combine(Path.GetTempPath(), "FileServer"));

        /// <summary>
        /// Starts the server once; later calls leave the running one.
        /// </summary>
        public static void StartFileServer()
        {
            lock (typeof(FIleServer))
            {
                if (_listener != null) return;
                var listener = new HttpListener();
                listener.Prefixes.Add(Prefix);
                listener.Start();
                _listener = listener;
            }
            Directory.CreateDirectory(Root);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private static void Serve()
        {
            while (_listener.IsListening)
            {
                var context = _listener.GetContext();
                try
                {
                    var answer = context.Request.HttpMethod == "POST" ? Save(context.Request) : Load(context);
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception e)
                {
                    logger.Warn("File server request failed", e);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static byte[] Load(HttpListenerContext context)
        {
            var file = Path.Combine(Root, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
            if (File.Exists(file)) return File.ReadAllBytes(file);
            context.Response.StatusCode = 404;
            return new byte[0];
        }

        private static byte[] Save(HttpListenerRequest request)
        {
            var boundary = "--" + Regex.Match(request.ContentType ?? "", "boundary=\"?([^\";]+)").Groups[1].Value;
            byte[] body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            // Latin-1 keeps one character per byte, so text positions are byte positions.
            var text = Latin1.GetString(body);
            var urls = new List<string>();
            for (var start = text.IndexOf(boundary); start >= 0;)
            {
                var next = text.IndexOf(boundary, start + boundary.Length);
                var headerEnd = text.IndexOf("\r\n\r\n", start);
                if (next < 0 || headerEnd < 0 || headerEnd > next) break;
                var header = Encoding.UTF8.GetString(Latin1.GetBytes(text.Substring(start, headerEnd - start)));
                // A non-ASCII name comes encoded in filename*= (RFC 5987), which is taken before filename=.
                var encoded = Regex.Match(header, "filename\\*=[^']*'[^']*'([^;\r\n]+)").Groups[1].Value;
                var name = encoded != "" ? Uri.UnescapeDataString(encoded) : Regex.Match(header, "filename=\"?([^\";\r\n]+)").Groups[1].Value;
                if (name != "")
                {
                    name = Path.GetFileName(name);
                    var content = new byte[next - 2 - (headerEnd + 4)];
                    Array.Copy(body, headerEnd + 4, content, 0, content.Length);
                    File.WriteAllBytes(Path.Combine(Root, name), content);
                    urls.Add(Prefix + Uri.EscapeDataString(name));
                }
                start = next;
            }
            return Encoding.UTF8.GetBytes(JsonUtils.Serialize(urls));
        }
    }
}
