// The windows block on the engine client with .Result; these tests call it the same way.
#pragma warning disable xUnit1031

using System.Collections.Generic;
using System.Globalization;
using QIApiServer.WebClient;
using QIEngineWrapper.Models;
using Xunit;

namespace QI4A.Tests
{
    // The engine client (002, QIApiServer.WebClient.QIWebClient) against the engine server's stand-in (stubs/QIApiServer).
    public class EngineClientTests : IClassFixture<EngineStandInFixture>
    {
        private readonly QIWebClient client;

        public EngineClientTests(EngineStandInFixture standIn)
        {
            client = new QIWebClient(standIn.ServerAddress);
        }

        [Fact]
        public void NormalCdfAnswersPhiOfTheStandardisedValuesInTheAskedDecimalPlaces()
        {
            var output = client.CalculateProbabilityNormalCDFAsync(new CalculateProbabilityNormalCDFInput
            {
                DistributionCode = 1,
                CalculateMode = 2,
                Mean = "10",
                StandardDeviation = "2",
                Values = new List<string> { "6.08", "10", "12", "14" },
                DecimalPlace = "4"
            }).Result;

            Assert.Equal(0, output.Code);
            Assert.Equal(new[] { "0.0250", "0.5000", "0.8413", "0.9772" }, output.Contents.CalculateValue);
        }

        [Fact]
        public void RandomUniformDataHasTheCountDecimalPlacesAndRangeAsked()
        {
            var output = client.RandomGenerateUniformAsync(new RandomGenerateUniformInput
            {
                DistributionCode = 5,
                Seed = 1,
                Count = "50",
                MinValue = "5",
                MaxValue = "6",
                DecimalPoint = "2"
            }).Result;

            Assert.Equal(0, output.Code);
            Assert.Equal(50, output.Contents.RandomData.Count);
            Assert.All(output.Contents.RandomData, value =>
            {
                Assert.Matches(@"^\d+\.\d{2}$", value);
                Assert.InRange(double.Parse(value, CultureInfo.InvariantCulture), 5.0, 6.0);
            });
        }

        [Fact]
        public void BadInputAnswersANonZeroCodeAndAMessageWithoutContents()
        {
            var output = client.BasicStatisticsAsync(new BasicStatisticsInput { ConfidenceLevel = "0.95", Values = new List<string>() }).Result;

            Assert.NotEqual(0, output.Code);
            Assert.False(string.IsNullOrEmpty(output.Message));
            Assert.Null(output.Contents);
        }

        [Fact]
        public void ServerThatIsNotThereThrowsQdaEngineExceptionItselfFromResult()
        {
            var absent = new QIWebClient("http://127.0.0.1:" + EngineStandInFixture.FreePort() + "/");

            Assert.Throws<QdaEngineException>(() => absent.BasicStatisticsAsync(new BasicStatisticsInput { Values = new List<string> { "1" } }).Result);
        }
    }
}
