/*
 * Finds a chart in a Word document and picks out one of its parts through the Word COM object
 * model. GetChart numbers inline charts first and floating charts after them. GetChartObject
 * chooses a chart part by the label found in Define1. GetAxisTitle writes axis title text into a
 * shared StringBuilder.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.MsOffice;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    public partial class WordParseParamOfChartCom : AbstractWordParseParamOfChart
    {
        private void GetAxisTitle(StringBuilder sb, Chart chart, int axisType, XlAxisGroup ag)
        {
            Axis aX = (Axis)chart.Axes(axisType, ag);
            if (aX.HasTitle)
            {
                // Each entry ends with a semicolon and spaces, so titles of several axes can be
                // added to the same builder.
                string log = String.Format("XlAxisType={0} XlAxisGroup={1} AxisTitle={2};   ", axisType.ToString(), ag.ToString(), aX.AxisTitle.Text);
                sb.Append(log);
            }
        }
        /// <summary>
        /// 取文档中第chartNum个图表，先数内嵌图表，再接着数浮动图表；没有时返回null
        /// </summary>
        private Chart GetChart(_Document doc, int chartNum)
        {
            int chartCount = 0;
            foreach (dynamic inlineShape in doc.InlineShapes)
            {
                // Because && short-circuits, chartCount only grows for charts, and counting starts
                // at 1; with two inline charts, chartNum 3 gives the first floating chart.
                if ((WdInlineShapeType)inlineShape.Type == WdInlineShapeType.wdInlineShapeChart && ++chartCount == chartNum)
                {
                    return inlineShape.Chart;
                }
            }
            foreach (dynamic shape in doc.Shapes)
            {
                if ((MsoShapeType)shape.Type == MsoShapeType.msoChart && ++chartCount == chartNum)
                {
                    return shape.Chart;
                }
            }
            return null;
        }
        private object GetChartObject(Chart chartObj, ref string type)
        {
            object ctrl = null;
            // The first label that matches wins; if none matches, null is returned and type keeps
            // the caller's value.
            if (Define1.Contains("绘图区："))
            {
                ctrl = chartObj.PlotArea;
                type = "绘图区";
            }
            else if (Define1.Contains("背景墙："))
            {
                ctrl = chartObj.BackWall;
                type = "背景墙";
            }
            else if (Define1.Contains("图表区："))
            {
                // type is not set here, so the caller's value stays.
                ctrl = chartObj.ChartArea;
            }
            else if (Define1.Contains("系列："))
            {
                ctrl = chartObj.SeriesCollection(SeriesIndex);
            }
            else if (Define1.Contains("数据点："))
            {
                ctrl = chartObj.SeriesCollection(SeriesIndex).Points(SeriesIndex);
            }
            else if (Define1.Contains("数据标签："))
            {
                ctrl = chartObj.SeriesCollection(SeriesIndex).Points(SeriesIndex).DataLabel;
            }
            return ctrl;
        }
    }
}
