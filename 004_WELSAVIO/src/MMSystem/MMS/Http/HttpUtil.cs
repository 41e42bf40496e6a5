using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace MMSystem.MMS.Http
{
    public class HttpUtil
    {
        /// <summary>
        /// Posts a multipart form: the form fields, then each file of fileForm (field name to local
        /// path) under its file name. Headers go with the request (the form sets its own content
        /// type). Gives the answer's text; an error status throws HttpRequestException.
        /// </summary>
        public static string UploadFile(string url, Dictionary<string, string> form,
            Dictionary<string, string> fileForm, Dictionary<string, string> headers)
        {
            using (var client = new HttpClient())
            using (var content = new MultipartFormDataContent())
            using (var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = content })
            {
                foreach (var field in form ?? new Dictionary<string, string>())
                {
                    content.Add(new StringContent(field.Value ?? ""), field.Key);
                }
                foreach (var file in fileForm ?? new Dictionary<string, string>())
                {
                    content.Add(new ByteArrayContent(File.ReadAllBytes(file.Value)), file.Key, Path.GetFileName(file.Value));
                }
                foreach (var header in headers ?? new Dictionary<string, string>())
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                var response = client.SendAsync(request).GetAwaiter().GetResult().EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }
}
