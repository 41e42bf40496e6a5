/*
 * Finds an installed office suite through the registry and adjusts its settings.
 * GetOfficeCurrentVersion reads the per-user Version string and maps its major number to
 * KSOfficeVersion. GetOffice turns an app type and version into a COM ProgID, follows it to a
 * CLSID, and reads the LocalServer32 command line to get the executable path. UpdateMisc builds on
 * GetOffice to find ksomisc.exe beside that executable and runs it three times through
 * ProcessHelper.Execute, with switches taken from the enums' Description text. ResetRecentFiles
 * rewrites an app's recent-files list so it holds every matching document under a folder.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using System.IO;

namespace SYNETOR.QB.FileOperationItem.Mark.CommonUtils
{
    public class WpsOfficeUtils
    {
        //Word
        //64位：
        //HKEY_CLASSES_ROOT\CLSID\{2F15C689-FA88-4e6d-AF8E-16907DDA197E}\LocalServer32
        //手动：C:\Program Files (x86)\Kingsoft\WPS Office\9.1.0.4694\office6\wps.exe

        //32位：
        //HKEY_CLASSES_ROOT\CLSID\{2F15C689-FA88-4e6d-AF8E-16907DDA197E}\LocalServer32
        //手动：C:\Program Files\Kingsoft\WPS Office\9.1.0.4694\office6\wps.exe
        public static string VersionRegPath = @"Software\Kingsoft\Office\6.0\Common";

        /// <summary>
        /// 获取对应Office版本的COM ProgID
        /// </summary>
        /// <param name="appType"></param>
        /// <returns></returns>
        private static string GetProgID(OfficeAppType appType)
        {
            // Maps the app type to its ProgID base, which GetOffice extends with a version, e.g.
            // KWPS.Application.9; Outlook and Access yield an empty string.
            string progId = string.Empty;
            switch (appType)
            {
                case OfficeAppType.Word:
                    progId = "KWPS.Application";
                    break;
                case OfficeAppType.Excel:
                    progId = "KET.Application";
                    break;
                case OfficeAppType.PowerPoint:
                    progId = "KWPP.Application";
                    break;
            }
            return progId;
        }

        private static string VersionToString(KSOfficeVersion appVersion)
        {
            var verString = "";

            // Both WPS2013 and WPS2019 map to 9; any other version gives an empty string.
            if (appVersion == KSOfficeVersion.WPS2013 || appVersion == KSOfficeVersion.WPS2019)
            {
                verString = "9";
            }

            return verString;
        }

        private static string TypeToString(OfficeAppType appType)
        {
            var verString = string.Empty;

            // Name of the per-app registry subkey, e.g. Excel uses et; other types fall back to
            // the enum name.
            switch (appType)
            {
                case OfficeAppType.Word:
                    return "wps";
                case OfficeAppType.Excel:
                    return "et";
                case OfficeAppType.PowerPoint:
                    return "wpp";
                default:
                    return appType.ToString();
            }
        }

        private static string SearchFileExtension(OfficeAppType appType)
        {
            string verString = string.Empty;

            // The patterns are joined by '|' so that ResetRecentFiles can split them; Excel, for
            // example, gives three patterns.
            switch (appType)
            {
                case OfficeAppType.Word:
                    return "*.wps|*.doc|*.docx";
                case OfficeAppType.Excel:
                    return "*.et|*.xls|*.xlsx";
                case OfficeAppType.PowerPoint:
                    return "*.dps|*.ppt|*.pptx";
                default:
                    return "*." + appType.ToString();
            }
        }

        private static KSOfficeVersion StringToVersion(string strVersion)
        {
            var ksoVersion = KSOfficeVersion.Unknown;

            // Only major versions 9 and 11 are known; anything else, such as 8, is Unknown.
            switch (strVersion)
            {
                case "9":
                    ksoVersion = KSOfficeVersion.WPS2013;
                    break;
                case "11":
                    ksoVersion = KSOfficeVersion.WPS2019;
                    break;
            }
            return ksoVersion;
        }

        /// <summary>
        /// 获取KIngsoft Office当前使用的版本
        /// </summary>
        /// <param name="version">返回详细版本</param>
        /// <returns></returns>
        public static KSOfficeVersion GetOfficeCurrentVersion(out string version)
        {
            version = "";

            // Opened read-only under HKEY_CURRENT_USER; a missing or unreadable key gives
            // NoVersion.
            RegistryKey key = WinRegistry.OpenSubKey(Registry.CurrentUser, VersionRegPath, false);

            // 获取失败
            if (key == null)
            {
                return KSOfficeVersion.NoVersion;
            }

            string version_keyvalue = key.GetValue("Version") as string;
            version = version_keyvalue;

            // 如果获取已经返回
            if (String.IsNullOrEmpty(version_keyvalue) == false)
            {
                version_keyvalue = version_keyvalue.Trim();
                // 8.4.0-beta1
                // 8.4.0-beta2
                // 8.5.0.0
                int firstDotIndex = version_keyvalue.IndexOf('.');
                string versionString = version_keyvalue.Substring(0, firstDotIndex);

                return StringToVersion(versionString);
            }
            else
            {
                return KSOfficeVersion.Unknown;
            }
        }

        /// <summary>
        /// 获取指定应用版本的路径
        /// </summary>
        /// <param name="appType">Office应用类型</param>
        /// <param name="appVersion">Office应用具体版本</param>
        /// <param name="appPath">Office应用路径</param>
        public static void GetOffice(OfficeAppType appType, KSOfficeVersion appVersion, out string appPath)
        {
            appPath = string.Empty;

            // Only Unknown returns early; in every case appPath stays empty whenever a lookup
            // below fails.
            if (appVersion == KSOfficeVersion.Unknown)
            {
                return;
            }

            string serverPath = @"CLSID\{0}\LocalServer32";

            var verString = VersionToString(appVersion);

            var progId = GetProgID(appType) + "." + verString;

            var Path = progId + @"\CLSID";

            RegistryKey root = Registry.ClassesRoot;

            // The ProgID's CLSID subkey holds the class GUID as its default value; without that
            // subkey no path is found.
            RegistryKey key = WinRegistry.OpenSubKey(root, Path, false);

            if (key == null)
            {
                return;
            }

            var guid = key.GetValue("") as string;
            if (!String.IsNullOrEmpty(guid))
            {
                guid = guid.Trim();
                // The stored GUID replaces {0} unchanged, so any braces come from the registry
                // value.
                Path = String.Format(serverPath, guid);
                key = WinRegistry.OpenSubKey(root, Path, false);
                if (key != null)
                {
                    var value = key.GetValue("") as string;
                    if (!String.IsNullOrEmpty(value))
                    {
                        value = value.Trim();

                        //"C:\Program Files (x86)\Kingsoft\WPS Office\9.1.0.4571\office6\wps.exe" /Embedding

                        //in the end the exe file path should be "C:\\Program Files (x86)\\Kingsoft\\WPS Office\\9.1.0.4571\\office6\\wps.exe"
                        var exeFilePath = value.Split('/')[0].Trim().Trim('"');
                        // FullName gives an absolute path for the text taken from the command
                        // line.
                        FileInfo fi = new FileInfo(exeFilePath);
                        if (fi != null)
                        {
                            appPath = fi.FullName;
                        }
                        else
                        {
                            appPath = exeFilePath;
                        }
                    }
                }
            }
        }


        public static void ResetRecentFiles(string docPath, OfficeAppType type)
        {
            var typeString = TypeToString(type);

            // Clears the whole RecentFiles tree for this app first, so that old entries beyond the
            // new count do not survive.
            WinRegistry.DeleteRegistryKey(@"HKEY_CURRENT_USER\Software\Kingsoft\Office\6.0\" + typeString + @"\RecentFiles",true);
            // Each pattern is searched recursively under docPath and the results are concatenated;
            // a missing folder makes Directory.GetFiles throw.
            var allFiles = SearchFileExtension(type).Split('|').SelectMany(x => Directory.GetFiles(docPath, x, SearchOption.AllDirectories)).ToArray();
            if (allFiles.Length > 0)
            {
                // count is the number of files found (3 files gives 3), and maximum is fixed at
                // 100; the key must be created because it was just deleted.
                WinRegistry.SetStringValue(@"HKEY_CURRENT_USER\Software\Kingsoft\Office\6.0\" + typeString + @"\RecentFiles","count",allFiles.Length.ToString(),true);
                WinRegistry.SetStringValue(@"HKEY_CURRENT_USER\Software\Kingsoft\Office\6.0\" + typeString + @"\RecentFiles","maximum","100",true);
                var i = 0;
                Array.ForEach(allFiles, x =>
                    {
                        // i starts at 0 and is pre-incremented, so entries are numbered from 1
                        // up to the file total held in count.
                        var path = @"HKEY_CURRENT_USER\Software\Kingsoft\Office\6.0\" + typeString + @"\RecentFiles\" +(++i);
                        WinRegistry.SetStringValue(path,"path",x,true);
                        WinRegistry.SetStringValue(path, "readonly", "0",true);

                        // Only Word entries also get position fields and a timestamp in the
                        // sortable s format, yyyy-MM-ddTHH:mm:ss.
                        if (type == OfficeAppType.Word)
                        {
                            WinRegistry.SetStringValue(path, "EditPosition", string.Empty,true);
                            WinRegistry.SetStringValue(path, "Position", "0",true);
                            WinRegistry.SetStringValue(path, "Datetime", DateTime.Now.ToString("s"),true);
                        }
                    });
            }
        }

        public static void TryUpdateMSOMisc(KSOfficeVersion ksoVersion)
        {
            try
            {
                 // Passes -uncompatiblemso, -unassomso and -saveas_kso. Any failure, including a
                 // missing install or tool, is swallowed, so callers get no sign of whether the
                 // settings changed.
                 UpdateMisc(ksoVersion, KSOfficeMiscCompatibleMSO.UnCompatible, KSOfficeMiscAssoMSO.UnAssoMSO, KSOfficeMiscSaveAs.KSO);
            }
            catch
            {
            }
        }

        public static void UpdateKSOMisc(KSOfficeVersion ksoVersion)
        {
            // Unlike TryUpdateMSOMisc, errors reach the caller; this variant passes -assomso and
            // -saveas_mso.
            UpdateMisc(ksoVersion,KSOfficeMiscCompatibleMSO.UnCompatible,KSOfficeMiscAssoMSO.AssoMSO,KSOfficeMiscSaveAs.MSO);
        }

        private static void UpdateMisc(KSOfficeVersion ksoVersion, KSOfficeMiscCompatibleMSO compatible, KSOfficeMiscAssoMSO asseoMso, KSOfficeMiscSaveAs saveas)
        {
            var ksoPath = "";
            // The suite is located through the Word app's registration, and the tool is expected
            // in the same folder.
            GetOffice(OfficeAppType.Word, ksoVersion, out ksoPath);
            if (string.IsNullOrEmpty(ksoPath))
            {
                throw new Exception("未找到指定版本的WPS:" + EnumExtensions.GetDescription(ksoVersion));
            }

            var ksoMiscPath = Path.Combine(Path.GetDirectoryName(ksoPath), "ksomisc.exe");
            if (!File.Exists(ksoMiscPath))
            {
                throw new Exception("WPS配置工具未找到：" + ksoMiscPath);
            }            
            
            //1先设定默认兼容MSO选项
            var returns = ProcessHelper.Execute(ksoMiscPath, EnumExtensions.GetDescription(compatible));
            // A non-zero exit stops the remaining steps and throws, with the tool's error output
            // as the message.
            if (!returns.Success)
            {
                throw new Exception(returns.Info);
            }

            // The second step sets file association from asseoMso.
            returns = ProcessHelper.Execute(ksoMiscPath, EnumExtensions.GetDescription(asseoMso));
            if (!returns.Success)
            {
                throw new Exception(returns.Info);
            }

            //3保存为指定格式的兼容模式
            returns = ProcessHelper.Execute(ksoMiscPath, EnumExtensions.GetDescription(saveas));
            // The third step sets the default save format.
            if (!returns.Success)
            {
                throw new Exception(returns.Info);
            }
        }

        /// <summary>
        /// The Description strings are the command-line switches that UpdateMisc passes, so editing
        /// them changes the tool's arguments.
        /// </summary>
        public enum KSOfficeMiscSaveAs:int
        {
            [Description("-saveas_mso")]
            MSO = 0,
            [Description("-saveas_kso")]
            KSO = 1
        }

        public enum KSOfficeMiscAssoMSO : int
        {
            [Description("-assomso")]
            AssoMSO = 0,
            [Description("-unassomso")]
            UnAssoMSO = 1
        }

        /// <summary>
        /// Both callers in this class pass UnCompatible.
        /// </summary>
        public enum KSOfficeMiscCompatibleMSO : int
        {
            [Description("-compatiblemso")]
            DefaultMSO = 0,
            [Description("-compatiblemso2003")]
            MSO2003 = 1,
            [Description("-compatiblemso2007")]
            MSO2007 = 2,
            [Description("-compatiblemso2010")]
            MSO2010 = 3,
            [Description("-uncompatiblemso")]
            UnCompatible = 4
        }
        /// <summary>
        /// 获取Office应用类型
        /// </summary>
        public enum OfficeAppType
        {
            Word,
            Excel,
            Outlook,
            Access,
            PowerPoint
        }

        /// <summary>
        /// 获取Office版本信息
        /// </summary>
        public enum KSOfficeVersion : int
        {
            /// <summary>
            /// The Description text appears in UpdateMisc's not-found message through
            /// GetDescription.
            /// </summary>
            [Description("NoVersion")]
            NoVersion = 0,
            [Description("未知版本")]
            Unknown = 1,
            [Description("WPS2013")]
            WPS2013 = 2,
            [Description("WPS2019")]
            WPS2019 = 3,
            [Description("任意版本")]
            AnyOffice = 4
        }
    }
}
