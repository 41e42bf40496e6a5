// Stands in for the Aliyun OSS SDK (OssClient.PutObject and what it takes): the storage server is this
// machine, and each object is stored as the file <root>/<bucket>/<key>. The root is the "ossRoot"
// setting, relative to the program's folder (default "oss").
using System;
using System.Configuration;
using System.IO;
using Aliyun.OSS.Common;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string _root;

        public OssClient(Uri endpoint, string accessKeyId, string accessKeySecret, ClientConfiguration configuration)
        {
            _root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ossRoot"] ?? "oss");
        }

        public PutObjectResult PutObject(string bucketName, string key, Stream content)
        {
            var path = Path.Combine(_root, bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
                content.CopyTo(file);
            return new PutObjectResult();
        }
    }

    public class PutObjectResult
    {
    }
}

namespace Aliyun.OSS.Common
{
    public class ClientConfiguration
    {
    }
}
