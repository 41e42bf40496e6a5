/*
 * Holds an exam paper as read from JSON with Newtonsoft.Json: its Sid and its items, each with
 * content, resource lists, answer-file names and the examinee's reply. Owner is marked JsonIgnore,
 * so it is neither written nor read. After loading it must be set with
 * PaperUtil.BindPaperSubItemOwner. Leaving it out of serialization also keeps the
 * paper-to-item-to-paper loop out of the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using WELSAVIO.Business;

namespace SYNETOR.QB.DomainModel.Entity
{
    /// <summary>
    /// 试卷：编号及其试题
    /// </summary>
    public class Paper
    {
        public string Sid { get; set; }

        /// <summary>
        /// Starts as an empty list, so JSON without an Items member still gives a usable, empty
        /// list.
        /// </summary>
        public List<Item> Items { get; set; } = new List<Item>();

        /// <summary>
        /// 试题。Resources 是试题内容中引用的资源（图片、音频、视频）地址；OriginalResources 是发给考生的原始文件地址，
        /// 预加载时复制到考生目录；ReplyFiles 是考生须在考生目录中保存的答题文件名；Reply 是考生的回答。
        /// </summary>
        public class Item
        {
            public string Sid { get; set; }

            public QuestionType Type { get; set; }

            public string Content { get; set; }

            public List<string> Resources { get; set; } = new List<string>();

            public List<string> OriginalResources { get; set; } = new List<string>();

            public List<string> ReplyFiles { get; set; } = new List<string>();

            public string Reply { get; set; }

            [JsonIgnore]
            public Paper Owner { get; set; }
        }
    }
}
