/*
 * Shuts down Word and PowerPoint automation sessions. Each method first closes the open document
 * or presentation, then quits the application. The two steps sit in separate try blocks, so a
 * failure while closing still lets Quit run. Exceptions are written to the console instead of
 * being passed back to the caller.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.Log;

namespace TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon
{
    public class MsOfficeObjMng
    {
        private static ILogger log = LoggerClient.GetLogger("QuestOfOffice");
        /// <summary>
        /// 关闭word对象
        /// </summary>
        /// <param name="word"></param>
        /// <param name="doc"></param>
        public static void CloseWord(Microsoft.Office.Interop.Word._Application word, _Document doc)
        {
            // Type.Missing fills the optional COM arguments, so they keep their default behaviour.
            object o_Missing = Type.Missing;
            // wdDoNotSaveChanges is passed to Quit so that Word discards unsaved changes instead
            // of saving them.
            object o_saveOption = WdSaveOptions.wdDoNotSaveChanges;

            try
            {
                if (doc != null)
                {
                    _Document temp = doc;
                    // Passing false for SaveChanges closes the document without keeping any edits.
                    object o_saveChanges = false;
                    temp.Close(ref o_saveChanges, ref o_Missing, ref o_Missing);

                    doc = null;

                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("关闭失败=========" + e.Message);
            }

            try
            {
                // word is not tested for null. A null value throws here and is caught and printed
                // like any other Quit failure.
                word.Quit(ref o_saveOption, ref o_Missing, ref o_Missing);
                word = null;
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Word退出失败=========" + e.Message);
            }
        }

        public static void ClosePpt(Microsoft.Office.Interop.PowerPoint._Application objApp, _Presentation objPres)
        {
            try
            {
                if (objPres != null)
                {
                    objPres.Close();
                    objPres = null;
                }
            }
            catch
            {
                Console.WriteLine("关闭Presentation失败！");
            }

            try
            {
                // Runs even if closing the presentation threw, because it has its own try block.
                objApp.Quit();
                objApp = null;
            }
            catch
            {
                Console.WriteLine("退出Application失败！");
            }
        }
    }
}
