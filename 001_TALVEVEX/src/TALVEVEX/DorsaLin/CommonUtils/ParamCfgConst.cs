/*
 * Reads numeric marking limits from app settings through ScoringConst, falling back to built-in
 * defaults, and formats the file size limits for messages.
 */
namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 评分参数配置，取自ScoringApp.config，未配置时取默认值
    /// </summary>
    public class ParamCfgConst
    {
        public static double GetMsOfficeWordFileSize()
        {
            return GetDouble("MsOfficeWordFileSize", 10);
        }

        public static double GetMsOfficeExcelFileSize()
        {
            return GetDouble("MsOfficeExcelFileSize", 10);
        }

        public static double GetMsOfficePptFileSize()
        {
            return GetDouble("MsOfficePptFileSize", 20);
        }

        /// <summary>
        /// 评分描述中保留的最大字符数
        /// </summary>
        public static int GetScoringDescCharSize()
        {
            // The double is truncated, so a setting of 150.9 gives 150.
            return (int)GetDouble("ScoringDescCharSize", 200);
        }

        public static string GetFileSizeLimitInfo()
        {
            // With no settings this reads Word:10M,Excel:10M,PowerPoint:20M.
            return string.Format("Word:{0}M,Excel:{1}M,PowerPoint:{2}M", GetMsOfficeWordFileSize(), GetMsOfficeExcelFileSize(), GetMsOfficePptFileSize());
        }

        public static string GetAppSettingValue(string key)
        {
            return ScoringConst.GetAppSettingValue(key);
        }

        private static double GetDouble(string key, double defaultValue)
        {
            // A setting that is missing, non-numeric, zero or negative gives the default, so a
            // Word size of 0 still yields 10.
            return double.TryParse(GetAppSettingValue(key), out double value) && value > 0 ? value : defaultValue;
        }
    }
}
