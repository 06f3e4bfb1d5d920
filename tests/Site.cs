using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using DB.tsbReportsF.DAT;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tsbReports.Tests
{
    /// <summary>
    /// The running site (test.sh serves it on 127.0.0.1:8090) and the database behind it.
    /// </summary>
    public static class Site
    {
        public static readonly int Year = DateTime.Now.Year - 1911;

        /// <summary>
        /// Plan codes of this year's version (two business plans, a work plan with two branch
        /// plans) and of last year's, outlay codes, two departments and two cities.
        /// </summary>
        public const string Codes = @"
insert into codPlanCode values ({Y},'51','菸害防制計畫',1,null),({Y},'5101','菸害教育',2,'51'),({Y},'510101','戒菸教育',3,'5101'),
 ({Y},'510102','無菸環境',3,'5101'),({Y},'52','衛生保健計畫',1,null),({Y},'5201','癌症防治',2,'52'),({Y},'520101','癌症篩檢',3,'5201'),
 ({Y}-1,'59','舊計畫',1,null);
insert into codOutlayCode values ({Y},'41','獎補助費',1),({Y},'42','業務費',1),({Y}-1,'49','舊用途',1);
insert into codDepartName values ('D1','企劃組'),('D2','衛教組');
insert into tsbCity values ('01','臺北市'),('02','新北市');";

        /// <summary>
        /// Empties every table, then runs the statements: {Y} is this ROC year, {G} this year AD.
        /// </summary>
        public static void Data(string sql)
        {
            DBHelper.Query("truncate tsbShareOrg, tsbDecide, tsbExch, tsbEstimate, tsbApply, codPlanCode, codOutlayCode, codDepartName, tsbCity;"
                + sql.Replace("{Y}", Year.ToString()).Replace("{G}", DateTime.Now.Year.ToString()));
        }

        /// <summary>
        /// One browser for all tests: its cookies keep the session.
        /// </summary>
        public static readonly HttpClient Client = new HttpClient();

        public static string Url(string page)
        {
            return "http://127.0.0.1:8090/" + page + "/Default.aspx";
        }

        /// <summary>
        /// Opens the page as a user, then posts its form back with the fields ("name=value", a
        /// later one replacing an earlier one) and the export button.
        /// </summary>
        public static HttpResponseMessage Post(string page, params string[] fields)
        {
            string html = Client.GetStringAsync(Url(page)).Result;
            var form = Regex.Matches(html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            foreach (string field in fields)
                form[field.Split('=')[0]] = field.Substring(field.IndexOf('=') + 1);
            form["btnExport"] = "匯出";
            return Client.PostAsync(Url(page), new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>
        /// Presses the export button and reads the .xls that comes back, checking its file name.
        /// </summary>
        public static ISheet Export(string page, string fileName, params string[] fields)
        {
            var response = Post(page, fields);
            Assert.Equal("attachment; filename=" + fileName, response.Content.Headers.GetValues("Content-Disposition").Single());
            return new HSSFWorkbook(response.Content.ReadAsStreamAsync().Result).GetSheetAt(0);
        }

        /// <summary>
        /// The text of a cell, found by its row and its column's head in row 0.
        /// </summary>
        public static string Cell(this ISheet sheet, int row, string column)
        {
            int index = sheet.GetRow(0).Cells.First(c => c.StringCellValue == column).ColumnIndex;
            ICell cell = sheet.GetRow(row) == null ? null : sheet.GetRow(row).GetCell(index);
            return cell == null ? "" : cell.ToString();
        }

        /// <summary>
        /// The texts of a column from row 1 down to the last row.
        /// </summary>
        public static List<string> Column(this ISheet sheet, string column)
        {
            return Enumerable.Range(1, sheet.LastRowNum).Select(row => sheet.Cell(row, column)).ToList();
        }
    }
}
