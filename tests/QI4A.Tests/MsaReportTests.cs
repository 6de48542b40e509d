using System.Collections.Generic;
using CommonQILibrary;
using CommonQILibrary.Models;
using QI4A;
using QIEngineWrapper.Models;
using Xunit;

namespace QI4A.Tests
{
    // The MSA report helpers of 004: the Gage R&R report from the engine's contents and the attribute agreement table.
    public class MsaReportTests
    {
        private static GageRNRXbarROutputContents XbarRContents()
        {
            return new GageRNRXbarROutputContents
            {
                GageRNR = new GageRNRXbarROutputGageRNR
                {
                    TotalGageRNR = new GageRNRXbarROutputTotalGageRNR { StandardDeviation = "1", Variance = "1", VariacePercentage = "10" },
                    Repeatability = new GageRNRXbarROutputRepeatability { StandardDeviation = "0.8", Variance = "0.64", VariacePercentage = "6.4" },
                    Reproducibility = new GageRNRXbarROutputReproducibility { StandardDeviation = "0.6", Variance = "0.36", VariacePercentage = "3.6" },
                    PartToPart = new GageRNRXbarROutputPartToPart { StandardDeviation = "3", Variance = "9", VariacePercentage = "90" },
                    TotalVariation = new GageRNRXbarROutputTotalVariation { StandardDeviation = "4", Variance = "10", VariacePercentage = "100" }
                }
            };
        }

        private static GageRnRStudyOption Options(string tolerance)
        {
            return new GageRnRStudyOption
            {
                StudyVariation = new OptionDefaultValue { Value = "6" },
                RemoveInteraction = new OptionDefaultValue { Value = "0.25" },
                Tolerance = new OptionDefaultValue { Value = tolerance },
                Title = new OptionDefaultValue { Value = "" }
            };
        }

        [Fact]
        public void GageRnRReportFromXbarRContents()
        {
            var column = new UserInputColumn { partNumbers = "부품번호", operators = "측정자", measurementData = "측정데이터" };
            string html = GageRnRReportHelper.GenerateReportResult(GageStudyType.nonDestructiveXbarAndR, XbarRContents(),
                new List<IList<OperatorInfo>>(), column, Options(""));

            Assert.Contains("Gage R&R Study - Xbar/R Method", html);
            Assert.Contains("<td class=\"tar5\">6.4</td>", html);     // %Contribution of repeatability
            Assert.Contains("<td class=\"tar5\">6.00000</td>", html); // study variation 6 x SD of total Gage R&R
            Assert.Contains("<td class=\"tar5\">25.00</td>", html);   // %Study Var = 1 / 4
            Assert.DoesNotContain("%Tolerance", html);
        }

        [Fact]
        public void GageRnRReportAddsToleranceColumnWhenToleranceIsGiven()
        {
            string html = GageRnRReportHelper.GenerateReportResult(GageStudyType.nonDestructiveXbarAndR, XbarRContents(),
                new List<IList<OperatorInfo>>(), new UserInputColumn(), Options("12"));

            Assert.Contains("%Tolerance (SV/Toler)", html);
            Assert.Contains("<td class=\"tar5\">50.00000</td>", html); // 6 x 1 / 12
        }

        [Fact]
        public void GageRnRSummaryJudgesByPercentStudyVariation()
        {
            string html = GageRnRReportHelper.createGageRnRResultXbarRHTML(3, 2, 0, 6, 0.25, XbarRContents());

            Assert.Contains("총 변동 대비 25% 으로 조건부 적합", html);
        }

        [Fact]
        public void AppraiserNamesFollowTheirColumns()
        {
            var appraisers = new List<string>();
            AttributeReportHelper.getAppraisersString(6, new List<string> { "A", "B" }, ref appraisers);

            Assert.Equal(new[] { "A", "A", "A", "B", "B", "B" }, appraisers);
        }

        [Fact]
        public void AttributeAgreementTable()
        {
            var contents = new AttributeRNRKnownOutputContents
            {
                WithinAppraisers = new AttributeRNRKnownOutputWithinAppraisers
                {
                    ResponseAgreement = new AttributeRNRKnownOutputResponseAgreement4
                    {
                        Appraisers = new List<AttributeRNRKnownOutputAppraiser7>
                        {
                            new AttributeRNRKnownOutputAppraiser7 { Name = "A", Inspected = "10", Matched = "9", Percent = "90", CILB = "55.5", CIUB = "99.7" },
                            new AttributeRNRKnownOutputAppraiser7 { Name = "B", Inspected = "10", Matched = "10", Percent = "100", CILB = "74.1", CIUB = "100" }
                        }
                    }
                },
                EachAppraiserVsStandard = new AttributeRNRKnownOutputEachAppraiserVsStandard
                {
                    ResponseAgreement = new AttributeRNRKnownOutputResponseAgreement3
                    {
                        Appraisers = new List<AttributeRNRKnownOutputAppraiser5>
                        {
                            new AttributeRNRKnownOutputAppraiser5 { Name = "A", Inspected = "10", Matched = "8", Percent = "80", CILB = "44.4", CIUB = "97.5", FalsePositive = "1", FalseNegative = "0", Mixed = "1" },
                            new AttributeRNRKnownOutputAppraiser5 { Name = "B", Inspected = "10", Matched = "10", Percent = "100", CILB = "74.1", CIUB = "100", FalsePositive = "0", FalseNegative = "0", Mixed = "0" }
                        }
                    }
                },
                BetweenAppraisers = new AttributeRNRKnownOutputBetweenAppraisers
                {
                    ResponseAgreement = new AttributeRNRKnownOutputResponseAgreement2 { Inspected = "10", Matched = "7", Percent = "70", CILB = "34.8", CIUB = "93.3" }
                },
                AllAppraisersVsStandard = new AttributeRNRKnownOutputAllAppraisersVsStandard
                {
                    ResponseAgreement = new AttributeRNRKnownOutputResponseAgreement { Inspected = "10", Matched = "6", Percent = "60", CILB = "26.2", CIUB = "87.8" }
                }
            };

            string html = AttributeReportHelper.createAttributeAgreementAnalysisKnownResultTable(null, 2, contents, null);

            Assert.Contains("측정자 내 일치성", html);
            Assert.Contains("<th>A</th>", html);
            Assert.Contains("<td class=\"tar5\">90</td>", html);
            Assert.Contains("(55.5, 99.7)", html);
            Assert.Contains("<td class=\"tar5\">80</td>", html);
            Assert.Contains("측정자 간 일치성", html);
            Assert.Contains("<td class=\"tar5\">70</td>", html);
            Assert.Contains("<td class=\"tar5\">60</td>", html);
            Assert.Contains("(26.2, 87.8)", html);
        }
    }
}
