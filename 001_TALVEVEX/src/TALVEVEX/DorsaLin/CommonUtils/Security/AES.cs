using System;

namespace TALVEVEX.DorsaLin.CommonUtils.Security
{
    /// <summary>
    /// Encryption of the scoring text files. This build carries no cipher for them: the scoring
    /// files' own protection is not reproduced, so both directions refuse.
    /// </summary>
    public class AES
    {
        public AES(string key, string iv)
        {
        }

        public string EncryptString(string text)
        {
            throw new NotSupportedException("Scoring file encryption is not available in this build.");
        }

        public string DecryptString(string text)
        {
            throw new NotSupportedException("Scoring file decryption is not available in this build.");
        }
    }
}
