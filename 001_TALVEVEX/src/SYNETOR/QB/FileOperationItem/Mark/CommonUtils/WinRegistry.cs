/*
 * Reads, writes and deletes Windows registry values addressed by one full path string such as
 * HKEY_CURRENT_USER\Software\X. Each path-based public method splits the path with ParseKeyPath,
 * maps the first segment to a predefined root with GetRootKey, opens the subkey, and closes it in
 * a finally block. Missing keys are mostly tolerated: reads return null, and writes and value
 * deletions return quietly unless asked to create the key. The typed String and DWord helpers sit
 * on the generic get and set methods, and OpenSubKey offers the open-or-create step to a caller
 * that already holds a RegistryKey.
 */
using System;
using Microsoft.Win32;

namespace SYNETOR.QB.FileOperationItem.Mark.CommonUtils
{
    /// <summary>
    /// 表示与Windows注册表实体的包装器。
    /// </summary>
    public class WinRegistry
    {
        /// <summary>
        /// 表示HKEY_CLASSES_ROOT根实体。
        /// </summary>
        public const string HKEY_CLASSES_ROOT = @"HKEY_CLASSES_ROOT";
        /// <summary>
        /// 表示HKEY_CURRENT_USER根实体。
        /// </summary>
        public const string HKEY_CURRENT_USER = @"HKEY_CURRENT_USER";
        /// <summary>
        /// 表示HKEY_LOCAL_MACHINE根实体。
        /// </summary>
        public const string HKEY_LOCAL_MACHINE = @"HKEY_LOCAL_MACHINE";
        /// <summary>
        /// 表示HKEY_USERS根实体。
        /// </summary>
        public const string HKEY_USERS = @"HKEY_USERS";
        /// <summary>
        /// 表示HKEY_CURRENT_CONFIG根实体。
        /// </summary>
        public const string HKEY_CURRENT_CONFIG = @"HKEY_CURRENT_CONFIG";


