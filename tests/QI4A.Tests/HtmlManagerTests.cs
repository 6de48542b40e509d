using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace QI4A.Tests
{
    // The report table builders the test & estimation, regression, gage bias and reliability screens call (QI4A.HTMLManager, 004).
    // Each fills the template's <div id="next"></div> and leaves a new one after itself for the next table.
    public class HtmlManagerTests
    {
        // Whitespace between tags dropped, so the layout reads as one line.
        private static string Flat(object html) => Regex.Replace(html.ToString(), @">\s+<", "><").Trim();

        [Fact]
        public void IncludeThTableHasHeaderRowAndOneThPerBodyRow()
        {
            string html = Flat(HTMLManager.CreateIncludeThTableHTML(
                new List<string> { "", "N", "Mean" }, new List<string> { "A", "B" }, new List<string> { "1", "2", "3", "4" }, null, "기술 통계"));

            Assert.StartsWith("<div class=\"gage_titl2\"><h3>기술 통계</h3></div>", html);
            Assert.Contains("<thead><tr><th></th><th>N</th><th>Mean</th></tr></thead>"
                + "<tbody><tr><th>A</th><td class=\"tar5\">1</td><td class=\"tar5\">2</td></tr>"
                + "<tr><th>B</th><td class=\"tar5\">3</td><td class=\"tar5\">4</td></tr></tbody>", html);
            Assert.DoesNotContain("<tfoot>", html);
            Assert.EndsWith("<div id=\"next\"></div>", html);
        }

        [Fact]
        public void IncludeThTfootTablePutsTheLastRowInTheFoot()
        {
            string html = Flat(HTMLManager.CreateIncludeThTfootTableHTML(
                new List<string> { "", "N" }, new List<string> { "G1", "G2", "차이" }, new List<string> { "5", "6", "7" }, null, "", null));

            Assert.Contains("<tbody><tr><th>G1</th><td class=\"tar5\">5</td></tr><tr><th>G2</th><td class=\"tar5\">6</td></tr></tbody>"
                + "<tfoot><tr><th>차이</th><td class=\"tar5\">7</td></tr></tfoot>", html);
            Assert.DoesNotContain("<h3>", html);
        }

        [Fact]
        public void UnincludeThTableSplitsTheBodyIntoRowsOfHeaderWidth()
        {
            string html = Flat(HTMLManager.CreateUnincludeThTableHTML(
                new List<string> { "a", "b" }, new List<string> { "1", "2", "3", "4" }, "기술 통계"));

            Assert.Contains("<h2>기술 통계</h2>", html);
            Assert.Contains("<thead><tr><th>a</th><th>b</th></tr></thead>"
                + "<tbody><tr><td class=\"tar5\">1</td><td class=\"tar5\">2</td></tr>"
                + "<tr><td class=\"tar5\">3</td><td class=\"tar5\">4</td></tr></tbody>", html);
        }

        [Fact]
        public void ResultTextIsOneParagraphPerLine()
        {
            string html = Flat(HTMLManager.CreateResultTextHTML(new List<string> { "Sample Size = 10", "Difference = d(A) - d(B)" }));

            Assert.Equal("<div class=\"result_text1\"><p>Sample Size = 10</p><p>Difference = d(A) - d(B)</p></div><div id=\"next\"></div>", html);
        }

        [Fact]
        public void ResultsTableIsAConclusionFootWithTheGivenFirstColumnWidth()
        {
            string html = Flat(HTMLManager.CreateResultsTableHTML(new List<string> { "H0 기각", "차이가 있다." }, 30d));

            Assert.Contains("<col style=\"width:30%;\"/>", html);
            Assert.Contains("<tfoot><tr><th>결론</th><td><div class=\"ptac\"><p>H0 기각</p><p>차이가 있다.</p></div></td></tr></tfoot>", html);
            Assert.Contains("<p>한 줄</p>", Flat(HTMLManager.CreateResultsTableHTML("한 줄", 20)));
        }

        [Fact]
        public void CovarianceTableHasASlashCornerAndOneRowPerRowHeader()
        {
            string html = Flat(HTMLManager.CreateCovarianceResultTableHTML(
                new List<string> { "0.9", "0.95" }, new List<string> { "0.8", "0.99" }, new List<string> { "1", "2", "3", "4" },
                header0: "신뢰수준", header1: "신뢰도"));

            Assert.Contains("<thead><tr><th class=\"slash\"><span class=\"tpfont1\">신뢰수준</span><span class=\"tpfont2\">신뢰도</span></th>"
                + "<th>0.9</th><th>0.95</th></tr></thead>", html);
            Assert.Contains("<tr><th>0.8</th><td class=\"tar5\">1</td><td class=\"tar5\">2</td></tr>"
                + "<tr><th>0.99</th><td class=\"tar5\">3</td><td class=\"tar5\">4</td></tr>", html);
        }
    }
}
