/*
 * Checks the monthly and seasonal payment exports against four applications, their decisions, two
 * cost-sharing agencies and six vouchers. The vouchers mix kinds '1' and '2', both flags, dates in
 * the first two seasons, and E6 with no application at all. Each total below shows which vouchers
 * a report counts.
 */
using System;
using Xunit;

namespace tsbReports.Tests
{
    /// <summary>
    /// FrmReport08, FrmReport09 and FrmReport10: payments by month and by season.
    /// </summary>
    public class Report08Tests
    {
        /// <summary>
        /// Application 4 (丙醫院) and voucher E6 reach no total in these tests; E1 to E4 carry the
        /// amounts that do.
        /// </summary>
        private const string Cases = Site.Codes + @"
insert into tsbApply (tsbYear, tsbApplyNo, tsbApplySeq, tsbPlanCode, tsbCityCode, tsbOrgName, tsbKind, tsbPurpose,
                      tsbBudget, tsbOtherAmount, tsbSelfAmount, tsbBudgetType, tsbExecAmount) values
 ({Y},1,1,'510101','01','甲協會','A','戒菸班',1000,200,100,'1',300), ({Y},2,1,'510101','02','乙學會','A','宣導',500,0,0,'1',0),
 ({Y},3,1,'510102','02','乙大學','A','研究',2000,0,0,'2',500), ({Y},4,1,'520101','01','丙醫院','B','篩檢',3000,0,0,'1',0);
insert into tsbDecide values ({Y},1,1,1,1,'{G}-01-20',800,''), ({Y},2,1,1,1,'{G}-01-20',400,''),
 ({Y},3,1,1,1,'{G}-01-20',1500,''), ({Y},4,1,1,1,'{G}-01-20',3000,'');
insert into tsbShareOrg values ({Y},1,1,1,1,'戊處'), ({Y},1,1,1,1,'丁局');
insert into tsbExch (tsbExchNo, tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq, tsbPayeeName, tsbExchKind, tsbAmount,
                     tsbApproveDate, tsbPostDate, isExchNo, tsbIsAudit) values
 ('E1',{Y},1,1,1,1,'甲協會','1',300,'{G}-02-10','{G}-02-12','Y','Y'), ('E2',{Y},1,1,1,1,'甲協會','2',200,'{G}-03-20','{G}-04-02','N','N'),
 ('E3',{Y},3,1,1,1,'乙大學','1',1000,'{G}-03-15','{G}-03-20','Y','N'), ('E4',{Y},2,1,1,1,'乙學會','1',100,'{G}-04-15','{G}-07-01','N','Y'),
 ('E5',{Y},4,1,1,1,'丙醫院','1',700,'{G}-02-15','{G}-02-16','Y','Y'), ('E6',{Y},null,null,null,null,'印刷廠','1',50,'{G}-02-20','{G}-02-21','Y','Y');";

        [Fact]
        public void Report08SumsByPlanAndCity()
        {
            Site.Data(Cases);
            var sheet = Site.Export("tsbReportsF/Web/FrmReport08", "tsbReportF08.xls", "ddlMonthType=3", "ddlReportType=2");

            // ddlMonthType=3 sets the period to months 1 to 3.
            Assert.Equal("民國" + Site.Year + "年1月至" + Site.Year + "年3月止", sheet.Cell(1, "區間"));
            // An item cell joins the plan and its work plan with a new line and a leading space.
            Assert.Equal(new[] { "菸害防制及衛生保健基金合計", "菸害防制計畫" + Environment.NewLine + " 戒菸教育",
                "菸害防制計畫" + Environment.NewLine + " 無菸環境" }, sheet.Column("項目").GetRange(0, 3));
            // Cell row 4 is the note row, which comes right after the three item rows.
            Assert.Equal("備註", sheet.Cell(4, "區間"));
            // For January to March, the budget is 1000 + 2000 from applications 1 and 3 and the
            // spending is E1 300 + E3 1000 = 1,300. Budget type '1' gives the 1,000 and type '2'
            // gives the 2,000, all with thousands separators.
            Assert.Equal(new[] { "3,000", "1,300", "0", "1,000", "2,000" }, new[] { sheet.Cell(1, "預算數"), sheet.Cell(1, "實支數"),
                sheet.Cell(1, "暫付數"), sheet.Cell(1, "納入預算"), sheet.Cell(1, "代收代付") });
            // 臺北市 has only E1's 300, since E5's 700 is left out; the 無菸環境 row shows 1,000 for 新北市
            // and no 臺北市 figure.
            Assert.Equal(new[] { "300", "", "1,000" }, new[] { sheet.Cell(1, "臺北市實支數"), sheet.Cell(3, "臺北市實支數"), sheet.Cell(3, "新北市實支數") });

            // Report type 1 shows E2, the kind-'2' voucher of 200, as 暫付數, where type 2 shows 0.
            sheet = Site.Export("tsbReportsF/Web/FrmReport08", "tsbReportF08.xls", "ddlMonthType=3", "ddlReportType=1");
            Assert.Equal("200", sheet.Cell(1, "暫付數"));
        }

