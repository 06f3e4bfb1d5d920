/*
 * Checks the two grant-and-commission exports against four applications: three in audit state '2',
 * and 丁醫院 in state '1', which never shows up. Each test loads its rows with Site.Data, posts the
 * page through Site.Export and reads the sheet back by column heading; Column index i matches Cell
 * row i + 1.
 */
using Xunit;

namespace tsbReports.Tests
{
    /// <summary>
    /// FrmReport07 and FrmReport07F: the year's grants and commissions of one audit-office state.
    /// </summary>
    public class Report07Tests
    {
        /// <summary>
        /// Budgets per work plan: 5101 gets 1000 + 500 = 1500 and 5201 gets 2000, while 丁醫院's 3000
        /// stays out of every total.
        /// </summary>
        private const string Cases = Site.Codes + @"
insert into tsbApply (tsbYear, tsbApplyNo, tsbApplySeq, tsbPlanCode, tsbOutlayCode, tsbOrgName, tsbKind, tsbBudget, tsbAuditState) values
 ({Y},1,1,'510101','41','甲協會','A',1000,'2'), ({Y},2,1,'510102','42','乙學會','A',500,'2'),
 ({Y},3,1,'520101','42','丙大學','B',2000,'2'), ({Y},4,1,'520101','41','丁醫院','A',3000,'1');";

        [Fact]
        public void Report07ListsWorkPlansWithTheirCases()
        {
            Site.Data(Cases);
            var sheet = Site.Export("tsbReportsF/Web/FrmReport07", "tsbReport07CE.xls", "ddlExportType=2");

            // Each work plan gets a heading row carrying its total, then one row per case with the
            // plan cell left blank.
            Assert.Equal(new[] { "範例機關", "菸害教育(5101)", "", "", "癌症防治(5201)", "" }, sheet.Column("工作計畫名稱及編號"));
            Assert.Equal(new[] { "", "", "甲協會", "乙學會", "", "丙大學" }, sheet.Column("受補助或代辦機關名稱"));
            Assert.Equal(new[] { "", "1500", "1000", "500", "2000", "2000" }, sheet.Column("預算數"));
            Assert.Equal(Site.Year.ToString(), sheet.Cell(1, "年度"));
        }

        [Fact]
        public void Report07FRollsUpWithSummaryRows()
        {
            Site.Data(Cases);
            var sheet = Site.Export("tsbReportsF/Web/FrmReport07F", "tsbReport07FC.xls", "ddlExportType=2");

            // The grand total comes first, and a single cell can stack several outlay names on
            // separate lines.
            Assert.Equal(new[] { "總計", "獎補助費\n業務費", "菸害防制計畫", "", "", "", "", "", "", "", "業務費", "衛生保健計畫" },
                sheet.Column("業務計畫名稱").GetRange(0, 12));
            // 3500 is 1000 + 500 + 2000, the state-'2' cases only.
            Assert.Equal(new[] { "3500", "1500", "1500" }, sheet.Column("補助計畫金額").GetRange(0, 3));
            // Cell row 11 is Column index 10, the 業務費 row under the second plan, which holds 丙大學's
            // 2000.
            Assert.Equal("2000", sheet.Cell(11, "補助計畫金額"));
            Assert.Equal("菸害教育", sheet.Cell(4, "工作計畫名稱"));
            // Branch names are indented with two full-width spaces, and a case's own row leaves
            // the branch cell empty.
            Assert.Equal("　　獎補助費", sheet.Cell(6, "分支計畫名稱"));
            Assert.Equal("甲協會", sheet.Cell(7, "受補助或代辦機關名稱"));
            Assert.Equal("", sheet.Cell(7, "分支計畫名稱"));
        }

        [Fact]
        public void Report07FWithNoRowsAlerts()
        {
            Site.Data(Site.Codes);
            // With only the code tables loaded there is nothing to export, so the page answers
            // with HTML carrying a script alert instead of a file.
            var response = Site.Post("tsbReportsF/Web/FrmReport07F", "ddlExportType=1");

            Assert.Equal("text/html", response.Content.Headers.ContentType.MediaType);
            Assert.Contains("alert(\"無資料可匯出。\")", response.Content.ReadAsStringAsync().Result);
        }
    }
}
