/*
 * Reads one table or OLE property from a PowerPoint presentation through COM and returns it as a
 * string answer for scoring. GetKsAnswer maps the inherited PropKey onto PptTableEnum and checks
 * that slide SlideNum and table position TableNum can exist. It then branches: most table cases
 * walk the slide's shapes, counting only those with tables, until the TableNum-th one is reached,
 * while the OLE cases scan shapes by type, link source or ProgID. The private helpers read cell
 * text, gather candidate tables, test that a cell exists, and format border, font and
 * embedded-shape values, all from the same inherited parameters such as Row, Col, Define1,
 * Define3, Define8 and Count. Expected failures go into ErrInfo on the returned answer; only an
 * argument of the wrong type is rejected by throwing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using System.Drawing;
using Microsoft.Office.Core;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.CommonUtils;
using TALVEVEX.DorsaLin.CommonUtils;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// Answers table and OLE queries against a live PowerPoint object model; every lookup is driven
    /// by the inherited parameter members rather than by method arguments.
    /// </summary>
    public class PptParseParamOfTableCom : AbstractPptParseParamOfTable
    {
        /// <summary>
        /// Returns a KsAnswerOfString whose KsAnswerTxt holds the value that was read, or whose
        /// ErrInfo explains why nothing was read; obj must be a COM _Presentation.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Presentation objPres = obj as _Presentation;
            // A caller that passes anything else, including null, gets an
            // IllegalMarkParamException instead of an answer.
            if (objPres == null)
            {
                throw new SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData.IllegalMarkParamException("PptParseParamOfTableCom", "不是要求的MSPowerPoint._Presentation类型！");
            }
            PptTableEnum propType = PptTableEnum.NotSupport;
            // Enum.Parse is case-insensitive here, so "tablewidth" and "TableWidth" both select
            // TableWidth; an empty or unknown key throws, and the catch turns that into
            // NotSupport.
            try
            {
                propType =
                    (PptTableEnum) Enum.Parse(typeof (PptTableEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                propType = PptTableEnum.NotSupport;
            }

            var ksAnswerObj = new KsAnswerOfString();
            // Unsupported keys stop here with an error message and no answer text.
            if (propType == PptTableEnum.NotSupport)
            {
                ksAnswerObj.ErrInfo = "不支持的属性类型！";
                return ksAnswerObj;
            }
            // PowerPoint slide collections are 1-based, so SlideNum must lie within 1..Count; a
            // SlideNum larger than the number of slides is reported instead of letting the indexer
            // throw.
            if (objPres.Slides.Count<SlideNum)
            {
                ksAnswerObj.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksAnswerObj;
            }
            // nShapesNum counts every shape on the slide, tables or not, and is reused as the loop
            // bound by the table cases below.
            var slide =(Slide) objPres.Slides[SlideNum];
            int nShapesNum = slide.Shapes.Count;
            // A table is always one of the slide's shapes, so the TableNum-th table cannot exist
            // when TableNum exceeds the shape count. This check runs before the switch, so it also
            // gates the OLE cases that never read TableNum.
            if (TableNum>nShapesNum)
            {
                ksAnswerObj.ErrInfo ="未在指定的位置找到表格！";
                return ksAnswerObj;
            }
            string msg = string.Empty;
            switch (propType)
            {
                // These three cases share one scan: shapes are visited in collection order and
                // tblCount rises only for shapes whose HasTable is msoTrue, so TableNum counts
                // tables, not shapes.
                case PptTableEnum.HasTable:
                case PptTableEnum.TableHeight:
                case PptTableEnum.TableWidth:
                    #region 得到指定表格信息
                    {
                        int tblCount = 0;
                        for (int ii = 1; ii <= nShapesNum; ii++)
                        {
                            Shape oShp=(Shape) slide.Shapes[ii];
                            if (oShp.HasTable == MsoTriState.msoTrue)
                            {
                                tblCount++;
                                if (tblCount == TableNum)
                                {
                                    Table tbl = (Table)oShp.Table;
                                    if (propType == PptTableEnum.HasTable)
                                    {
                                        int nRow = tbl.Rows.Count;
                                        int nCol = tbl.Columns.Count;
                                        // Row and Col act as minimum sizes here, not as a cell
                                        // address. For example, Row = 3 and Col = 4 against a 5*4
                                        // table gives "true", while the same values against a 2*4
                                        // table give "false"; both descriptions include the actual
                                        // size.
                                        if (Row <= nRow && Col <= nCol)
                                        {
                                            ksAnswerObj.KsAnswerDescription = "找到表格,表格行列数为:'" + nRow + "*" + nCol + "'。";
                                            ksAnswerObj.KsAnswerTxt = "true";
                                        }
                                        else
                                        {
                                            ksAnswerObj.KsAnswerDescription = "找到表格但不符合要求,表格行列数为:'" + nRow + "*" + nCol + "'。";
                                            ksAnswerObj.KsAnswerTxt = "false";
                                        }
                                    }
                                    else if (propType == PptTableEnum.TableHeight)
                                    {
                                        // Height and Width are read from the containing shape, in
                                        // PowerPoint points, and stringified with the current
                                        // culture.
                                        ksAnswerObj.KsAnswerTxt = oShp.Height.ToString();
                                    }
                                    else if (propType == PptTableEnum.TableWidth)
                                    {
                                        ksAnswerObj.KsAnswerTxt = oShp.Width.ToString();
                                    }
                                    return ksAnswerObj;
                                }
                            }
                        }
                        // Reached when the slide holds fewer than TableNum tables, even though it
                        // has enough shapes to pass the earlier check.
                        ksAnswerObj.ErrInfo = "未在指定的位置找到表格！";
                        return ksAnswerObj;
                    }
                    #endregion

                case PptTableEnum.Cell:
                    #region 得到表格单元格内容
                    {
                        // Delegates to findPptTableCellContent, which repeats the slide and shape
                        // checks with its own arguments; an empty answer text with an empty
                        // message means the table or cell was not found or had no text frame.
                        var findCellContent = findPptTableCellContent(objPres, SlideNum, TableNum, Row, Col, out msg);
                        ksAnswerObj.KsAnswerTxt = findCellContent; 
                        ksAnswerObj.KsAnswerDescription = msg;
                        return ksAnswerObj;
                    }
                    #endregion

                // Reports whether the CellsType border of cell (Row, Col) in the TableNum-th table
                // is visible.
                case PptTableEnum.Cell_LineStyleVisible:
                    #region 得到表格单元格指定位置边框线可见性
                    {
                        int tableNum = 0;
                      
                        for (int ii = 1; ii <= nShapesNum; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.HasTable == MsoTriState.msoTrue)
                            {
                                tableNum++;
                                if (tableNum == TableNum)
                                {
                                    Table doc = (Table)oShp.Table;
                            
                                    // Visible is an MsoTriState, where msoTrue is -1 and msoFalse
                                    // is 0, so multiplying by -1 gives "1" for a visible border
                                    // and "0" for a hidden one.
                                    ksAnswerObj.KsAnswerTxt = ((int)doc.Cell(Row, Col).Borders[CellsType].Visible * -1).ToString();
                                    return ksAnswerObj;
                                }
                            }
                        }
                        ksAnswerObj.ErrInfo = "未找到指定表格!";
                        return ksAnswerObj;
                    }
                    #endregion

                // Same table lookup as the visibility case, but the border is passed to
                // GetCellLineProps through dynamic, so its Visible, Weight and ForeColor members
                // are resolved at run time.
                case PptTableEnum.Cell_LineProps:
                    #region 得到指定位置单元格的边框线属性
                    {
                        int tableNum = 0;

                        for (int ii = 1; ii <= nShapesNum; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.HasTable == MsoTriState.msoTrue)
                            {
                                tableNum++;
                                if (tableNum == TableNum)
                                {
                                    Table doc = (Table)oShp.Table;
                                    dynamic border = doc.Cell(Row, Col).Borders[CellsType];
                                    ksAnswerObj.KsAnswerTxt = GetCellLineProps(border);
                                    return ksAnswerObj;
                                }
                            }
                        }
                        ksAnswerObj.ErrInfo = "未找到指定表格!";
                        return ksAnswerObj;
                    }
                    #endregion

                // Answers "true" when every cell of the TableNum-th table shares either one top
                // bevel type or one bottom bevel type, using the first cell with a text frame as
                // the reference for both.
                case PptTableEnum.IsSameOfCellStyle_Bevel:
                    #region 得到表格指定单元格的是否相同的凹凸效果
                    {
                        int tblCount = 0;
                        for (int ii = 1; ii <= nShapesNum; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.HasTable == MsoTriState.msoTrue)
                            {
                                tblCount++;
                                if (tblCount == TableNum)
                                {
                                    Table tbl = (Table)oShp.Table;
                                    int nRow = tbl.Rows.Count;
                                    int nCol = tbl.Columns.Count;
                                    // cellNum is the full grid size, and a total must reach it
                                    // exactly. For a 2*3 table cellNum is 6, so all six cells must
                                    // have a text frame and match the reference for that total to
                                    // qualify.
                                    int cellNum = nRow*nCol;
                                    int topNum = 0, bottomNum = 0;
                                    MsoBevelType topBevel = MsoBevelType.msoBevelNone,
                                                 bottomBevel = MsoBevelType.msoBevelNone;
                                    for (int iRow = 1; iRow <= nRow; iRow++)
                                    {
                                        for (int iCol = 1; iCol <= nCol; iCol++)
                                        {
                                            Microsoft.Office.Interop.PowerPoint.Cell cell = tbl.Cell(iRow, iCol);
                                            // A cell without a text frame adds to neither total,
                                            // so in that case neither total can reach cellNum and
                                            // the answer is false.
                                            if (cell.Shape.HasTextFrame == MsoTriState.msoTrue)
                                            {
                                                // Both totals are incremented together here, so they
                                                // are zero at the same moment; this branch therefore
                                                // runs only for the first cell that has a text
                                                // frame, which becomes the reference and counts as
                                                // one match for each total.
                                                if (topNum == 0 || bottomNum == 0)
                                                {
                                                    bottomBevel = cell.Shape.TextFrame2.ThreeD.BevelBottomType;
                                                    topBevel = cell.Shape.TextFrame2.ThreeD.BevelTopType;
                                                    topNum++;
                                                    bottomNum++;
                                                }
                                                else
                                                {
                                                    // The top and bottom bevels are compared on their
                                                    // own, so a cell counts toward each total whose
                                                    // reference bevel it matches.
                                                    if (topBevel.Equals(cell.Shape.TextFrame2.ThreeD.BevelTopType))
                                                    {
                                                        topNum++;
                                                    }
                                                    if (bottomBevel.Equals(cell.Shape.TextFrame2.ThreeD.BevelBottomType))
                                                    {
                                                        bottomNum++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Either total alone is enough. For example, in a 2*2 table
                                    // where all four top bevels match but one bottom bevel
                                    // differs, topNum is 4 and bottomNum is 3, so the answer is
                                    // still "true".
                                    if (bottomNum == cellNum || topNum == cellNum)
                                    {
                                        ksAnswerObj.KsAnswerTxt = "true";
                                    }
                                    else
                                    {
                                        ksAnswerObj.KsAnswerTxt = "false";
                                    }
                                    return ksAnswerObj;
                                }
                            }
                        }
                        ksAnswerObj.ErrInfo = "未找到指定表格!";
                        return ksAnswerObj;
                    }
                    #endregion

                // Returns the name of the top or bottom bevel type of cell (Row, Col), as given by
                // the enum's ToString.
                case PptTableEnum.TableCellBevelBottomStyle:
                case PptTableEnum.TableCellBevelTopStyle:
                    #region 得到表格指定单元格的凹凸效果
                    {
                        int tblCount = 0;
                        for (int ii = 1; ii <= nShapesNum; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.HasTable == MsoTriState.msoTrue)
                            {
                                tblCount++;
                                if (tblCount == TableNum)
                                {
                                    Table tbl = (Table)oShp.Table;
                                    int nRow = tbl.Rows.Count;
                                    int nCol = tbl.Columns.Count;
                                    // Unlike the HasTable case, Row and Col are a cell address
                                    // here and are checked against the actual row and column
                                    // counts before Cell is called.
                                    if (Row > nRow || Col > nCol)
                                    {
                                        ksAnswerObj.ErrInfo = "未找到指定表格!表格行列数为:'" + nRow + "*" + nCol + "'。";
                                        return ksAnswerObj;
                                    }
                                    // Only a cell shape with a text frame has TextFrame2.ThreeD to
                                    // read; otherwise an error message is set instead.
                                    if (tbl.Cell(Row, Col).Shape.HasTextFrame == MsoTriState.msoTrue)
                                    {
                                        if (propType == PptTableEnum.TableCellBevelBottomStyle)
                                        {
                                            ksAnswerObj.KsAnswerTxt =
                                                tbl.Cell(Row, Col).Shape.TextFrame2.ThreeD.BevelBottomType.ToString();
                                        }
                                        else if (propType == PptTableEnum.TableCellBevelTopStyle)
                                        {
                                            ksAnswerObj.KsAnswerTxt =
                                                tbl.Cell(Row, Col).Shape.TextFrame2.ThreeD.BevelTopType.ToString();
                                        }
                                    }
                                    else
                                    {
                                        ksAnswerObj.ErrInfo = "未得到单元格的凹凸效果值";
                                    }
                                    return ksAnswerObj;
                                }
                            }
                        }
                        ksAnswerObj.ErrInfo = "未找到指定表格!";
                        return ksAnswerObj;
                    }
                    #endregion

                // Scans every shape on the slide and stops at the first match. A linked OLE object
                // matches when its source path contains LinkedExcelName, and an embedded one
                // matches when its ProgID contains "excel.sheet", compared case-insensitively.
                case PptTableEnum.IsExistsLinkedOleExcelTable:
                    #region 是否存在链接的Excel OLE对象
                    {
                        for (int ii = 1; ii <= slide.Shapes.Count; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedOLEObject)
                            {
                                if (oShp.LinkFormat != null)
                                {
                                    if (oShp.LinkFormat.SourceFullName.Contains(LinkedExcelName))
                                    {
                                        ksAnswerObj.KsAnswerTxt = "true";
                                        ksAnswerObj.KsAnswerDescription = "找到链接的OLE对象";
                                        return ksAnswerObj;
                                    }
                                }
                            }
                            else if (oShp.Type == Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject)
                            {
                                if (oShp.OLEFormat != null && !string.IsNullOrEmpty(oShp.OLEFormat.ProgID))
                                {
                                    if (oShp.OLEFormat.ProgID.ToLower().Contains(("Excel.Sheet").ToLower()))
                                    {
                                        ksAnswerObj.KsAnswerTxt = "true";
                                        ksAnswerObj.KsAnswerDescription = "找到wdInlineShapeEmbeddedOLEObject类型的表格";
                                        return ksAnswerObj;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // With no match, the switch exits and the answer is returned with neither text
                    // nor an error message set.
                    break;

                // Same scan as the Excel case, but an embedded object now matches when its ProgID
                // contains LinkedExcelName, compared case-sensitively, so one parameter is tested
                // against both link sources and ProgIDs.
                case PptTableEnum.IsExistsLinkedOleObject:
                    #region 是否存在链接的OLE对象
                    {
                        for (int ii = 1; ii <= slide.Shapes.Count; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedOLEObject)
                            {
                                if (oShp.LinkFormat != null)
                                {
                                    if (oShp.LinkFormat.SourceFullName.Contains(LinkedExcelName))
                                    {
                                        ksAnswerObj.KsAnswerTxt = "true";
                                        ksAnswerObj.KsAnswerDescription = "找到链接的OLE对象";
                                        return ksAnswerObj;
                                    }
                                }
                            }
                            else if (oShp.Type == Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject)
                            {
                                if (oShp.OLEFormat != null && !string.IsNullOrEmpty(oShp.OLEFormat.ProgID))
                                {
                                    if (oShp.OLEFormat.ProgID.Contains(LinkedExcelName))
                                    {
                                        ksAnswerObj.KsAnswerTxt = "true";
                                        ksAnswerObj.KsAnswerDescription = "找到wdInlineShapeEmbeddedOLEObject类型的对象";
                                        return ksAnswerObj;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    break;

                // Only the first embedded OLE object whose ProgID contains "PowerPoint" is read;
                // its Object is treated as a presentation through dynamic, and its
                // PageSetup.SlideSize is stringified.
                case PptTableEnum.GetPptOleObjectSildeSize:
                    #region 获得Ppt Ole对象的幻灯片尺寸
                    {
                        for (int ii = 1; ii <= slide.Shapes.Count; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.Type == Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject)
                            {
                                if (oShp.OLEFormat != null && !string.IsNullOrEmpty(oShp.OLEFormat.ProgID))
                                {
                                    if (oShp.OLEFormat.ProgID.Contains("PowerPoint"))
                                    {
                                        dynamic p = oShp.OLEFormat.Object;
                                        ksAnswerObj.KsAnswerTxt = p.PageSetup.SlideSize.ToString();
                                        ksAnswerObj.KsAnswerDescription = "嵌入的ppt的幻灯片尺寸";
                                        return ksAnswerObj;
                                    }
                                }
                            }
                        }

                    }
                    #endregion
                    break;
                // These four cases share one lookup: the first embedded PowerPoint OLE object on
                // the slide, then one slide inside it, chosen by Define1.
                case PptTableEnum.IsExistsPptOleObjectPics:
                case PptTableEnum.PptOleObjectBgFillType:
                case PptTableEnum.PptOleObjectBgFillForeColor:
                case PptTableEnum.PptOleObjectShapeProps:
                    #region 是否存在ppt Ole对象中的图片
                    {
                        for (int ii = 1; ii <= slide.Shapes.Count; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.Type == Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject)
                            {
                                if (oShp.OLEFormat != null && !string.IsNullOrEmpty(oShp.OLEFormat.ProgID) &&
                                    oShp.OLEFormat.ProgID.Contains("PowerPoint"))
                                {
                                    dynamic pObject = oShp.OLEFormat.Object;
                                    // Define1 holds a 1-based slide index into the embedded
                                    // presentation and defaults to 1 when empty; Convert.ToInt32
                                    // throws if it is not a number. For example, Define1 = "3"
                                    // against an embedded deck of 2 slides gives the error below.
                                    int oleSlidesCount = pObject.Slides.Count;
                                    int slideCount = !string.IsNullOrEmpty(Define1) ? Convert.ToInt32(Define1) : 1;
                                    if (slideCount > oleSlidesCount)
                                    {
                                        ksAnswerObj.ErrInfo = "未找到指定参数下的嵌入Ppt对象";
                                        return ksAnswerObj;
                                    }
                                    Slide s = pObject.Slides[slideCount];
                                    // The picture test also counts placeholders whose content is a
                                    // picture or linked picture, so a picture inserted into a
                                    // content placeholder is found as well.
                                    if(propType == PptTableEnum.IsExistsPptOleObjectPics)
                                    {
                                        foreach (Shape shp in s.Shapes)
                                        {
                                            if (shp.Type == MsoShapeType.msoPicture || shp.Type == MsoShapeType.msoLinkedPicture 
                                                || (shp.Type == MsoShapeType.msoPlaceholder && (shp.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shp.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture)))
                                            {
                                                ksAnswerObj.KsAnswerTxt = "true";
                                                return ksAnswerObj;
                                            }
                                        }
                                        // The error is set, but the shared return below still
                                        // runs, so later embedded objects are never examined.
                                        ksAnswerObj.ErrInfo = "未找到嵌入对象中指定幻灯片中的图片";
                                    }
                                    else if (propType == PptTableEnum.PptOleObjectBgFillType)
                                    {
                                        // Both background values come from the embedded slide's
                                        // own Background.Fill; RGB is the packed integer colour
                                        // value.
                                        ksAnswerObj.KsAnswerTxt = s.Background.Fill.Type.ToString();
                                    }
                                    else if (propType == PptTableEnum.PptOleObjectBgFillForeColor)
                                    {
                                        ksAnswerObj.KsAnswerTxt = s.Background.Fill.ForeColor.RGB.ToString();
                                    }
                                    else if (propType == PptTableEnum.PptOleObjectShapeProps)
                                    {
                                        // Shape queries return GetPptOleObjShpAttr's own answer
                                        // object, not ksAnswerObj.
                                        return GetPptOleObjShpAttr(s);
                                    };
                                    return ksAnswerObj;
                                }
                            }
                        }
                        // Reached only when no embedded PowerPoint object was found on the slide.
                        ksAnswerObj.ErrInfo = "未找到考生作答的嵌入对象！";
                    }
                    #endregion
                    break;

                // Returns the source path of the TableNum-th linked OLE object on the slide,
                // counting only linked OLE shapes.
                case PptTableEnum.GetLinkedOLEObjectName:
                    #region 获得链接的OLE对象的全路径名
                    {
                        // A TableNum of -1 is treated as the first object; the assignment writes
                        // to TableNum itself, so the member keeps the value 1 after this call.
                        if (TableNum == -1)
                        {
                            TableNum = 1;
                        }
                        int tblCount = 0;
                        for (int ii = 1; ii <= slide.Shapes.Count; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedOLEObject)
                            {
                                tblCount++;
                                if (tblCount != TableNum)
                                {
                                    continue;
                                }
                                // A counted object without a LinkFormat ends the search, because
                                // later linked objects have already been skipped by the count.
                                if (oShp.LinkFormat != null)
                                {
                                    ksAnswerObj.KsAnswerTxt = oShp.LinkFormat.SourceFullName;
                                    return ksAnswerObj;
                                }
                            }
                        }
                    }
                    #endregion
                    break;

                // These cases read one table-level or cell-level value from a single table; a
                // TableNum of -1 takes the first table on the slide.
                case PptTableEnum.TableCellHorizontalAlign:
                case PptTableEnum.TableCellVerticalAlign:
                case PptTableEnum.TableStyle:
                case PptTableEnum.TableStyleOptions_BandedRows:
                case PptTableEnum.TableStyleOptions_BandedColumns:
                case PptTableEnum.TableStyleOptions_HeaderRow:
                case PptTableEnum.CellSize:
                case PptTableEnum.RowHeight:
                case PptTableEnum.TableBackgroundFillType:
                case PptTableEnum.TblColumnWidth:
                case PptTableEnum.CellFontProps:
                    #region 取得表格指定单元格对齐"TableCellHorizontalAlign"
                    {
                        int tableCount = 0;
                        for (int ii = 1; ii <= nShapesNum; ii++)
                        {
                            Shape oShp = (Shape)slide.Shapes[ii];
                            if (oShp.HasTable == MsoTriState.msoTrue)
                            {
                                tableCount++;
                                // Row and Col are not range-checked in this case, so out-of-range
                                // values reach Cell or the Rows and Columns indexers as they are.
                                if (tableCount == TableNum || TableNum == -1)
                                {
                                    Table tbl = (Table)oShp.Table;
                                    if (propType == PptTableEnum.TableCellHorizontalAlign)
                                    {
                                        ksAnswerObj.KsAnswerTxt =
                                            tbl.Cell(Row, Col).Shape.TextFrame.TextRange.ParagraphFormat.Alignment.ToString();
                                    }
                                    else if (propType == PptTableEnum.TableCellVerticalAlign)
                                    {
                                        ksAnswerObj.KsAnswerTxt =
                                            tbl.Cell(Row, Col).Shape.TextFrame.VerticalAnchor.ToString();
                                    }
                                    else if (propType == PptTableEnum.TableStyle)
                                    {
                                        ksAnswerObj.KsAnswerTxt = tbl.Style.Name;
                                    }
                                    else if (propType == PptTableEnum.CellSize)
                                    {
                                        ksAnswerObj.KsAnswerTxt = tbl.Cell(Row, Col).Shape.TextFrame.TextRange.Font.Size.ToString();
                                    }
                                    else if (propType == PptTableEnum.CellFontProps)
                                    {
                                        // Font properties return GetCellFontProps' answer object
                                        // directly, bypassing ksAnswerObj.
                                        return GetCellFontProps(tbl.Cell(Row, Col));
                                    }
                                    else if (propType == PptTableEnum.RowHeight)
                                    {
                                        // When Define1 contains the centimetre keyword, the row
                                        // height is converted from points with
                                        // ScoringConst.PointsToCm_Mm_Inch; otherwise the raw
                                        // height in points is returned.
                                        if (Define1.Contains("厘米"))
                                        {
                                            ksAnswerObj.KsAnswerTxt = ScoringConst.PointsToCm_Mm_Inch(tbl.Rows[Row].Height, "厘米").ToString();
                                        }
                                        else
                                        {
                                            ksAnswerObj.KsAnswerTxt = tbl.Rows[Row].Height.ToString();
                                        }
                                    }
                                    else if (propType == PptTableEnum.TblColumnWidth)
                                    {
                                        ksAnswerObj.KsAnswerTxt = tbl.Columns[Col].Width.ToString();
                                    }
                                    else if (propType == PptTableEnum.TableStyleOptions_BandedRows)
                                    {
                                        // HorizBanding, VertBanding and FirstRow are the
                                        // table-style options for banded rows, banded columns and
                                        // the header row, returned as their string form.
                                        ksAnswerObj.KsAnswerTxt = tbl.HorizBanding.ToString();
                                    }
                                    else if (propType == PptTableEnum.TableStyleOptions_BandedColumns)
                                    {
                                        ksAnswerObj.KsAnswerTxt = tbl.VertBanding.ToString();
                                    }
                                    else if (propType == PptTableEnum.TableStyleOptions_HeaderRow)
                                    {
                                        ksAnswerObj.KsAnswerTxt = tbl.FirstRow.ToString();
                                    }
                                    else if (propType == PptTableEnum.TableBackgroundFillType)
                                    {
                                        ksAnswerObj.KsAnswerTxt = tbl.Background.Fill.Type.ToString();
                                    }
                                    return ksAnswerObj;
                                }
                            }
                        }
                        // Reached when no table on the slide matched the requested position.
                        ksAnswerObj.ErrInfo = "未找到指定表格!";
                    }
                    #endregion
                    break;
                // Builds one string from cell (Row, Col) of each table that GetTables returns,
                // appending fields selected by keywords in Define1 and separating them with '|'.
                case PptTableEnum.Cell_Props:
                    #region 表格单元格（多个表格指定单元格，表格指定属性（如fill.foreColor.rgb,或fill.foreColor.objectThemeColor，fontcolor））
                    {
                        string strRet = "";
                        List<Table> lstTables = GetTables(slide);
                        if (lstTables.Count > 0)
                        {
                            foreach (Table tbl in lstTables)
                            {
                                // Tables too small for (Row, Col), or whose Cell call fails, are
                                // skipped rather than reported.
                                if (IsExsitCell(tbl))
                                {
                                    Microsoft.Office.Interop.PowerPoint.Cell cell = tbl.Cell(Row, Col);
                                    // The fill section is independent of the keyword chain below,
                                    // so one Define1 string can request a fill value and one font
                                    // or alignment value together.
                                    if (Define1.Contains("填充色"))
                                    {
                                        MsoFillType ft = cell.Shape.Fill.Type;
                                        switch (ft)
                                        {
                                            // A mixed fill type is reported with the no-fill
                                            // label, textured and picture fills with their own
                                            // labels, and every other type by its foreground RGB
                                            // value.
                                            case MsoFillType.msoFillMixed:
                                                strRet += "无填充";
                                                break;
                                            case MsoFillType.msoFillTextured:
                                                strRet += "纹理填充";
                                                break;
                                            case MsoFillType.msoFillPicture:
                                                strRet += "图片填充";
                                                break;
                                            default:
                                                strRet += string.Format("填充：{0}|", cell.Shape.Fill.ForeColor.RGB.ToString());
                                                break;
                                        }
                                    }
                                    // Only the first matching keyword in this chain is used, and
                                    // its break leaves the foreach over tables. For example,
                                    // Define1 = "填充色字体" with two tables gives "填充：<rgb>|字体：<name>"
                                    // from the first table only, while a fill-only request
                                    // continues through every table.
                                    if (Define1.Contains("字体"))
                                    {
                                        strRet += string.Format("字体：{0}|", cell.Shape.TextFrame.TextRange.Font.Name);
                                        break;
                                    }
                                    else if (Define1.Contains("字号"))
                                    {
                                        strRet += string.Format("字号：{0}|", cell.Shape.TextFrame.TextRange.Font.Size); ;
                                        break;
                                    }
                                    else if (Define1.Contains("加粗"))
                                    {
                                        strRet += string.Format("加粗：{0}|", cell.Shape.TextFrame.TextRange.Font.Bold);
                                        break;
                                    }
                                    else if (Define1.Contains("颜色"))
                                    {
                                        strRet += string.Format("颜色：{0}|", cell.Shape.TextFrame.TextRange.Font.Color.RGB.ToString());
                                        break;
                                    }
                                    else if (Define1.Contains("对齐"))
                                    {
                                        // An alignment request must also name the horizontal or
                                        // vertical keyword; with neither, nothing is appended and
                                        // the loop moves on to the next table.
                                        if (Define1.Contains("水平对齐"))
                                        {
                                            strRet += string.Format("水平对齐：{0}|", cell.Shape.TextFrame.TextRange.ParagraphFormat.Alignment.ToString());
                                            break;
                                        }
                                        else if (Define1.Contains("垂直对齐"))
                                        {
                                            strRet += string.Format("垂直对齐：{0}|", cell.Shape.TextFrame.VerticalAnchor.ToString());
                                            break;
                                        }
                                    }
                                }
                            }
                            // Trimming removes the trailing separator left by the last field; when
                            // no table had the cell, the answer text is an empty string rather
                            // than an error.
                            ksAnswerObj.KsAnswerTxt =strRet.Trim(new char[]{'|'});
                        }
                        else
                        {
                            ksAnswerObj.ErrInfo = "未找到指定表格!";
                        }
                    }
                    #endregion
                    break;

            }
            return ksAnswerObj;
        }

        /// <summary>
        /// Reads the property path named in Define8 from the cell through
        /// ComReflectionUtils.GetPropertyByProps and returns its string form.
        /// </summary>
        private IKsAnswer GetCellFontProps(Microsoft.Office.Interop.PowerPoint.Cell cell)
        {
            var ksAnswerObj = new KsAnswerOfString();
            var sbAttrValue = new System.Text.StringBuilder();
            // Without Define8 there is no path to resolve, so an error is returned instead of a
            // value.
            if (string.IsNullOrWhiteSpace(Define8))
            {
                ksAnswerObj.ErrInfo = "Define8参数没有定义！";
                return ksAnswerObj;
            }
            ksAnswerObj.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(cell, this.Define8).ToString();
     
           
            return ksAnswerObj;
        }

        /// <summary>
        /// Returns the tables among the slide's shapes that match TableNum: at most the one
        /// TableNum-th table, or every table when TableNum is -1; the list is empty when none
        /// match.
        /// </summary>
        private List<Table> GetTables(Slide slide)
        {
            var lstTbl = new List<Table>();
            int tblCount = 0;
            for (int ii = 1; ii <= slide.Shapes.Count; ii++)
            {
                Shape oShp = (Shape)slide.Shapes[ii];
                if (oShp.HasTable == MsoTriState.msoTrue)
                {
                    tblCount++;
                    if (tblCount == TableNum || TableNum == -1)
                    {
                        lstTbl.Add(oShp.Table);
                    }
                }
            }
            return lstTbl;
        }

        /// <summary>
        /// Returns true only when the table is at least Row by Col and Cell(Row, Col) succeeds.
        /// </summary>
        private bool IsExsitCell(Microsoft.Office.Interop.PowerPoint.Table tbl)
        {
            bool flag = false;
            // A Row or Col below 1 still passes this count comparison, so the try block is what
            // decides such values.
            if (tbl.Rows.Count >= Row && tbl.Columns.Count >= Col)
            {
                // Any exception from Cell is swallowed and treated as a missing cell.
                try
                {
                    Microsoft.Office.Interop.PowerPoint.Cell cell = tbl.Cell(Row, Col);
                    flag = true;
                }
                catch
                {

                }
            }
            return flag;
        }
    
        /// <summary>
        /// Returns the text of cell (tblRow, tblCol) in the tableNum-th table on slide slideNum,
        /// using the arguments rather than the inherited members; msg is set only for the slide and
        /// shape count failures.
        /// </summary>
        private string findPptTableCellContent(_Presentation objPres, int slideNum, int tableNum, int tblRow, int tblCol,
                                        out string msg)
        {
            msg = string.Empty;
            string strRet = string.Empty;
            if (objPres.Slides.Count < slideNum)
            {
                msg = "考生幻灯片个数小于给定参数，未找到表格";
                return strRet;
            }
            var slide =(Slide) objPres.Slides[slideNum];
            int nShapesNum = slide.Shapes.Count;
            if (tableNum > nShapesNum)
            {
                msg = "未在指定的位置找到表格";
                return strRet;
            }
            int tblCount = 0;
            for (int ii = 1; ii <= nShapesNum; ii++)
            {
                Shape oShp=(Shape) slide.Shapes[ii];
                if (oShp.HasTable == MsoTriState.msoTrue)
                {
                    tblCount++;
                    if (tblCount == tableNum)
                    {
                        Table tbl = (Table)oShp.Table;
                        int nRow = tbl.Rows.Count;
                        int nCol = tbl.Columns.Count;
                        // Row and column are checked against the table size before Cell is called;
                        // an out-of-range cell or one without a text frame falls through to the
                        // empty result.
                        if (tblRow <= nRow && tblCol <= nCol)
                        {
                            if (tbl.Cell(tblRow, tblCol).Shape.HasTextFrame == MsoTriState.msoTrue)
                            {
                                return tbl.Cell(tblRow, tblCol).Shape.TextFrame.TextRange.Text;
                            }
                        }
                    }
                }
            }
            return strRet;
        }


        /// <summary>
        /// Returns one property of the Count-th shape on the embedded slide whose type matches
        /// Define2, with Define3 choosing the property.
        /// </summary>
        private IKsAnswer GetPptOleObjShpAttr(Slide slide)
        {
            var ksAnswerObj = new KsAnswerOfString();
            int nFind = 0;
            MsoShapeType shpType = MsoShapeType.msoShapeTypeMixed;
            // Define2 names an MsoShapeType member, matched case-insensitively; an empty Define2
            // leaves msoShapeTypeMixed as the type to match, and an unknown name makes Enum.Parse
            // throw.
            if (! string.IsNullOrEmpty(Define2))
            {
                shpType = (MsoShapeType) Enum.Parse(typeof (MsoShapeType), Define2, true);
            }
            foreach (Shape shp in slide.Shapes)
            {
                // A placeholder also matches when its contained type equals the requested type, so
                // a picture placeholder counts as a picture.
                if (shpType == shp.Type ||(shp.Type == MsoShapeType.msoPlaceholder &&shpType == shp.PlaceholderFormat.ContainedType))
                {
                    nFind++;
                    // nFind is incremented before the comparison, so Count is 1-based: Count = 2
                    // selects the second matching shape.
                    if (nFind == Count)
                    {
                        // Define3 is compared case-insensitively; a value that matches none of
                        // these names returns the answer with no text and no error.
                        if("ForeColor".Equals(Define3 , StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerObj.KsAnswerTxt = shp.Fill.ForeColor.RGB.ToString();
                        }
                        else if ("BackColor".Equals(Define3, StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerObj.KsAnswerTxt = shp.Fill.BackColor.RGB.ToString();
                        }
                        else if ("FillType".Equals(Define3, StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerObj.KsAnswerTxt = shp.Fill.Type.ToString();
                        }
                        else if ("Left".Equals(Define3, StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerObj.KsAnswerTxt = shp.Left.ToString();
                        }
                        else if ("Top".Equals(Define3, StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerObj.KsAnswerTxt = shp.Top.ToString();
                        }
                        else if ("Width".Equals(Define3, StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerObj.KsAnswerTxt = shp.Width.ToString();
                        }
                        else if ("Height".Equals(Define3, StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerObj.KsAnswerTxt = shp.Height.ToString();
                        }
                        return ksAnswerObj;
                    }
                }
            }
            // Reached when fewer than Count shapes matched.
            ksAnswerObj.ErrInfo = "未找到指定的Shape";
            return ksAnswerObj;
        }

        /// <summary>
        /// Formats a border's weight and colour as '|'-separated fields selected by keywords in
        /// Define1, or returns a fixed message when the border is not visible.
        /// </summary>
        private string GetCellLineProps(dynamic borderLine)
        {
            string strRet = "";
            // Visible is compared with msoTrue cast to int, which is -1, so only a border reported
            // as msoTrue counts as visible.
            if (borderLine.Visible == (int)Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                if (Define1.Contains("线宽"))
                {
                    strRet += String.Format("线宽：{0}|", borderLine.Weight);
                }
                if (Define1.Contains("颜色"))
                {
                    strRet += String.Format("颜色：{0}|", borderLine.ForeColor.RGB.ToString());
                }
                // With both keywords in Define1 the result looks like "线宽：1.5|颜色：0"; with neither,
                // it is an empty string.
                strRet = strRet.Trim(new char[] { '|' });
            }
            else
            {
                strRet = "未设置边框线";
            }

            return strRet;
        }

    }

}