        /// <summary>
        /// 解析键实体路径
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="rootKey"></param>
        /// <param name="subKey"></param>
        private static void ParseKeyPath(string keyPath, out string rootKey, out string subKey)
        {
            // Splits at the first backslash, so HKEY_LOCAL_MACHINE\Software\A\B gives root
            // HKEY_LOCAL_MACHINE and subkey Software\A\B. The path must contain a backslash, or
            // Substring throws ArgumentOutOfRangeException.
            rootKey = keyPath.Substring(0, keyPath.IndexOf(@"\"));
            subKey = keyPath.Substring(keyPath.IndexOf(@"\") + 1, keyPath.Length - keyPath.IndexOf(@"\") - 1);
        }
        /// <summary>
        /// 获得根键实体
        /// </summary>
        /// <param name="rootKey"></param>
        /// <returns></returns>
        private static RegistryKey GetRootKey(string rootKey)
        {
            // ToUpper makes the match case-insensitive, but only the full root names are known;
            // any other name, such as an abbreviation, throws ArgumentOutOfRangeException.
            var rk = rootKey.ToUpper();
            if (rk.Equals(HKEY_CLASSES_ROOT))
            {
                return Registry.ClassesRoot;
            }
            else if (rk.Equals(HKEY_CURRENT_USER))
            {
                return Registry.CurrentUser;
            }
            else if (rk.Equals(HKEY_LOCAL_MACHINE))
            {
                return Registry.LocalMachine;
            }
            else if (rk.Equals(HKEY_USERS))
            {
                return Registry.Users;
            }
            else if (rk.Equals(HKEY_CURRENT_CONFIG))
            {
                return Registry.CurrentConfig;
            }
            throw new ArgumentOutOfRangeException("rootKey");
        }
        /// <summary>
        /// 获得目标键实体
        /// </summary>
        /// <param name="root"></param>
        /// <param name="path"></param>
        /// <param name="option_createNew"></param>
        /// <returns></returns>
        public static RegistryKey OpenSubKey(RegistryKey root, string path, bool option_createNew = false)
        {
            RegistryKey pkey = null;
            try
            {
                // The one-argument OpenSubKey opens the key read-only; an access or other error is
                // treated like a missing key and yields null.
                pkey = root.OpenSubKey(path);
            }
            catch (Exception)
            {
                pkey = null;
            }

            // With option_createNew, a missing or unreadable key is created, or opened writable,
            // by CreateSubKey; without it, null comes back.
            if (pkey == null && option_createNew)
            {
                pkey = root.CreateSubKey(path);
            }

            // The returned key belongs to the caller, who must close it.
            return pkey;
        }
        /// <summary>
        /// 获得注册表的值
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object GetRegistryKeyValue(string keyPath, string name)
        {
            string rootKey;
            string subKey;
            ParseKeyPath(keyPath, out rootKey, out subKey);
            using (var root = GetRootKey(rootKey))
            {
                RegistryKey pkey = null;
                try
                {
                    // Opened read-only, so reading needs only read access to the
                    // key.
                    pkey = root.OpenSubKey(subKey, false);
                    if (pkey == null)
                    {
                        return null;
                    }

                    // GetValue gives null when the named value is absent, so a null result means
                    // either the key or the value is missing.
                    return pkey.GetValue(name);

                }
                finally
                {
                    if (pkey != null)
                    {
                        pkey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 设置注册表的值
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="valueKind"></param>
        /// <param name="option_createNew"></param>
        public static void SetRegistryKeyValue(string keyPath, string name, object value, RegistryValueKind valueKind, bool option_createNew = false)
        {
            string rootKey;
            string subKey;
            ParseKeyPath(keyPath, out rootKey, out subKey);
            using (var root = GetRootKey(rootKey))
            {
                RegistryKey pkey = null;
                try
                {
                    // Opened writable because SetValue needs write access.
                    pkey = root.OpenSubKey(subKey, true);
                    if (pkey == null)
                    {
                        // Without option_createNew, a missing key makes the whole call a silent
                        // no-op.
                        if (!option_createNew)
                        {
                            return;
                        }

                        pkey = root.CreateSubKey(subKey);
                    }

                    // valueKind decides the stored type, e.g. String from SetStringValue or DWord
                    // from SetDWordValue.
                    pkey.SetValue(name, value,valueKind);

                }
                finally
                {
                    if (pkey != null)
                    {
                        pkey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 删除目标键
        /// </summary>
        /// <param name="keyPath">目录路径</param>
        /// <param name="deleteSubKeyTree">是否删除子目录</param>
        public static void DeleteRegistryKey(string keyPath, bool deleteSubKeyTree = default(bool))
        {
            string rootKey;
            string subKey;
            ParseKeyPath(keyPath, out rootKey, out subKey);
            using (var root = GetRootKey(rootKey))
            {
                RegistryKey pkey = null;
                try
                {
                    if (deleteSubKeyTree)
                    {
                        // DeleteSubKeyTree removes the key and all of its children, and it does
                        // not throw when the key is absent.
                        root.DeleteSubKeyTree(subKey, false);
                    }
                    // After a tree delete, the key is already gone and this call does nothing.
                    // Called on its own, it removes only a key without subkeys and throws
                    // InvalidOperationException when subkeys exist.
                    root.DeleteSubKey(subKey, false);
                }
                finally
                {
                    if (pkey != null)
                    {
                        pkey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 删除目标键的指定值
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="valueName"></param>
        public static void DeleteRegistryKeyValue(string keyPath, string valueName)
        {
            string rootKey;
            string subKey;
            ParseKeyPath(keyPath, out rootKey, out subKey);
            using (var root = GetRootKey(rootKey))
            {
                RegistryKey pkey = null;
                try
                {
                    // A missing key means there is no value to delete, so the method returns
                    // without error.
                    pkey = root.OpenSubKey(subKey, true);
                    if (pkey == null)
                    {
                        return;
                    }

                    // Passing false makes a missing value a no-op instead of an exception.
                    pkey.DeleteValue(valueName, false);
                }
                finally
                {
                    if (pkey != null)
                    {
                        pkey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 获得字符串类型的注册表的值
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetStringValue(string keyPath, string name)
        {
            object vs = GetRegistryKeyValue(keyPath, name);
            // Any stored kind is turned into text, e.g. a DWORD of 5 comes back as "5".
            return vs == null ? null : Convert.ToString(vs);
        }

        /// <summary>
        /// 设置字符串类型的注册表的值
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void SetStringValue(string keyPath, string name, string value, bool option_createNew = false)
        {
            SetRegistryKeyValue(keyPath, name, value, RegistryValueKind.String, option_createNew);
        }

        /// <summary>
        /// 获得Dword类型的注册表的值
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Nullable<UInt32> GetDWordValue(string keyPath, string name)
        {
            object value = GetRegistryKeyValue(keyPath, name);
            // Convert.ToUInt32 turns the stored number, or a numeric string, into UInt32; null
            // still means the key or value is missing.
            return value == null ? null : (Nullable<UInt32>)Convert.ToUInt32(value);
        }

        /// <summary>
        /// 设置Dword类型的注册表的值
        /// </summary>
        /// <param name="keyPath"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void SetDWordValue(string keyPath, string name, UInt32 value, bool option_createNew = false)
        {
            SetRegistryKeyValue(keyPath, name, value, RegistryValueKind.DWord, option_createNew);
        }
    }
}
