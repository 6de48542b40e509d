// Stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// It computes the CalculateProbability{distribution}{PDF,CDF,InverseCDF} routes and the RandomGenerate{distribution} routes here;
// the analysis routes are computed by the area files (StandInAreas.cs). Any other route answers a RootOutput saying the engine is not here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MathNet.Numerics.Distributions;
using Newtonsoft.Json;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QIApiServer
{
    public static class StandInEngine
    {
        public const string NotAvailableMessage = "The statistics engine is not available in this stand-in.";

        public static RootOutput Answer(string name, string body)
        {
            if (EngineAreas.Has(name))
            {
                return EngineAreas.Answer(name, body);
            }
            Match probability = Regex.Match(name, "^CalculateProbability(\\w+?)(PDF|CDF|InverseCDF)$");
            Match random = Regex.Match(name, "^RandomGenerate(\\w+)$");
            if (!probability.Success && !random.Success)
            {
                return new RootOutput { Code = (int)QIResponseCode.QI_ERR_ANALYSIS_NOT_SUPPORT, Message = NotAvailableMessage };
            }

            DistributionInput input;
            try
            {
                input = JsonConvert.DeserializeObject<DistributionInput>(body);
            }
            catch (JsonException ex)
            {
                return new RootOutput { Code = (int)QIResponseCode.QI_JSON_PARSE_ERROR, Message = ex.Message };
            }
            if (input == null)
            {
                return new RootOutput { Code = (int)QIResponseCode.QI_JSON_PARSE_ERROR, Message = "The request holds no input." };
            }

            try
            {
                if (probability.Success)
                {
                    Distribution distribution = Distribution.Of(probability.Groups[1].Value, input, new System.Random(0));
                    Func<double, double> calculate = probability.Groups[2].Value switch
                    {
                        "PDF" => distribution.Density,
                        "CDF" => distribution.Cumulative,
                        _ => distribution.Inverse,
                    };
                    IList<string> values = (input.Values ?? new List<string>()).Select(v => Format(calculate(Number(v, "Values")), input.DecimalPlace)).ToList();
                    return new Output { Contents = new CalculateProbabilityNormalPDFOutputContents { CalculateValue = values } };
                }

                Distribution generator = Distribution.Of(random.Groups[1].Value, input, new System.Random(input.Seed));
                int count = (int)Number(input.Count, "Count");
                if (count < 1)
                {
                    return new RootOutput { Code = (int)QIResponseCode.QI_ERR_MIN_COUNT_1, Message = "Count must be at least 1." };
                }
                IList<string> data = Enumerable.Range(0, count).Select(i => Format(generator.Sample(), input.DecimalPoint)).ToList();
                return new Output { Contents = new RandomGenerateNormalOutputContents { RandomData = data } };
            }
            catch (ArgumentException ex)
            {
                return new RootOutput { Code = (int)QIResponseCode.QI_ERROR, Message = ex.Message };
            }
        }

        internal static double Number(string text, string member)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException(member + " is required.");
            }
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                throw new ArgumentException(string.Format("{0} '{1}' is not a number.", member, text));
            }
            return value;
        }

        private static string Format(double value, string decimalPlaces)
        {
            if (int.TryParse(decimalPlaces, out int places) && places >= 0 && places <= 15)
            {
                return Math.Round(value, places, MidpointRounding.AwayFromZero).ToString("F" + places, CultureInfo.InvariantCulture);
            }
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private class Output : RootOutput
        {
            public object Contents { get; set; }
        }
    }

    /// <summary>
    /// The members of the CalculateProbability*Input and RandomGenerate*Input models, under their names.
    /// </summary>
    public class DistributionInput
    {
        public string Count { get; set; }
        public string DecimalPlace { get; set; }
        public string DecimalPoint { get; set; }
        public string FailureRate { get; set; }
        public string Location { get; set; }
        public string MaxValue { get; set; }
        public string Mean { get; set; }
        public string MinValue { get; set; }
        public string Mode { get; set; }
        public string Scale { get; set; }
        public int Seed { get; set; }
        public string Shape { get; set; }
        public string StandardDeviation { get; set; }
        public IList<string> Values { get; set; }
        public string lnXMean { get; set; }
        public string lnXStandardDeviation { get; set; }
    }

    /// <summary>
    /// A distribution with a location (threshold) shift: density, cumulative, inverse cumulative and sampling.
    /// </summary>
    internal class Distribution
    {
        private readonly IContinuousDistribution distribution;
        private readonly Func<double, double> inverse;
        private readonly double location;

        private Distribution(IContinuousDistribution distribution, Func<double, double> inverse, double location)
        {
            this.distribution = distribution;
            this.inverse = inverse;
            this.location = location;
        }

        public double Density(double x) => distribution.Density(x - location);
        public double Cumulative(double x) => distribution.CumulativeDistribution(x - location);
        public double Inverse(double p) => inverse(p) + location;
        public double Sample() => distribution.Sample() + location;

        public static Distribution Of(string name, DistributionInput input, System.Random random)
        {
            switch (name)
            {
                case "Normal":
                    {
                        Normal d = new Normal(StandInEngine.Number(input.Mean, "Mean"), StandInEngine.Number(input.StandardDeviation, "StandardDeviation"), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, 0);
                    }
                case "Exponential":
                    {
                        Exponential d = new Exponential(Rate(input), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, Location(input));
                    }
                case "Gamma":
                    {
                        Gamma d = new Gamma(StandInEngine.Number(input.Shape, "Shape"), Rate(input), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, Location(input));
                    }
                case "Lognormal":
                    {
                        LogNormal d = new LogNormal(StandInEngine.Number(input.lnXMean, "lnXMean"), StandInEngine.Number(input.lnXStandardDeviation, "lnXStandardDeviation"), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, Location(input));
                    }
                case "Triangular":
                    {
                        Triangular d = new Triangular(StandInEngine.Number(input.MinValue, "MinValue"), StandInEngine.Number(input.MaxValue, "MaxValue"), StandInEngine.Number(input.Mode, "Mode"), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, 0);
                    }
                case "Uniform":
                    {
                        ContinuousUniform d = new ContinuousUniform(StandInEngine.Number(input.MinValue, "MinValue"), StandInEngine.Number(input.MaxValue, "MaxValue"), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, 0);
                    }
                case "Weibull":
                    {
                        double shape = StandInEngine.Number(input.Shape, "Shape");
                        double scale = 1.0 / Rate(input);
                        Weibull d = new Weibull(shape, scale, random);
                        return new Distribution(d, p => scale * Math.Pow(-Math.Log(1.0 - p), 1.0 / shape), Location(input));
                    }
                default:
                    throw new ArgumentException("Unknown distribution: " + name);
            }
        }

        // FailureRate or Scale (= 1 / FailureRate): the windows send one of the two and leave the other empty.
        private static double Rate(DistributionInput input)
        {
            return string.IsNullOrWhiteSpace(input.FailureRate) ? 1.0 / StandInEngine.Number(input.Scale, "Scale") : StandInEngine.Number(input.FailureRate, "FailureRate");
        }

        private static double Location(DistributionInput input)
        {
            return string.IsNullOrWhiteSpace(input.Location) ? 0 : StandInEngine.Number(input.Location, "Location");
        }
    }
}
