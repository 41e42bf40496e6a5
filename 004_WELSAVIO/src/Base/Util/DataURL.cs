/*
 * Builds and splits RFC 2397 data URLs carrying base64 payloads. One constructor assembles the
 * text from a payload and a media type. The other keeps the given text and parses MediaType and
 * Data out of it. BinaryData decodes Data from base64 on each read.
 */
using System;
using System.Collections.Generic;

namespace WELSAVIO.Base.Util
{
    /// <summary>
    ///Data URL RFC 2397
    ///
    ///eg. data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAA.....
    /// </summary>
    public class DataURL
    {
        private string _content;
        private string _mediaType;
        private string _data;
        public string MediaType { get => _mediaType; set => _mediaType = value; }

        public string Data { get => _data; set => _data = value; }

        /// <summary>
        /// Decodes on every access. Data is null after parsing text without a data: prefix, and
        /// FromBase64String then throws.
        /// </summary>
        public byte[] BinaryData { get => System.Convert.FromBase64String(_data); }

        public DataURL(string base64Content, string mediaType)
        {
            MediaType = mediaType;
            _data = base64Content;
            _content = Contruct();
        }

        private string Contruct()
        {
            if (!string.IsNullOrWhiteSpace(MediaType))
            {
                return "data:" + MediaType + ";base64," + _data;
            }
            // A blank or empty media type yields "data:;base64," followed by the payload.
            return "data:;base64," + _data;
        }

        public DataURL(string content)
        {
            _content = content;
            Parse();
        }


        /// <summary>
        /// Pushes characters until a delimiter: ":" after "data" starts the media type, the first
        /// ";" ends it, and the next "," takes everything after it as Data and stops the loop. For
        /// "data:image/png;base64,iVBO", MediaType is "image/png" and Data is "iVBO". The token
        /// before "," is only logged. With "text/plain;charset=utf-8;base64," later ";" are
        /// skipped, so MediaType is "text/plain".
        /// </summary>
        public void Parse()
        {
            int i = 0;
            Stack<char> buffer = new Stack<char>();
            string PopAll()
            {
                var buff = new char[buffer.Count];
                while (buffer.Count > 0)
                {
                    // Filling from the end restores the characters' original order, since the
                    // stack pops the last pushed character first.
                    buff[buffer.Count - 1] = buffer.Pop();
                }
                return new string(buff);
            }
            var status = Markup.None;
            while (i < _content.Length)
            {
                var ch = _content[i++];
                switch (ch)
                {
                    case ':':
                        if (PopAll() == "data")
                            status = Markup.MediaType;
                        break;
                    case ';':
                        if (status == Markup.MediaType)
                        {
                            var mediaType = PopAll();
                            _mediaType = mediaType;
                            Console.WriteLine("Media type " + mediaType);
                            status = Markup.Base64;
                        }
                        break;
                    case ',':
                        var maybe64 = PopAll();
                        if (status == Markup.Base64)
                        {
                            status = Markup.Data;
                            Console.WriteLine("Base64 markup " + maybe64);
                            _data = _content.Substring(i);
                            i = _content.Length;
                        }
                        break;
                    default:
                        buffer.Push(ch);
                        break;
                }
            }
        }
        public string Content()
        {
            return _content;
        }
    }
}
