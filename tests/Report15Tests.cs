/*
 * Checks the voucher and decision searches of FrmtsbReport15 to 17: each theory row posts the
 * full-year dates plus one filter and compares the numbers listed. Vouchers holds four vouchers of
 * the test year and E5 from the year before, which no filter may return.
 */
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace tsbReports.Tests
{
    /// <summary>
    /// FrmtsbReport15, 16 and 17: lists from the code tables, and the filtered vouchers and decisions.
    /// </summary>
    public class Report15Tests
    {
        private const string Vouchers = Site.Codes + @"
insert into tsbExch (tsbExchNo, tsbYear, tsbPlanCode, tsbOutlayCode, dptCode, tsbPayeeName, tsbTrustSubsidyName, tsbAmount,
                     tsbVoucherDate, tsbVoucherNo, tsbIsAudit) values
 ('E1',{Y},'510101','41','D1','甲協會','信託甲',300,'{G}-02-10','V1','Y'), ('E2',{Y},'520101','42','D2','乙大學','',1000,'{G}-03-15','V2','N'),
 ('E3',{Y},'510101','41','D2','丁診所','',50,'{G}-04-01','V3','Y'), ('E4',{Y},'510102','41','D1','丙醫院','',70,'{G}-06-30','V4','Y'),
 ('E5',{Y}-1,'510101','41','D1','甲協會','',9,'{G}-02-10','V5','Y');";

        /// <summary>
        /// Form fields for January 1 to December 31 of the test year, sent with every export.
        /// </summary>
        private static readonly string[] Dates = { "txtDateStart=" + Site.Year + "/01/01", "txtDateEnd=" + Site.Year + "/12/31" };

        /// <summary>
        /// Singleline lets . cross lines, and the lazy .*? stops at the first &lt;/select&gt;, so
        /// the options of one list do not pull in the next.
        /// </summary>
        private static string Options(string html, string list)
        {
            return Regex.Match(html, "name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value;
        }

        /// <summary>
        /// An empty filter gives E1 to E4. Name filters match part of a name, so 大 finds 乙大学; plan
        /// code 5101 takes its branches 510101 and 510102; end date 05/31 drops E4 of 06-30.
        /// </summary>
        [Theory]
        [InlineData("txttsbPayeeName=", "E1 E2 E3 E4")]
        [InlineData("ddlcodDepartName=D2", "E2 E3")]
        [InlineData("txtDateEnd={Y}/05/31", "E1 E2 E3")]
        [InlineData("ddltsbIsAudit=N", "E2")]
        [InlineData("ddltsbPlanCode=5101", "E1 E3 E4")]
        [InlineData("ddlOutlayCode=42", "E2")]
        [InlineData("txttsbPayeeName=大", "E2")]
        [InlineData("txttsbTrustSubsidyName=信託", "E1")]
        public void Report15FiltersTheYearsVouchers(string filter, string expected)
        {
            Site.Data(Vouchers);
            // {Y} in a filter becomes the test year before it is sent.
            var sheet = Site.Export("tsbReports/Web/FrmtsbReport15", "tsbReportF15.xls",
                Dates.Concat(new[] { filter.Replace("{Y}", Site.Year.ToString()) }).ToArray());
            Assert.Equal(expected, string.Join(" ", sheet.Column("動支編號")));
            Assert.Equal(Site.Year.ToString(), sheet.Cell(1, "年度"));
        }

        [Fact]
        public void Report16SumsPerPlanAndOutlay()
        {
            Site.Data(Vouchers);
            // The drop-downs offer 5101 but neither 59 nor outlay 49, and they show departments as
            // code with name.
            string html = Site.Client.GetStringAsync(Site.Url("tsbReports/Web/FrmtsbReport16")).Result;
            Assert.Contains("value=\"5101\">菸害教育", Options(html, "ddltsbPlanCode"));
            Assert.DoesNotContain("value=\"59\"", Options(html, "ddltsbPlanCode"));
            Assert.DoesNotContain("value=\"49\"", Options(html, "ddlOutlayCode"));
            Assert.Contains("value=\"D2\">衛教組", Options(html, "ddlcodDepartName"));

            // The 5101 filter groups by branch: 510101 gets E1 300 + E3 50 = 350 and 510102 gets
            // E4's 70, while E5's 9 from the year before stays out.
            var sheet = Site.Export("tsbReports/Web/FrmtsbReport16", "tsbReportF16.xls", Dates.Concat(new[] { "ddltsbPlanCode=5101" }).ToArray());

            Assert.Equal(new[] { "510101 戒菸教育", "510102 無菸環境" }, sheet.Column("計畫科目"));
            Assert.Equal(new[] { "350", "70" }, sheet.Column("金額"));
        }

        /// <summary>
        /// Decisions 001 (02-01) and 002 (03-01) belong to application 1 (510101, outlay 41, D1),
        /// and 003 (03-01) to application 2 (520101, 42, D2). txtPlanCode=51 matches by prefix, and
        /// 衛字 matches part of the number.
        /// </summary>
        [Theory]
        [InlineData("txtPlanCode=", "衛字第001號 局字第002號 衛字第003號")]
        [InlineData("ddlcodDepartName=D2", "衛字第003號")]
        [InlineData("txtDateStart={Y}/02/15", "局字第002號 衛字第003號")]
        [InlineData("ddltsbPlanCode=5201", "衛字第003號")]
        [InlineData("txtPlanCode=51", "衛字第001號 局字第002號")]
        [InlineData("ddlOutlayCode=42", "衛字第003號")]
        [InlineData("txttsbWordNum=衛字", "衛字第001號 衛字第003號")]
        public void Report17FiltersDecisions(string filter, string expected)
        {
            Site.Data(Site.Codes + @"
insert into tsbApply (tsbYear, tsbApplyNo, tsbApplySeq, tsbPlanCode, tsbOutlayCode, dptCode, tsbOrgName, tsbKind) values
 ({Y},1,1,'510101','41','D1','甲協會','A'), ({Y},2,1,'520101','42','D2','丙醫院','A');
insert into tsbDecide values ({Y},1,1,1,1,'{G}-02-01',800,'衛字第001號'), ({Y},1,1,2,1,'{G}-03-01',200,'局字第002號'),
 ({Y},2,1,1,1,'{G}-03-01',2500,'衛字第003號');");
            string html = Site.Client.GetStringAsync(Site.Url("tsbReports/Web/FrmtsbReport17")).Result;
            // The page also opens with selectedIndex=1 from a new client.
            Assert.True(new HttpClient().GetAsync(Site.Url("tsbReports/Web/FrmtsbReport17") + "?selectedIndex=1").Result.IsSuccessStatusCode);
            // Plan options are indented with a full-width space and show the code in brackets.
            Assert.Contains("value=\"5101\">　[5101] 菸害教育", Options(html, "ddltsbPlanCode"));
            Assert.DoesNotContain("value=\"59\"", Options(html, "ddltsbPlanCode"));

            var sheet = Site.Export("tsbReports/Web/FrmtsbReport17", "tsbReportF17.xls",
                Dates.Concat(new[] { filter.Replace("{Y}", Site.Year.ToString()) }).ToArray());
            Assert.Equal(expected, string.Join(" ", sheet.Column("文號")));
            Assert.Equal(Site.Year.ToString(), sheet.Cell(1, "年度"));
        }
    }
}
