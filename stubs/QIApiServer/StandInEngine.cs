// Stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// It computes the CalculateProbability{distribution}{PDF,CDF,InverseCDF} routes and the RandomGenerate{distribution} routes here
// (bad input, e.g. an inverse-CDF value outside [0, 1] or a standard deviation of 0, is refused through Calc as in the areas);
// the analysis routes are computed by the area files (StandInAreas.cs). Any other route answers a RootOutput saying the engine is not here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MathNet.Numerics.Distributions;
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

            return EngineAreas.Run(body, typeof(DistributionInput), read =>
            {
                DistributionInput input = (DistributionInput)read;
                if (probability.Success)
                {
                    Distribution distribution = Distribution.Of(probability.Groups[1].Value, input, new System.Random(0));
                    Func<string, double> calculate = probability.Groups[2].Value switch
                    {
                        "PDF" => v => distribution.Density(Calc.Num(v, "Values")),
                        "CDF" => v => distribution.Cumulative(Calc.Num(v, "Values")),
                        _ => v => distribution.Inverse(Calc.Fraction(v, "Values", QIResponseCode.QI_ERROR, "누적 확률은", true)),
                    };
                    IList<string> values = (input.Values ?? new List<string>()).Select(v => Format(calculate(v), input.DecimalPlace)).ToList();
                    return new CalculateProbabilityNormalPDFOutputContents { CalculateValue = values };
                }

                Distribution generator = Distribution.Of(random.Groups[1].Value, input, new System.Random(input.Seed));
                int count = (int)Calc.Num(input.Count, "Count");
                if (count < 1)
                {
                    throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_1, "개수는 1 이상이어야 합니다.");
                }
                IList<string> data = Enumerable.Range(0, count).Select(i => Format(generator.Sample(), input.DecimalPoint)).ToList();
                return new RandomGenerateNormalOutputContents { RandomData = data };
            });
        }

        private static string Format(double value, string decimalPlaces)
        {
            if (int.TryParse(decimalPlaces, out int places) && places >= 0 && places <= 15)
            {
                return Math.Round(value, places, MidpointRounding.AwayFromZero).ToString("F" + places, CultureInfo.InvariantCulture);
            }
            return value.ToString("R", CultureInfo.InvariantCulture);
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
        public double Cumulative(double x) => x - location < distribution.Minimum ? 0 : distribution.CumulativeDistribution(x - location);
        public double Inverse(double p) => inverse(p) + location;
        public double Sample() => distribution.Sample() + location;

        public static Distribution Of(string name, DistributionInput input, System.Random random)
        {
            switch (name)
            {
                case "Normal":
                    {
                        Normal d = new Normal(Calc.Num(input.Mean, "Mean"), Calc.Positive(input.StandardDeviation, "StandardDeviation", QIResponseCode.QI_ERR_STANDARD_DEVIATION_POSITIVE, "표준 편차는"), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, 0);
                    }
                case "Exponential":
                    {
                        Exponential d = new Exponential(Rate(input), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, Location(input));
                    }
                case "Gamma":
                    {
                        Gamma d = new Gamma(Shape(input), Rate(input), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, Location(input));
                    }
                case "Lognormal":
                    {
                        LogNormal d = new LogNormal(Calc.Num(input.lnXMean, "lnXMean"), Calc.Positive(input.lnXStandardDeviation, "lnXStandardDeviation", QIResponseCode.QI_ERR_LNX_STANDARD_DEVIATION_POSITIVE, "ln(X) 표준 편차는"), random);
                        return new Distribution(d, d.InverseCumulativeDistribution, Location(input));
                    }
                case "Triangular":
                    {
                        (double min, double max) = Range(input);
                        double mode = Calc.Num(input.Mode, "Mode");
                        if (mode < min || mode > max)
                        {
                            throw Calc.Fail(QIResponseCode.QI_ERR_MAXVAL_MODE_MINVAL, "최빈값은 최솟값과 최댓값 사이여야 합니다.");
                        }
                        Triangular d = new Triangular(min, max, mode, random);
                        return new Distribution(d, d.InverseCumulativeDistribution, 0);
                    }
                case "Uniform":
                    {
                        (double min, double max) = Range(input);
                        ContinuousUniform d = new ContinuousUniform(min, max, random);
                        return new Distribution(d, d.InverseCumulativeDistribution, 0);
                    }
                case "Weibull":
                    {
                        double shape = Shape(input);
                        double scale = 1.0 / Rate(input);
                        Weibull d = new Weibull(shape, scale, random);
                        return new Distribution(d, p => scale * Math.Pow(-Math.Log(1.0 - p), 1.0 / shape), Location(input));
                    }
                default:
                    throw Calc.Fail(QIResponseCode.QI_ERR_DIST_NOT_SUPPORT, "지원하지 않는 분포입니다: " + name);
            }
        }

        // FailureRate or Scale (= 1 / FailureRate): the windows send one of the two and leave the other empty.
        private static double Rate(DistributionInput input)
        {
            return string.IsNullOrWhiteSpace(input.FailureRate)
                ? 1.0 / Calc.Positive(input.Scale, "Scale", QIResponseCode.QI_ERR_SCALE_POSITIVE, "척도는")
                : Calc.Positive(input.FailureRate, "FailureRate", QIResponseCode.QI_ERR_FAILURERATE_POSITIVE, "고장률은");
        }

        private static double Shape(DistributionInput input)
        {
            return Calc.Positive(input.Shape, "Shape", QIResponseCode.QI_ERR_SHAPE_POSITIVE, "형상은");
        }

        // MinValue and MaxValue, the maximum above the minimum.
        private static (double min, double max) Range(DistributionInput input)
        {
            double min = Calc.Num(input.MinValue, "MinValue"), max = Calc.Num(input.MaxValue, "MaxValue");
            if (!(max > min))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MAXVAL_GT_MINVAL, "최댓값은 최솟값보다 커야 합니다.");
            }
            return (min, max);
        }

        private static double Location(DistributionInput input)
        {
            return Calc.NumOrNull(input.Location, "Location") ?? 0;
        }
    }
}
