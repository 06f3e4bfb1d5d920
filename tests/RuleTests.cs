/*
 * Tests pin down shared helpers without the running site: text-to-number parsing that falls back
 * to zero, ROC-year date conversions, joining strings into rows, summing report columns into the
 * caller's list, and copying panel control values to and from a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using ShareFunc;
using ToolsFun;
using UI;
using UI.tsbReportsF.Web;
using Xunit;

namespace tsbReports.Tests
{
    public class RuleTests
    {
        [Fact]
        public void TextThatIsNoNumberCountsZero()
        {
            Assert.Equal(0, StrFun.atoi("abc"));
            Assert.Equal(0, StrFun.atoi((object)null));
            Assert.Equal(0, "".atoi());
            Assert.Equal(0, StrFun.atof("1.2.3"));
            // Decimal text still parses for atoi, giving its whole part: "1500.00" becomes 1500.
            Assert.Equal(1500, StrFun.atoi("1500.00"));
            Assert.Equal(12.5, StrFun.atof("12.5"));
        }

        [Fact]
        public void MonthToDateGivesFirstAndLastDay()
        {
            // The last argument picks the day: "1" gives the first day of the month and "2" the
            // last. ROC 115 + 1911 is 2026, and ROC 113 is leap year 2024, hence February 29.
            Assert.Equal(new DateTime(2026, 1, 1), DBConvert.MonthToDate(1, 115, "1"));
            Assert.Equal(new DateTime(2024, 2, 29), DBConvert.MonthToDate("2", 113, "2"));
        }

        [Fact]
        public void RocStringOfADate()
        {
            // 2026 - 1911 is 115, with the month and day padded to two digits.
            Assert.Equal("115/03/05", shareFunction01.fun01.Converto_ROCstring(new DateTime(2026, 3, 5)));
        }

        [Fact]
        public void InPairsStringBreaksLines()
        {
            // Three items per row, joined by "、"; rows are separated by a line break.
            string joined = new ShareController.PublicFun.StringPublicFun().inPairsString(new[] { "a", "b", "c", "d" }, 3, "、");
            Assert.Equal("a、b、c" + Environment.NewLine + "d", joined);
        }

        [Fact]
        public void SumDataAddsIntoTheCallersList()
        {
            var sums = new List<double> { 1, 2 };
            // The same list comes back. "x" adds nothing, so the sums are 1+3 and 2.
            Assert.Same(sums, new ReportFun().Sum_Data(sums, new List<string> { "3", "x" }));
            Assert.Equal(new double[] { 4, 2 }, sums);

            var counts = new List<int> { 1, 2 };
            // The int version drops the fraction: 1+3 and 2+4.
            new ReportFun1().Sum_Data(counts, new List<string> { "3.9", "4" });
            Assert.Equal(new[] { 4, 6 }, counts);
        }

        [Fact]
        public void PanelValuesRoundTrip()
        {
            var panel = new Panel();
            var text = new TextBox { ID = "txtDateStart", Text = "115/01/01" };
            var list = new DropDownList { ID = "ddltsbIsAudit" };
            list.Items.Add(new ListItem("全部", ""));
            list.Items.Add(new ListItem("是", "Y"));
            list.SelectedValue = "Y";
            panel.Controls.Add(text);
            panel.Controls.Add(list);

            var values = new Dictionary<string, string>();
            panel.GetControlsValue(values);
            // Dictionary keys are the control IDs without their "txt" or "ddl" prefix.
            Assert.Equal("115/01/01", values["DateStart"]);
            Assert.Equal("Y", values["tsbIsAudit"]);

            text.Text = "";
            list.SelectedValue = "";
            values["tsbIsAudit"] = "no such item";
            // Text is restored from the dictionary, while a value missing from the list leaves the
            // selection empty.
            panel.SetControlsValue(values);
            Assert.Equal("115/01/01", text.Text);
            Assert.Equal("", list.SelectedValue);
        }
    }
}