        [Fact]
        public void Report08WithNoVouchersGivesThePeriodAlone()
        {
            // Moving E1 to May leaves only E5 and E6 in January and February, and neither of them
            // is counted.
            Site.Data(Cases.Replace("{G}-02-10", "{G}-05-10").Replace("{G}-02-12", "{G}-05-12"));
            var sheet = Site.Export("tsbReportsF/Web/FrmReport08", "tsbReportF08.xls", "ddlMonthType=2", "ddlReportType=1");

            Assert.Equal("民國" + Site.Year + "年1月至" + Site.Year + "年2月止", sheet.Cell(1, "區間"));
            // The period row still comes out with blank figures, the headings are written in full,
            // and the note follows at row 2.
            Assert.Equal("", sheet.Cell(1, "預算數"));
            Assert.Equal("新北市受補助機關累計執行數", sheet.GetRow(0).GetCell(16).StringCellValue);
            Assert.Equal("備註", sheet.Cell(2, "區間"));
        }

        [Fact]
        public void Report09TotalsEachBranchPlansGrants()
        {
            Site.Data(Cases);
            // Season 2 goes by approval date, not post date: E4, posted 07-01 but approved 04-15,
            // counts as this season's.
            var sheet = Site.Export("tsbReportsF/Web/FrmReport09", "tsbReportF09.xls", "ddlSeasonType=2", "ddlReportType=1");

            Assert.Equal(new[] { "菸害防制及衛生保健基金合計", "菸害防制計畫\r\n戒菸教育", "", "", "菸害防制計畫\r\n無菸環境", "", "備註" },
                sheet.Column("項目").GetRange(0, 7));
            // Decided grants: 510101 holds 800 + 400 = 1200 and 510102 holds 1500, so the total is
            // 2700, without application 4's 3000.
            Assert.Equal(new[] { "2700", "1200", "800", "400", "1500", "1500" }, sheet.Column("本基金核定捐助數").GetRange(0, 6));
            // 合計 adds other and own money: application 1 gives 800 + 200 + 100 = 1100, and with
            // application 2's 400 its work plan gives 1500.
            Assert.Equal(new[] { "3000", "1500", "1100", "400" }, sheet.Column("合計").GetRange(0, 4));
            // 本季 holds only E4's 100, on application 2's row.
            Assert.Equal(new[] { "100", "100", "0", "100", "0", "0" }, sheet.Column("本季").GetRange(0, 6));
            // Paid to date: application 1 has E1 300 + E2 200 = 500 with both kinds counted,
            // application 2 has 100 and application 3 has 1000, for 1600 in all.
            Assert.Equal(new[] { "1600", "600", "500", "100", "1000", "1000" }, sheet.Column("截至本季累計撥款數").GetRange(0, 6));
            // Application 1's sharing agencies are joined with commas, with 丁局 first although it
            // was inserted second.
            Assert.Equal("丁局,戊處", sheet.Cell(3, "計畫案分攤捐助款機關名稱"));
            Assert.Equal("中華民國" + Site.Year + "年度第2季", sheet.Cell(1, "季別"));
        }

        [Fact]
        public void Report10SumsPerRecipientWithATotal()
        {
            Site.Data(Cases);
            // Empty isExchNo and audit filters let every counted voucher in.
            var sheet = Site.Export("tsbReportsF/Web/FrmReport10", "tsbReportF10.xls", "ddlSeasonType=2", "ddlisExchNo=", "ddltsbIsAudit=");

            Assert.Equal("中華民國" + Site.Year + "年第2季", sheet.Cell(1, "季別"));
            Assert.Equal("總計", sheet.Cell(sheet.LastRowNum, "受捐助單位名稱"));
            // The total row holds 本季 100 from E4 and 累計 1600 from E1 + E2 + E3 + E4; E5 and E6
            // stay out.
            Assert.Equal(new[] { "100", "1600" }, new[] { sheet.Cell(sheet.LastRowNum, "本季金額"), sheet.Cell(sheet.LastRowNum, "累計金額") });
            // Adding one to the Column index gives the Cell row.
            int row = sheet.Column("受捐助單位名稱").IndexOf("甲協會") + 1;
            // 甲協會 was paid nothing in season 2 and 300 + 200 = 500 to date.
            Assert.Equal(new[] { "0", "500" }, new[] { sheet.Cell(row, "本季金額"), sheet.Cell(row, "累計金額") });

            // With both filters at Y, E1 is the only counted voucher left, so only 甲協會 and the
            // total remain, both at 300.
            sheet = Site.Export("tsbReportsF/Web/FrmReport10", "tsbReportF10.xls", "ddlSeasonType=2", "ddlisExchNo=Y", "ddltsbIsAudit=Y");
            Assert.Equal(new[] { "甲協會", "總計" }, sheet.Column("受捐助單位名稱"));
            Assert.Equal("300", sheet.Cell(2, "累計金額"));
        }
    }
}
