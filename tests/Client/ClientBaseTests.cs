/*
 * Checks the client base library end to end: files are written through VFile and read back through
 * a SQLite-backed SqliteVfs, a Property is saved twice and queried through DBUtil's client, an
 * upload is copied into a local store folder, data URLs and gzip are round-tripped, and a file
 * observer built by reflection reports a write and a delete. Stored names come from a new Guid, so
 * entries left by earlier runs cannot match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using SYNETOR.Infrastructure.Json;
using WELSAVIO.Base;
using WELSAVIO.Base.Util;
using WELSAVIO.Base.VFS;
using Xunit;

namespace Tests.Client
{
    public class ClientBaseTests
    {
        [Fact]
        public void VirtualFilesAreStoredReadAgainAndDeleted()
        {
            var dir = "t" + Guid.NewGuid().ToString("N");
            new VFile(dir, "a.txt").WriteAllBytes(Encoding.UTF8.GetBytes("hello"));

            var vfs = new SqliteVfs();
            Assert.True(vfs.IsDirectory(dir));
            Assert.Equal(5, vfs.Length(dir + "/a.txt"));
            Assert.Equal("hello", Encoding.UTF8.GetString(vfs.ReadAllBytes(dir + "/a.txt")));
            // Assert.Throws needs the exact type Exception, so a subclass thrown for writing to a
            // directory would fail the test.
            Assert.Throws<Exception>(() => vfs.WriteAllBytes(dir, new byte[0]));
            using (var stream = new VFile(dir + "/a.txt").CreateStream())
            {
                // Seeking to the end makes the one-byte write append after the five stored bytes,
                // giving "hello!" instead of overwriting the "h".
                stream.Seek(0, SeekOrigin.End);
                stream.Write(Encoding.UTF8.GetBytes("!"), 0, 1);
            }
            Assert.Equal("hello!", Encoding.UTF8.GetString(vfs.ReadAllBytes(dir + "/a.txt")));

            Assert.True(new VFile(dir + "/a.txt").Delete());
            // Deleting the only file is expected to remove its directory too; a fresh SqliteVfs
            // checks what is stored.
            Assert.False(new SqliteVfs().Exists(dir));
        }

        [Fact]
        public void PropertyIsSavedAndReadThroughDBUtil()
        {
            var key = Guid.NewGuid().ToString();
            DBUtil.Client.Saveable(new Property { Key = key, Value = "1" }).ExecuteCommand();
            // The second save must replace the first: Single throws when more than one row
            // matches.
            DBUtil.Client.Saveable(new Property { Key = key, Value = "2" }).ExecuteCommand();

            Assert.Equal("2", DBUtil.Client.Queryable<Property>().Where(p => p.Key == key).Single().Value);
            // With no matching row, Single gives null rather than throwing.
            Assert.Null(DBUtil.Client.Queryable<Property>().Where(p => p.Key == key + "x").Single());
        }

        [Fact]
        public void UploadLandsInTheLocalStore()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "answer");

            var url = AliOss.Instance.UploadLocalFile("ks/up.txt", file);

            Assert.Equal("http://example-bucket.127.0.0.1/ks/up.txt", url);
            Assert.Equal("answer", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "oss/example-bucket/ks/up.txt")));
        }

        [Fact]
        public void DataUrlIsParsed()
        {
            var url = new DataURL("data:text/plain;base64,aGk=");
            Assert.Equal("text/plain", url.MediaType);
            Assert.Equal("hi", Encoding.ASCII.GetString(url.BinaryData));

            Assert.Null(new DataURL("data:text/plain,hi").Data);
            // Without ";base64" the Data property stays null; an empty media type leaves nothing
            // between "data:" and ";base64".
            Assert.Equal("data:;base64,aGk=", new DataURL("aGk=", "").Content());
        }

        [Fact]
        public void GzipRoundTrips()
        {
            var packed = Gzip.Compress("考试 answer");
            // 0x1f is the first byte of the gzip header (1f 8b).
            Assert.Equal(0x1f, packed[0]);
            Assert.Equal("考试 answer", Gzip.Decompress(packed));
        }

        [Fact]
        public void ObserverReportsAnAnswerFileWrittenAndDeleted()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var file = Path.Combine(dir, "answer.docx");
            // The type is reached by name, then built with the watched directory and the set of
            // paths to report.
            var type = typeof(DBUtil).Assembly.GetType("WELSAVIO.Base.Util.FilesObserver");
            using (var observer = (IDisposable)Activator.CreateInstance(type, dir, (ISet<string>)new HashSet<string> { file }))
            {
                JToken node = null;
                Func<string, bool> waitFor = eventType =>
                {
                    // Polls up to 50 times, 100 ms apart (about five seconds), re-reading the
                    // event nodes as JSON keyed by file path until EventType matches.
                    for (var i = 0; i < 50 && (string)node?["EventType"] != eventType; i++, Thread.Sleep(100))
                        node = JObject.Parse(JsonUtils.Serialize(type.GetMethod("GetEventNodes").Invoke(observer, null)))[file];
                    return (string)node?["EventType"] == eventType;
                };
                File.WriteAllText(file, "abc");
                // A new file may be reported as Create instead of Changed, so after the wait for
                // Changed runs out Create is accepted too.
                Assert.True(waitFor("Changed") || (string)node?["EventType"] == "Create");
                File.Delete(file);

                Assert.True(waitFor("Deleted"));
                // The delete node is expected to keep the earlier event under Prev.
                Assert.NotNull(node["Prev"]);
            }
        }
    }
}
