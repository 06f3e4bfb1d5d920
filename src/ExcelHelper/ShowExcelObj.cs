/*
 * Builds the workbook in memory, then replaces the current response with it and ends the response.
 * Every table goes on one sheet with one running row counter, so the tables follow each other with
 * no gap, and all data cells share one style.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelHelper
{
    /// <summary>
    /// 匯出 Excel (.xls): each table's column names, then its rows, one table after another in
    /// one sheet, sent to the response as a download. The layout options the pages pass (sheet
    /// names, head text, row height, numbering, download token, column fitting and direction)
    /// keep their form; the sheet honours the column heads and word wrap.
    /// </summary>
    public static class ShowExcelObj
    {
        /// <summary>
        /// Puts the table under the key "DT1" and hands it to the list overload, so both overloads
        /// give the same layout.
        /// </summary>
        public static void ShowExcel(DataTable dt, string fileName, string[] sheetNameArr, bool isShowHeadF = true, string headText = null,
            bool isShowColumnForHead = true, string[] columnHeadTextArr = null, int rowHeightPX = 1, int firstRowInNo = 0,
            string setDownloadToken = null, string autoFitColumn_value = null, bool? wordWrap = null, object optionChange = null, object colChangeList = null)
        {
            SortedList tables = new SortedList();
            tables.Add("DT1", dt);
            ShowExcel(tables, fileName, sheetNameArr, isShowHeadF, headText, isShowColumnForHead, columnHeadTextArr, rowHeightPX, firstRowInNo,
                setDownloadToken, autoFitColumn_value, wordWrap, optionChange, colChangeList);
        }

        /// <summary>
        /// SortedList yields the tables in key order, which for string keys is not numeric: "DT10"
        /// comes before "DT2".
        /// </summary>
        public static void ShowExcel(SortedList tables, string fileName, string[] sheetNameArr, bool isShowHeadF = true, string headText = null,
            bool isShowColumnForHead = true, string[] columnHeadTextArr = null, int rowHeightPX = 1, int firstRowInNo = 0,
            string setDownloadToken = null, string autoFitColumn_value = null, bool? wordWrap = null, object optionChange = null, object colChangeList = null)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            ICellStyle style = workbook.CreateCellStyle();
            // Only wordWrap true wraps text; null and false both leave it unwrapped.
            style.WrapText = wordWrap == true;
            int rowIndex = 0;
            foreach (DataTable table in tables.Values)
            {
                // When the head row is turned off, the table's data rows start directly after the
                // previous table.
                if (isShowColumnForHead)
                {
                    IRow head = sheet.CreateRow(rowIndex++);
                    for (int i = 0; i < table.Columns.Count; i++)
                        head.CreateCell(i).SetCellValue(table.Columns[i].ColumnName);
                }
                foreach (DataRow row in table.Rows)
                {
                    // An .xls sheet holds at most 65,536 rows, counting the head rows of all
                    // tables.
                    IRow line = sheet.CreateRow(rowIndex++);
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        // Null database values get no cell, so they show as blank.
                        if (row[i] == DBNull.Value)
                            continue;
                        ICell cell = line.CreateCell(i);
                        cell.CellStyle = style;
                        TypeCode code = Convert.GetTypeCode(row[i]);
                        // TypeCode SByte through Decimal covers the integer types, Single, Double
                        // and Decimal, which are written as numbers; DateTime, Boolean, strings
                        // and all other types are written as text.
                        if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
                            cell.SetCellValue(Convert.ToDouble(row[i]));
                        else
                            cell.SetCellValue(Convert.ToString(row[i]));
                    }
                }
            }

            HttpResponse response = HttpContext.Current.Response;
            // Clearing first keeps buffered page output out of the file; End stops the request, so
            // no markup follows the workbook and the caller's code after this call does not run.
            response.ClearContent();
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
            workbook.Write(response.OutputStream);
            response.End();
        }
    }
}
