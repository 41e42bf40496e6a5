/*
 * Watches a directory tree and keeps, for each full path touched, a chain of events recording the
 * file's size and times when each event arrived. The watcher's handlers feed OnEvent, which
 * appends to the per-path chain under a lock. GetEventNodes picks out the chains of the target
 * files. CheatUtil.IsCheating flags a Word or Excel target whose recorded sizes never changed.
 * Dispose only stops event delivery.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SYNETOR.Infrastructure.Json;
using log4net;
using Newtonsoft.Json;

namespace WELSAVIO.Base.Util
{
    internal class FilesObserver:IDisposable
    {
        private static readonly ILog Logger=LogManager.GetLogger(typeof(FilesObserver));
        private FileSystemWatcher _watcher;
        /// <summary>
        /// Compared with the watcher's full paths, so entries must be full paths in the same form
        /// to be found.
        /// </summary>
        private readonly ISet<string> _targetFiles;

        private readonly string _targetDir;
        private readonly Dictionary<string, EventNode> EventNodes = new Dictionary<string, EventNode>(); 

        /// <summary>
        /// Watching starts immediately, so events can arrive before the constructor returns.
        /// </summary>
        public FilesObserver(string dir,ISet<string> files)
        {
            _targetFiles = files;
            _targetDir = dir;
            Start();
        }

        private void Start()
        {
            // The large internal buffer lowers the chance of an overflow, which drops events and
            // raises Error instead.
            _watcher = new FileSystemWatcher(_targetDir, "*.*")
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size
                               | NotifyFilters.LastWrite,
                InternalBufferSize = 1024*1024*80
            };

            _watcher.Created += (sender, e) => {
                OnEvent(new CreateEventNode(e.FullPath));
                Logger.Debug("File Created " + (e.Name) + " ");
                PrintCurrentCollectedEvents();
            };
            _watcher.Deleted += (sender,e)=> {
                OnEvent(new DeletedEventNode(e.FullPath));
                Logger.Debug("File Deleted " + (e.Name));
                PrintCurrentCollectedEvents();
            };
            _watcher.Changed += (sender, e) => {
                OnEvent(new ChangedEventNode(e.FullPath));
                Logger.Debug(string.Format("File Changed {0} {1}", e.Name, e.ChangeType));
                PrintCurrentCollectedEvents();
            };
            _watcher.Renamed += (sender, e) => {
                // A rename is filed under the new path only; the old path keeps whatever chain it
                // already had.
                OnEvent(new RenameEventNode( e.OldFullPath, e.FullPath));
                Logger.Debug("File Renamed from:" + e.OldName + " to:" + e.Name);
                PrintCurrentCollectedEvents();
            };
            _watcher.Error += delegate(object o, ErrorEventArgs e)
            {
                Logger.Error("Failed to track file change",e.GetException());
            };
            _watcher.IncludeSubdirectories = true;

            _watcher.EnableRaisingEvents = true;
        }

        private void OnEvent(EventNode next) {
            // Mono raises the watcher's events on several threads at once.
            lock (EventNodes) {
            // The first event for a path becomes its chain. Later events are linked after the
            // current last node and replace it as the dictionary value. After Create then Changed
            // on a.docx, the value is the Changed node, and its Prev is the Create node.
            if (!EventNodes.ContainsKey(next.FilePath)) {
                EventNodes.Add(next.FilePath,next);
                return;
            }
            var now = EventNodes[next.FilePath];
            now.Next = next;
            next.Prev = now;
            EventNodes[next.FilePath] = next;
            }
        }





        public abstract class EventNode
        {
            public readonly string EventType;

            public DateTime EventTimestamp { get; }
            public string FilePath { get; }
            /// <summary>
            /// Defaults remain when the file no longer exists as the event is handled, as after a
            /// delete: Length is -1 and both times are MinValue.
            /// </summary>
            public DateTime LastWriteTime { get; } = DateTime.MinValue;

            public DateTime LastAccessTime { get; } = DateTime.MinValue;

            public long Length { get; } = -1;

            /// <summary>
            /// Only Prev is serialized, so JSON follows a chain backward from the newest node.
            /// Serializing both links would loop between neighbouring nodes.
            /// </summary>
            [JsonIgnore]
            public EventNode Next;

            public EventNode Prev;

            public EventNode(string eventType,DateTime eventTime,string filePath)
            {
                EventType = eventType;
                EventTimestamp = eventTime;
                this.FilePath = filePath;
                // Reads size and times at construction, inside the watcher's event handler. A read
                // that throws leaves any values not yet set at their defaults.
                var info = new FileInfo(filePath);
                if (info.Exists) {
                    try {
                        LastWriteTime = info.LastWriteTime;
                        LastAccessTime = info.LastAccessTime;
                        Length = info.Length;
                    } catch (Exception) {
                    }
                }
            }

        }

        public class CreateEventNode : EventNode
        {
            public CreateEventNode(string filePath) : base("Create",DateTime.Now, filePath)
            {
            }

            public CreateEventNode(string filePath, DateTime eventTime) : base("Create", eventTime, filePath)
            {
                
            }
        }

        public class ChangedEventNode : EventNode
        {
            public ChangedEventNode(string filePath) : base("Changed", DateTime.Now, filePath)
            {
            }
        }

        public class DeletedEventNode : EventNode
        {
            public DeletedEventNode(string filePath) : base("Deleted",DateTime.Now, filePath)
            {
            }
        }

        public class RenameEventNode : EventNode
        {
            public string OldFilePath { get; }

            public RenameEventNode(string oldFullPath, string newFullPath) : base("Rename", DateTime.Now, newFullPath)
            {
                OldFilePath = oldFullPath;
            }
        }

        private void PrintCurrentCollectedEvents() {
            // Logs the current verdict and every collected chain after each event.
            Logger.Debug("IsCheating:"+CheatUtil.IsCheating(GetEventNodes())+JsonUtils.Serialize(EventNodes));
        }

        public Dictionary<string, EventNode> GetEventNodes() {
            lock (EventNodes) {
            // Target files with no recorded event are left out, so IsCheating never sees them.
            return _targetFiles.Where(targetFile => EventNodes.ContainsKey(targetFile))
                .ToDictionary(targetFile => targetFile, targetFile => EventNodes[targetFile]);
            }
        }

        public void Dispose()
        {
          
            _watcher.EnableRaisingEvents = false;
        }
    }

    class CheatUtil
    {
        private static readonly string[] CheckedFilenameExtList = new[] {
            ".doc",".docx",".xls",".xlsx"
        };
        /// <summary>
        /// Walks each checked file's chain back from the newest node and marks it changed when any
        /// earlier Length differs from the newest one. Create at length 0 followed by Changed at
        /// 4096 counts as changed. A chain whose sizes all match returns true at once. Extensions
        /// match case-sensitively, so ".DOCX" is skipped.
        /// </summary>
        public static bool IsCheating(Dictionary<string,FilesObserver.EventNode> fileOperations) {
         
            foreach (var KeyValue in fileOperations)
            {
                var filePath = KeyValue.Key;
                var eventNode = KeyValue.Value;
               var ext =   Path.GetExtension(filePath);
                if (CheckedFilenameExtList.Contains(ext)) {
                    bool changed = false;

                    var lastContentLength = eventNode.Length;
                    while(eventNode != null) {
                        if (lastContentLength != eventNode.Length) {
                            changed = true;
                            
                        }
                        eventNode = eventNode.Prev;
                    }
                    if (!changed) {
                        //这个文件期间从未更改 判断作弊
                        return true;
                    }

                }
            }
            return false;
        }
    }


}
