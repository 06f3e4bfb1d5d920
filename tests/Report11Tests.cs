/*
 * Checks the voucher list, the grant balances and the two estimated-payable exports. Cases gives
 * application 1 five vouchers of 100, one a month from January to May, with E3 unaudited, and
 * gives application 2 none. Estimates is an insert head that each test completes with its own
 * tsbEstimate rows, tied to three exchanges approved in March, June and July.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace tsbReports.Tests
{
    /// <summary>
    /// FrmReport11 to FrmReport14: the year's vouchers, grants and estimated payables.
    /// </summary>
    public class Report11Tests
    {
        /// <summary>
        /// The decided grants are 800 for application 1 and 2500 for application 2.
        /// </summary>
        private const string Cases = Site.Codes + @"
insert into tsbApply (tsbYear, tsbApplyNo, tsbApplySeq, tsbPlanCode, tsbOrgName, tsbKind, tsbBudget) values
 ({Y},1,1,'510101','甲協會','A',1000), ({Y},2,1,'520101','丙醫院','A',3000);
insert into tsbDecide values ({Y},1,1,1,1,'{G}-01-20',800,''), ({Y},2,1,1,1,'{G}-01-20',2500,'');
insert into tsbExch (tsbExchNo, tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq, tsbAmount, tsbVoucherDate, tsbVoucherNo, tsbIsAudit) values
 ('E1',{Y},1,1,1,1,100,'{G}-01-05','V1','Y'), ('E2',{Y},1,1,1,1,100,'{G}-02-05','V2','Y'), ('E3',{Y},1,1,1,1,100,'{G}-03-05','V3','N'),
 ('E4',{Y},1,1,1,1,100,'{G}-04-05','V4','Y'), ('E5',{Y},1,1,1,1,100,'{G}-05-05','V5','Y');";

        /// <summary>
        /// The text ends at "values " with no rows, so a test must append its own value list right
        /// after it.
        /// </summary>
        private const string Estimates = @"
insert into tsbExch (tsbExchNo, tsbYear, tsbApproveDate) values ('X3',{Y},'{G}-03-10'), ('X6',{Y},'{G}-06-20'), ('X7',{Y},'{G}-07-02');
insert into tsbEstimate (tsbYear, tsbEstimateType, tsbPlanCode, dptCode, tsbVoucherDate, tsbExchNo, tsbPassMonth, tsbEstimateAmount, tsbPrepayAmount,
                         tsbPrepayOffAmount, tsbPrepayReturnAmount, tsbPayableAmount, tsbPayAmount, tsbOverAmount) values ";

        [Fact]
        public void Report11JoinsVouchersThreeToALine()
        {
            Site.Data(Cases);
            // Audited only: E3 drops out, leaving four vouchers.
            var sheet = Site.Export("tsbReportsF/Web/FrmReport11", "tsbReportF11.xls", "ddltsbIsAudit=Y");

            string y = Site.Year.ToString();
            // Dates and numbers are joined with 、, three to a line, so the fourth item starts a
            // new line.
            Assert.Equal(y + "/01/05、" + y + "/02/05、" + y + "/04/05" + Environment.NewLine + y + "/05/05", sheet.Cell(1, "傳票日期"));
            Assert.Equal("V1、V2、V4" + Environment.NewLine + "V5", sheet.Cell(1, "傳票號碼"));
            Assert.Equal(y, sheet.Cell(1, "年度"));
            // Application 2 has no voucher and gets no row, so the note follows at row 2.
            Assert.Equal("備註", sheet.Cell(2, "業務計畫"));
        }

        [Fact]
        public void Report11WithNoCasesGivesTheYearAlone()
        {
            Site.Data(Site.Codes);
            // With no cases and an empty audit filter, one row is still written, carrying just the
            // year.
            var sheet = Site.Export("tsbReportsF/Web/FrmReport11", "tsbReportF11.xls", "ddltsbIsAudit=");

            Assert.Equal(new[] { "", Site.Year.ToString() }, new[] { sheet.Cell(1, "業務計畫"), sheet.Cell(1, "年度") });
            Assert.Equal("備註", sheet.Cell(2, "業務計畫"));
        }

        [Fact]
        public void Report12GivesWhatRemainsOfEachGrant()
        {
            Site.Data(Cases);
            var sheet = Site.Export("tsbReportsF/Web/FrmReport12", "tsbReportF12.xls", "ddltsbIsAudit=");
            // One row per grantee, including 丙醫院 with nothing paid.
            Assert.Equal(new[] { "甲協會", "丙醫院" }, sheet.Column("捐助對象"));
            // Paid is the sum of all five vouchers whatever their audit mark, 500, and unpaid is
            // the decision less that: 800 - 500 = 300 and 2500 - 0 = 2500.
            Assert.Equal(new[] { "500", "0" }, sheet.Column("已撥款數"));
            Assert.Equal(new[] { "300", "2500" }, sheet.Column("未撥款數"));

            sheet = Site.Export("tsbReportsF/Web/FrmReport12", "tsbReportF12.xls", "ddltsbIsAudit=N");
            // With N only E3's 100 counts, leaving 800 - 100 = 700; 丙醫院 has no such voucher and
            // drops out, so the last row is 1.
            Assert.Equal(new[] { "100", "700" }, new[] { sheet.Cell(1, "已撥款數"), sheet.Cell(1, "未撥款數") });
            Assert.Equal(1, sheet.LastRowNum);
        }

        [Fact]
        public void Report13SumsTheCutOffPerDepartment()
        {
            // Four type-'0' estimates are split over D1 and D2, and one of type '1' must not count
            // under ddlEstimateType=0.
            Site.Data(Site.Codes + Estimates + @"
 ({Y},'0','510101','D1','{G}-03-31','X3',3,500,200,100,20,300,250,10), ({Y},'0','510102','D1','{G}-04-30','X3',4,100,0,0,0,100,0,0),
 ({Y},'0','520101','D2','{G}-07-05','X6',7,900,0,0,0,900,100,0), ({Y},'0','520101','D2','{G}-06-30','X7',9,50,0,0,0,50,0,0),
 ({Y},'1','520101','D2','{G}-03-31','X3',3,70,0,0,0,70,0,0);");
            var sheet = Site.Export("tsbReportsF/Web/FrmReport13", "tsbReportF13.xls", "ddlEstimateType=0", "ddlReportType=1");

            // D1 shows as 企劃組 and D2 as 衛教組.
            Assert.Equal(new[] { "企劃組", "衛教組" }, sheet.Column("組室別"));
            // D1 sums 500 + 100 = 600. D2 keeps the 900 whose voucher is dated 07-05 and drops the
            // 50 dated 06-30, so the voucher date is not what decides.
            Assert.Equal(new[] { "600", "900" }, sheet.Column("估列應付費用金額"));
            // D1 gives 120 + 100 = 220, where the 120 is prepaid 200 - 100 - 20 plus payable 300 -
            // 250 - 10; D2 gives 900 - 100 = 800.
            Assert.Equal(new[] { "220", "800" }, sheet.Column("估列應付費用餘額"));
            // Report type 1 puts the cut-off at June 30.
            Assert.Equal(Site.Year + " 年 06 月 30 日", sheet.Cell(1, "日期"));

            sheet = Site.Export("tsbReportsF/Web/FrmReport13", "tsbReportF13.xls", "ddlEstimateType=0", "ddlReportType=2");
            // Report type 2 keeps 企劃組 alone.
            Assert.Equal(new[] { "企劃組" }, sheet.Column("組室別"));
        }

        [Fact]
        public void Report14OutlinesPlansWithSubtotals()
        {
            // Adds work plan 5102 共同業務 under plan 51 with its branch 510201, then three type-'1'
            // estimates and a type-'0' 77 that must stay out.
            Site.Data(Site.Codes + @"
insert into codPlanCode values ({Y},'5102','共同業務',2,'51'),({Y},'510201','行政管理',3,'5102');" + Estimates + @"
 ({Y},'1','510101','D1','{G}-03-31','X3',3,500,200,100,20,300,250,10), ({Y},'1','510201','D2','{G}-09-30','X3',9,300,0,0,0,300,100,0),
 ({Y},'1','520101','D1','{G}-08-01','X3',8,900,0,0,0,900,0,0), ({Y},'0','510101','D1','{G}-03-31','X3',3,77,0,0,0,77,0,0);");
            var sheet = Site.Export("tsbReportsF/Web/FrmReport14", "tsbReportF14.xls", "ddlEstimateType=1", "ddlReportType=1");

            // An outline by plan, work plan, branch and department; the indentation is trimmed
            // before comparing.
            Assert.Equal(new[] { "菸害防制及衛生保健基金合計", "菸害防制計畫", "共同業務", "行政管理", "衛教組", "菸害教育", "戒菸教育", "企劃組",
                "衛生保健計畫", "癌症防治", "癌症篩檢", "企劃組" }, sheet.Column("組室別").Select(name => name.Trim(' ', '　')));
            // Subtotals roll up: 500 + 300 + 900 = 1700 in all, plan 51 has 500 + 300 = 800, and
            // each lower level repeats its single estimate.
            Assert.Equal(new[] { "1700", "800", "300", "300", "300", "500", "500", "500", "900" }, sheet.Column("估列應付費用金額").GetRange(0, 9));
            // For 企劃組 under 戒菸教育: prepaid 200 - 100 - 20 = 80, payable 300 - 250 - 10 = 40, and
            // their sum of 120 is the estimate balance.
            Assert.Equal(new[] { "80", "40", "120" }, new[] { sheet.Cell(8, "預付費用沖銷情形_餘額"), sheet.Cell(8, "應付未付沖銷情形_餘額"), sheet.Cell(8, "估列應付費用餘額") });
            Assert.Equal(new[] { Site.Year.ToString(), (Site.Year - 1).ToString() }, new[] { sheet.Cell(1, "年度"), sheet.Cell(1, "前年度") });

            // The query string preselects the second date option.
            string page = Site.Client.GetStringAsync(Site.Url("tsbReportsF/Web/FrmReport14") + "?selectedIndex=1").Result;
            Assert.Matches("<option selected=\"selected\" value=\"1\">12 月 31 日", page);
            // A new HttpClient, sharing nothing with Site.Client, can open the same address.
            Assert.True(new HttpClient().GetAsync(Site.Url("tsbReportsF/Web/FrmReport14") + "?selectedIndex=1").Result.IsSuccessStatusCode);
        }

        [Fact]
        public void Report14KeepsARepeatedWorkPlanNameApart()
        {
            // Plans 51 and 52 each get a work plan named 共同業務 with a branch 行政管理, and each branch
            // has one estimate.
            Site.Data(Site.Codes + @"
insert into codPlanCode values ({Y},'5102','共同業務',2,'51'),({Y},'510201','行政管理',3,'5102'),({Y},'5202','共同業務',2,'52'),({Y},'520201','行政管理',3,'5202');"
                + Estimates + "({Y},'0','510201','D1','{G}-03-31','X3',3,100,0,0,0,100,0,0), ({Y},'0','520201','D1','{G}-03-31','X3',3,200,0,0,0,200,0,0);");
            var sheet = Site.Export("tsbReportsF/Web/FrmReport14", "tsbReportF14.xls", "ddlEstimateType=0", "ddlReportType=1");

            var rows = sheet.Column("組室別");
            // The two same-named rows keep 100 and 200 apart rather than merging them into 300; i
            // + 1 maps the Column index to the Cell row.
            Assert.Equal(new[] { "100", "200" }, Enumerable.Range(0, rows.Count).Where(i => rows[i].StartsWith("共同業務"))
                .Select(i => sheet.Cell(i + 1, "估列應付費用金額")));
        }
    }
}
