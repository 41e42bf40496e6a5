/*
 * Kills processes by name and encrypts or decrypts scoring files. For an XML scoring file, the
 * first QuestItem element is replaced by an XML Encryption EncryptedData element using a Rijndael
 * key built from pwd. Such a file counts as encrypted when its text contains both EncryptedData
 * and CipherData. INI files are encrypted as whole text with the AES helper and marked by
 * CIPHER_PREFIX at the start. EncryptOfWelsavioScoringFile and DecryptOfWelsavioScoringFile choose
 * between the two by file extension. DecryptOfWelsavioScoringXmlFile also consults ScoringConst to
 * decide whether plain XML is accepted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.CommonUtils.Security;

namespace TALVEVEX.DorsaLin.CommonUtils
{
    public class SysUtils
    {
        public static void KillProcess(string processName)
        {
            Process[] psName = Process.GetProcessesByName(processName);
            try
            {
                // The first failing Kill or Close ends the loop and is swallowed, so later
                // matching processes are left running.
                foreach (Process p in psName)
                {
                    p.Kill();
                    p.Close();
                }
            }
            catch (Exception)
            {
            }
        }
        //pwd要求不超过16个字符，否则AES会出错
        private const String pwd = "CHANGEME";
        /// <summary>
        /// Marker placed at the very start of encrypted INI text and stripped again before
        /// decryption.
        /// </summary>
        private const String CIPHER_PREFIX = "!@#$%^&*";

        #region 加密解密scoring的xml评分文件或ini配置文件

        //来标记 <EncryptedData> 元素
        #region 加密解密scoring的xml评分文件

        public static void EncryptOfWelsavioScoringXmlFile(string srcFullFilePath, string destPath, string targetFileName)
        {
            using (var rmDecrypt = new RijndaelManaged())
            {
                // Encoding.Unicode gives two bytes per character. Rijndael accepts only 16, 24 or
                // 32 key bytes, that is 8, 12 or 16 characters, and any other length makes setting
                // Key throw. The key size also picks the AES URL in Encrypt, and the IV is the
                // random default.
                var arrayKey = Encoding.Unicode.GetBytes(pwd);
                rmDecrypt.Key = arrayKey;

                var xmlDoc = new XmlDocument { PreserveWhitespace = true };
                xmlDoc.Load(srcFullFilePath);

                // Only the first QuestItem element is encrypted; a document without one makes
                // Encrypt throw XmlException.
                Encrypt(xmlDoc, "QuestItem", rmDecrypt);

                xmlDoc.Save(Path.Combine(destPath, targetFileName));
            }
        }

        public static void EncryptOfWelsavioScoringXmlFile(byte[] data, string destPath, string targetFileName)
        {
            using (var rmDecrypt = new RijndaelManaged())
            {
                var arrayKey = Encoding.Unicode.GetBytes(pwd);
                rmDecrypt.Key = arrayKey;

                var xmlDoc = new XmlDocument { PreserveWhitespace = true };
                // Same as the path overload, but the document is read from the given bytes.
                xmlDoc.Load(new MemoryStream(data));

                Encrypt(xmlDoc, "QuestItem", rmDecrypt);

                xmlDoc.Save(Path.Combine(destPath, targetFileName));
            }
        }

        /// <summary>
        /// 对评分xml文件。
        /// </summary>
        /// <param name="srcFullFilePath"></param>
        /// <param name="isDecrypt">0：当没有指定加密xml时直接返回内容，1：如果是非加密内容则报错</param>
        /// <returns></returns>
        public static XmlDocument DecryptOfWelsavioScoringXmlFile(string srcFullFilePath, int isDecrypt = 0)
        {
            // Unless the configured value is exactly "1", a file that is not detected as encrypted
            // is rejected with IllegalMarkParamException.
            var readXmlFileEncryptType = ScoringConst.GetReadXmlFileEncryptType();
            //如果配置不为1，要求评分文件为加密文件
            if (!"1".Equals(readXmlFileEncryptType))
            {
                var isEncryptXml = isEncryptXmlFile(srcFullFilePath);

                //判断加密文件是否被加密
                if (!isEncryptXml)
                    throw new IllegalMarkParamException(((int)MarkExceptionErrorNo.WelsavioScoringXmlNotEncrpyType).ToString(), "评分文件不是要求的加密格式文件!");
            }

            XmlDocument xmlDoc = new XmlDocument();
            #region 是否解密操作
            // Plain files are loaded without PreserveWhitespace and returned as they are.
            if (!isEncryptXmlFile(srcFullFilePath))
            {
                //非加密文件时解密逻辑
                xmlDoc.Load(srcFullFilePath);
                return xmlDoc;
            }

            using (var rmDecrypt = new RijndaelManaged())
            {
                var arrayKey = Encoding.Unicode.GetBytes(pwd);
                rmDecrypt.Key = arrayKey;

                // Set before Load so whitespace is kept while loading, matching the encrypting
                // side.
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.Load(srcFullFilePath);
                Decrypt(xmlDoc, rmDecrypt);
            }
            #endregion

            return xmlDoc;
        }

        /// <summary>
        /// 判断是否为加密的xml文件
        /// </summary>
        /// <param name="srcFullFilePath"></param>
        /// <returns></returns>
        private static bool isEncryptXmlFile(string srcFullFilePath)
        {
            //检查xml文件中是否存在<EncryptedData></EncryptedData>和<CipherData></CipherData>。两种节点，如果存在则表示为加密,否则为非加密
            string text = ReadFileUtils.ReadFileContent(srcFullFilePath);
            // A plain file whose text happens to contain both names is also treated as encrypted.
            if (text.Contains("EncryptedData") && text.Contains("CipherData")) return true;
            return false;

        }
        #endregion

        #region 加密解密scoring的ini配置文件

        private static void EncryptOfWelsavioScoringFileStub(string srcFullFilePath, string destPath, string targetFileName, Encoding encoding)
        {
            if (encoding == null) encoding = Encoding.UTF8;

            // An already-marked file is copied over the target, overwriting any existing file,
            // instead of being encrypted twice.
            if (isEncryptWelsavioScoringFileStub(srcFullFilePath, encoding))
            {
                //如果源文件已加密则直接拷贝到目标位置
                File.Copy(srcFullFilePath, Path.Combine(destPath, targetFileName), true);
                return;
            }

            string ret = ReadFileUtils.ReadFileContent(srcFullFilePath, encoding);
            var strDest = EncryptWelsavioScoringTextStub(ret);
            ReadFileUtils.WriteFileContent(strDest, Path.Combine(destPath, targetFileName), encoding);
        }

        private static string DecryptOfWelsavioScoringFileStub(string srcFullFilePath, Encoding encoding = null)
        {
            if (encoding == null) encoding = Encoding.UTF8;

            //非加密后的文件直接返回文件内容
            if (!isEncryptWelsavioScoringFileStub(srcFullFilePath, encoding))
            {
                return ReadFileUtils.ReadFileContent(srcFullFilePath, encoding);
            }

            return DecryptWelsavioScoringTextStub(ReadFileUtils.ReadFileContent(srcFullFilePath, encoding));
        }

        private static bool isEncryptWelsavioScoringFileStub(string srcFullFilePath, Encoding encoding = null)
        {
            string srcFileText = ReadFileUtils.ReadFileContent(srcFullFilePath, encoding);
            // Counts as encrypted only when the marker is at position 0 of the decoded text.
            return srcFileText.IndexOf(CIPHER_PREFIX) == 0;
        }
        #endregion

        /// <summary>
        /// 加密解密scoring的源文件,支持xml,ini
        /// </summary>
        /// <param name="srcFullFilePath">文件全路径</param>
        /// <param name="destPath">目标文件目录</param>
        /// <param name="targetFileName">目标文件名</param>
        public static void EncryptOfWelsavioScoringFile(string srcFullFilePath, string destPath, string targetFileName, Encoding encoding = null)
        {
            if (encoding == null) encoding = Encoding.UTF8;
            // The whole path is lowercased for a case-insensitive extension test, and that
            // lowercased path is the one read afterwards.
            srcFullFilePath = srcFullFilePath.ToLower();
            if (srcFullFilePath.EndsWith(".xml"))
            {
                //加密的是评分规则时
                EncryptOfWelsavioScoringXmlFile(srcFullFilePath, destPath, targetFileName);
            }
            else if (srcFullFilePath.EndsWith(".ini"))
            {
                //加密的是字典配置文件时
                EncryptOfWelsavioScoringFileStub(srcFullFilePath, destPath, targetFileName, encoding);
            }
        }
        /// <summary>
        ///  解密scoring的源文件,支持xml,ini
        /// </summary>
        /// <param name="srcFullFilePath"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string DecryptOfWelsavioScoringFile(string srcFullFilePath, Encoding encoding = null)
        {
            if (encoding == null) encoding = Encoding.UTF8;
            srcFullFilePath = srcFullFilePath.ToLower();
            if (srcFullFilePath.EndsWith(".xml"))
            {
                //加密的是评分规则时
                var xmlDoc = DecryptOfWelsavioScoringXmlFile(srcFullFilePath);
                return xmlDoc.OuterXml;
            }
            else if (srcFullFilePath.EndsWith(".ini"))
            {
                //加密的是字典配置文件时
                return DecryptOfWelsavioScoringFileStub(srcFullFilePath, encoding);
            }
            // Extensions other than .xml and .ini give an empty string; the encrypt counterpart
            // does nothing for them.
            return string.Empty;
        }
        private static void Encrypt(XmlDocument Doc,
               String ElementName,
               SymmetricAlgorithm Key)
        {
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (ElementName == null)
                throw new ArgumentNullException("ElementToEncrypt");
            if (Key == null)
                throw new ArgumentNullException("Alg");

            // Find the specified element in the XmlDocument
            // object and create a new XmlElemnt object.
            XmlElement elementToEncrypt = Doc.GetElementsByTagName(ElementName)[0] as XmlElement;

            // Throw an XmlException if the element was not found.
            if (elementToEncrypt == null)
            {
                throw new XmlException("The specified element was not found");
            }


            EncryptedXml eXml = new EncryptedXml();

            // false means the whole element is encrypted, not just its content; EncryptedXml puts
            // the IV in front of the ciphertext.
            byte[] encryptedElement = eXml.EncryptData(elementToEncrypt, Key, false);

            // Construct an EncryptedData object and populate
            // it with the desired encryption information.
            EncryptedData edElement = new EncryptedData();
            edElement.Type = EncryptedXml.XmlEncElementUrl;

            // Create an EncryptionMethod element so that the 
            // receiver knows which algorithm to use for decryption.
            // Determine what kind of algorithm is being used and
            // supply the appropriate URL to the EncryptionMethod element.

            string encryptionMethod = null;

            if (Key is TripleDES)
            {
                encryptionMethod = EncryptedXml.XmlEncTripleDESUrl;
            }
            else if (Key is DES)
            {
                encryptionMethod = EncryptedXml.XmlEncDESUrl;
            }
            if (Key is Rijndael)
            {
                // The AES URL follows the key size, so the key byte length set by the callers
                // decides which URL is written.
                switch (Key.KeySize)
                {
                    case 128:
                        encryptionMethod = EncryptedXml.XmlEncAES128Url;
                        break;
                    case 192:
                        encryptionMethod = EncryptedXml.XmlEncAES192Url;
                        break;
                    case 256:
                        encryptionMethod = EncryptedXml.XmlEncAES256Url;
                        break;
                }
            }
            else
                throw new CryptographicException("The specified algorithm is not supported for XML Encryption.");

            edElement.EncryptionMethod = new EncryptionMethod(encryptionMethod);
            edElement.CipherData.CipherValue = encryptedElement;

            // false replaces the element itself with the EncryptedData element, matching the
            // whole-element encryption above.
            EncryptedXml.ReplaceElement(elementToEncrypt, edElement, false);
        }

        #endregion
        private static void Decrypt(XmlDocument Doc, SymmetricAlgorithm Alg)
        {
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (Alg == null)
                throw new ArgumentNullException("Alg");

            // Find the EncryptedData element in the XmlDocument.
            XmlElement encryptedElement = Doc.GetElementsByTagName("EncryptedData")[0] as XmlElement;

            // If the EncryptedData element was not found, throw an exception.
            if (encryptedElement == null)
            {
                throw new XmlException("The EncryptedData element was not found.");
            }

            // Create an EncryptedData object and populate it.
            EncryptedData edElement = new EncryptedData();
            edElement.LoadXml(encryptedElement);

            // Create a new EncryptedXml object.
            EncryptedXml exml = new EncryptedXml();

            // DecryptData reads the IV from the front of the cipher value, where EncryptData
            // placed it.
            byte[] encryptedData = exml.DecryptData(edElement, Alg);

            // The decrypted bytes are parsed as XML and take the EncryptedData element's place in
            // the document.
            exml.ReplaceData(encryptedElement, encryptedData);
        }

        private static string EncryptWelsavioScoringTextStub(string text)
        {
            var sb = new StringBuilder();
            sb.Append(CIPHER_PREFIX);
            // The helper's output follows the marker directly, which is what
            // isEncryptWelsavioScoringFileStub and the decrypt stub rely on.
            sb.Append(new AES(pwd, pwd).EncryptString(text));
            return sb.ToString();
        }

        private static string DecryptWelsavioScoringTextStub(string text)
        {
            // Assumes the text starts with the marker, which DecryptOfWelsavioScoringFileStub
            // checks before calling; only the part after the marker is decrypted.
            string sub = text.Substring(CIPHER_PREFIX.Length, text.Length - CIPHER_PREFIX.Length);
            return new AES(pwd, pwd).DecryptString(sub);
        }
    }
}
