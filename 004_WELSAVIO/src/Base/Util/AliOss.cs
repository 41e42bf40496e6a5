/*
 * Uploads local files to an Alibaba Cloud OSS bucket through one shared instance whose client is
 * created on first use, and returns a public address for the uploaded object. Endpoint and bucket
 * come from the app settings ossEndpoint and ossBucket. Without ossEndpoint, new Uri(null) throws
 * when the instance is first built.
 */
using System;
using System.IO;
using Aliyun.OSS;
using Aliyun.OSS.Common;

namespace WELSAVIO.Base.Util
{
    public class AliOss
    {
        public static readonly AliOss Instance = new AliOss();
        private readonly Uri endpoint = new Uri(AppConfig.Get("ossEndpoint", null));

        // 您的AccessKeyId。
        private const string accessKeyId = "<ACCESS_KEY_ID>";
        // 您的AccessKeySecret。
        private const string accessKeySecret = "<ACCESS_KEY_SECRET>";
        private static readonly string bucketName = AppConfig.Get("ossBucket", null);
        private OssClient _ossClient;

        /// <summary>
        /// Builds the OssClient with default configuration on first access and reuses it
        /// afterwards.
        /// </summary>
        private OssClient Client {
            get {
                if (_ossClient == null) {
                    ClientConfiguration conf = new ClientConfiguration();
                    // 使用默认配置即可。
                    _ossClient = new OssClient(endpoint, accessKeyId,
                        accessKeySecret, conf);
                }
                return _ossClient;
            }
        }

        /// <summary>
        /// 上传到阿里 oss
        /// </summary>
        /// <param name="objectKey"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public string UploadLocalFile(string objectKey, string file) {
          
            using (var fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                UploadStream(objectKey, fs);
            }
            // The bucket becomes a subdomain of the endpoint host. The port is kept only when it
            // is neither 80 nor 443, so an endpoint on port 8080 yields host:8080 before the
            // object key.
            return endpoint.Scheme + "://" + bucketName + "."+endpoint.Host + (endpoint.Port!=80 && endpoint.Port!=443?":"+endpoint.Port:"") + "/" + objectKey;
        }

        private PutObjectResult UploadStream(string objectKey, Stream content) {
            return Client.PutObject(bucketName, objectKey, content);
        }
    }

}
