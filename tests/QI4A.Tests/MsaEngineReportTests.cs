// The windows block on the engine client with .Result; this test calls it the same way.
#pragma warning disable xUnit1031

using System.Collections.Generic;
using System.Linq;
using CommonQILibrary;
using QIApiServer.WebClient;
using QIEngineWrapper.Models;
using Xunit;

namespace QI4A.Tests
{
    // The attribute agreement report of 004 (AttributeReportHelper, which reads the answer through dynamic) on the engine client's
    // answer, joined as AttributeInputDataPage joins them: a name the helper reads that the answer lacks throws or cuts the conclusion short.
    public class MsaEngineReportTests : IClassFixture<EngineStandInFixture>
    {
        private readonly QIWebClient client;

        public MsaEngineReportTests(EngineStandInFixture standIn)
        {
            client = new QIWebClient(standIn.ServerAddress);
        }

        private static readonly string[] standard = { "G", "G", "NG", "NG" };

        [Fact]
        public void AttributeAgreementReportReadsTheEngineAnswer()
        {
            // 2 appraisers x 2 trials x 4 parts, one column per appraiser and trial; B rates the bad part 3 good once.
            string html = Report(new[] { standard, standard, new[] { "G", "G", "G", "NG" }, standard });

            Assert.Contains("<th>B</th>", html);
            Assert.DoesNotContain("<td class=\"tar5\"></td>", html);
            Assert.DoesNotMatch(@"\(, |, \)", html);
            Assert.Contains("평균 90% 이상으로 적합하고", html);
            Assert.Contains("측정자 B  의 Kappa((K)) 계수가 75% 로 낮다.", html);
            Assert.Contains("측정자 B의 효과성이 87.5%로 가장 낮다.", html);
            Assert.Contains("β 오류가 25%로 부적합", html);
        }

        [Fact]
        public void AttributeAgreementReportWithoutAlphaOrBetaErrorsKeepsItsLineBreak()
        {
            string html = Report(new[] { standard, standard, standard, standard });

            Assert.Contains("가장 낮다.<br>", html);
            Assert.DoesNotContain("하다. <br>", html);
        }

        private string Report(string[][] columns)
        {
            var attributes = columns.SelectMany(column => column).ToList();
            var appraisers = new List<string>();
            AttributeReportHelper.getAppraisersString(attributes.Count, new List<string> { "A", "B" }, ref appraisers);

            var output = client.AttributeRNRKnownAsync(new AttributeRNRKnownInput
            {
                Appraisers = appraisers,
                Samples = columns.SelectMany(column => new[] { "1", "2", "3", "4" }).ToList(),
                Attributes = attributes,
                KnownStandard = columns.SelectMany(column => standard).ToList(),
                SuccessValue = new List<string> { "G" }
            }).Result;
            Assert.Equal(0, output.Code);

            return AttributeReportHelper.createAttributeAgreementAnalysisKnownResultTable(null, output.Contents.Accuracy.Appraisers.Count, output.Contents, null);
        }
    }
}
