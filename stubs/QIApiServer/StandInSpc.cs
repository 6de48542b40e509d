// Part of the stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// It computes the descriptive-statistics and SPC routes: BasicStatistics, Histogram, ControlChartXbarR, ControlChartXbarS,
// ControlChartXRm, ControlChartNP, ControlChartC, ControlChartP, ControlChartU, ControlChartLaneyP, ControlChartLaneyU and
// BoxCoxTransform (process capability: StandInCapability.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using CommonQILibrary;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.Statistics;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QIApiServer
{
    /// <summary>
    /// These routes turn a request's text values into descriptive statistics, histogram bins,
    /// control-chart limits and a Box–Cox λ, and they return the results as formatted strings built
    /// with Calc.F and Calc.I. The helpers Size, Groups, Counts and K check the input and throw
    /// Calc.Fail with a response code when a subgroup size, a count or the limit multiplier breaks
    /// its rule. The Xbar-R and Xbar-S charts split the measures into consecutive equal subgroups
    /// and take σ from WithinSigma, where the estimate mode picks S̄, R̄ or the pooled SD. The four
    /// P and U routes share Attribute, which gives limits per subgroup; the Laney variants widen
    /// those limits by the average moving range of the standardized points. BoxCoxTransform reuses
    /// Groups and Pooled: it scans λ from −5 to 5 in steps of 0.1, then refines within ±0.1 of the
    /// best grid point. F returns null for missing or non-finite values, so an undefined spread
    /// drops out of the output.
    /// </summary>
    [EngineArea]
    public static class StandInSpc
    {
        public static BasicStatisticsOutputContents BasicStatistics(BasicStatisticsInput input)
        {
            double[] x = Calc.Nums(input.Values, "Values", 1);
            double level = Calc.Level(input.ConfidenceLevel);
            double[] sorted = x.OrderBy(v => v).ToArray();
            int n = x.Length, trim = (int)Math.Round(0.05 * n, MidpointRounding.AwayFromZero);
            // With one value the spread's members (s and what is made of it) stay null.
            double mean = x.Mean(), s = x.StandardDeviation(), t = n > 1 ? StudentT.InvCDF(0, 1, n - 1, (1 + level) / 2) : double.NaN;
            double q1 = Quartile(sorted, 0.25), q3 = Quartile(sorted, 0.75);
            // Median interval: order statistics x(d), x(n−d+1) with the largest d whose coverage 1 − 2·P(B ≤ d−1) still reaches the level.
            int d = Enumerable.Range(1, n / 2).LastOrDefault(k => 1 - 2 * Binomial.CDF(0.5, n, k - 1) >= level);
            d = Math.Max(d, 1);
            var counts = x.GroupBy(v => v).Select(g => (value: g.Key, count: g.Count())).ToList();
            int most = counts.Max(c => c.count);
            return new BasicStatisticsOutputContents
            {
                TotalCount = Calc.I(n),
                Mean = Calc.F(mean),
                TrimmedMean = Calc.F(sorted.Skip(trim).Take(n - 2 * trim).Average()),
                StandardDeviation = F(s),
                StandardError = F(s / Math.Sqrt(n)),
                Variance = F(s * s),
                CoefficientOfVariation = F(100 * s / mean),
                MinimumValue = Calc.F(sorted[0]),
                MaximumValue = Calc.F(sorted[n - 1]),
                Range = Calc.F(sorted[n - 1] - sorted[0]),
                Q1 = Calc.F(q1),
                Q2 = Calc.F(Quartile(sorted, 0.5)),
                Q3 = Calc.F(q3),
                IQR = Calc.F(q3 - q1),
                RelativeVariance = F(s * s / (mean * mean)),
                MSSD = F(Enumerable.Range(1, n - 1).Sum(i => Math.Pow(x[i] - x[i - 1], 2)) / (2 * (n - 1))),
                Skewness = F(x.Skewness()),
                Kurtosis = F(x.Kurtosis()),
                Mode = most < 2 ? new List<string>() : counts.Where(c => c.count == most).OrderBy(c => c.value).Select(c => Calc.F(c.value)).ToList(),
                NumberOfMode = Calc.I(most < 2 ? 0 : most),
                SumOfSquares = Calc.F(x.Sum(v => v * v)),
                MeanLower = F(mean - t * s / Math.Sqrt(n)),
                MeanUpper = F(mean + t * s / Math.Sqrt(n)),
                MedianLower = Calc.F(sorted[d - 1]),
                MedianUpper = Calc.F(sorted[n - d]),
                StandardDeviationLower = n > 1 ? F(s * Math.Sqrt((n - 1) / ChiSquared.InvCDF(n - 1, (1 + level) / 2))) : null,
                StandardDeviationUpper = n > 1 ? F(s * Math.Sqrt((n - 1) / ChiSquared.InvCDF(n - 1, (1 - level) / 2))) : null,
            };
        }

        public static HistogramOutputContents Histogram(HistogramInput input)
        {
            double[] x = Calc.Nums(input.Values, "Values", 2);
            HistoBin bin = QdaFormulas.getHistoBinSize(x);
            if (!(bin.binSize > 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_DISTINCT_COUNT_2, "서로 다른 값이 2개 이상 있어야 히스토그램을 그릴 수 있습니다.");
            }
            int bins = (int)Math.Round(bin.binNumber);
            // A value on a bin edge counts in the bin above it; the largest value may sit on the last edge.
            int[] count = new int[bins];
            foreach (double v in x)
            {
                count[Math.Min(bins - 1, (int)Math.Floor((v - bin.binMin) / bin.binSize + 1e-9))]++;
            }
            return new HistogramOutputContents
            {
                BinInformation = Enumerable.Range(0, bins).Select(i => new HistogramOutputBinInformation
                {
                    Min = Calc.F(bin.binMin + i * bin.binSize),
                    Max = Calc.F(bin.binMin + (i + 1) * bin.binSize),
                    Count = Calc.I(count[i]),
                }).ToList(),
            };
        }

        public static ControlChartXbarROutputContents ControlChartXbarR(ControlChartXbarRInput input)
        {
            double[][] groups = Groups(Calc.Nums(input.Measures, "Measures", 2), Size(input.SubgroupSize, 2));
            int n = groups[0].Length;
            double k = K(input.StandardDeviationFromCenterLine);
            double sigma = WithinSigma(groups, input.StandardDeviationEstimateMode, input.UseUBCForStandardDeviation == 1);
            double grand = groups.Average(g => g.Average()), center = Calc.D2(n) * sigma, spread = k * Calc.D3(n) * sigma;
            return new ControlChartXbarROutputContents
            {
                Xbar = new ControlChartXbarROutputXbar
                {
                    CenterLine = Calc.F(grand),
                    UCL = Calc.F(grand + k * sigma / Math.Sqrt(n)),
                    LCL = Calc.F(grand - k * sigma / Math.Sqrt(n)),
                    Points = Points(groups.Select(g => g.Average()), 1, (x, y) => new ControlChartXbarROutputPoint2 { X = x, Y = y }),
                },
                Range = new ControlChartXbarROutputRange
                {
                    CenterLine = Calc.F(center),
                    UCL = Calc.F(center + spread),
                    LCL = Calc.F(Math.Max(0, center - spread)),
                    Points = Points(groups.Select(g => g.Max() - g.Min()), 1, (x, y) => new ControlChartXbarROutputPoint { X = x, Y = y }),
                },
            };
        }

        public static ControlChartXbarSOutputContents ControlChartXbarS(ControlChartXbarSInput input)
        {
            double[][] groups = Groups(Calc.Nums(input.Measures, "Measures", 2), Size(input.SubgroupSize, 2));
            int n = groups[0].Length;
            double k = K(input.StandardDeviationFromCenterLine);
            double sigma = WithinSigma(groups, input.StandardDeviationEstimateMode, input.UseUBCForStandardDeviation == 1);
            double grand = groups.Average(g => g.Average()), c4 = Calc.C4(n), center = c4 * sigma, spread = k * sigma * Math.Sqrt(1 - c4 * c4);
            return new ControlChartXbarSOutputContents
            {
                Xbar = new ControlChartXbarSOutputXbar
                {
                    CenterLine = Calc.F(grand),
                    UCL = Calc.F(grand + k * sigma / Math.Sqrt(n)),
                    LCL = Calc.F(grand - k * sigma / Math.Sqrt(n)),
                    Points = Points(groups.Select(g => g.Average()), 1, (x, y) => new ControlChartXbarSOutputPoint2 { X = x, Y = y }),
                },
                StandardDeviation = new ControlChartXbarSOutputStandardDeviation
                {
                    CenterLine = Calc.F(center),
                    UCL = Calc.F(center + spread),
                    LCL = Calc.F(Math.Max(0, center - spread)),
                    Points = Points(groups.Select(g => g.StandardDeviation()), 1, (x, y) => new ControlChartXbarSOutputPoint { X = x, Y = y }),
                },
            };
        }

        public static ControlChartXRmOutputContents ControlChartXRm(ControlChartXRmInput input)
        {
            double[] x = Calc.Nums(input.Measures, "Measures", 2);
            double k = K(input.StandardDeviationFromCenterLine);
            double[] mr = Enumerable.Range(1, x.Length - 1).Select(i => Math.Abs(x[i] - x[i - 1])).ToArray();
            double mean = x.Average(), mrBar = mr.Average(), sigma = mrBar / Calc.D2(2), spread = k * Calc.D3(2) * sigma;
            return new ControlChartXRmOutputContents
            {
                X = new ControlChartXRmOutputX
                {
                    CenterLine = Calc.F(mean),
                    UCL = Calc.F(mean + k * sigma),
                    LCL = Calc.F(mean - k * sigma),
                    Points = Points(x, 1, (i, y) => new ControlChartXRmOutputPoint2 { X = i, Y = y }),
                },
                MovingRange = new ControlChartXRmOutputMovingRange
                {
                    CenterLine = Calc.F(mrBar),
                    UCL = Calc.F(mrBar + spread),
                    LCL = Calc.F(Math.Max(0, mrBar - spread)),
                    Points = Points(mr, 2, (i, y) => new ControlChartXRmOutputPoint { X = i, Y = y }),
                },
            };
        }

        public static ControlChartNPOutputContents ControlChartNP(ControlChartNPInput input)
        {
            double[] d = Counts(input.Measures);
            int n = Size(input.SubgroupSize, 1);
            if (d.Any(v => v > n))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_COUNT_GT_SUBGROUP, "불량 개수가 부분군 크기보다 클 수 없습니다.");
            }
            double k = K(input.StandardDeviationFromCenterLine), p = d.Sum() / (d.Length * (double)n), spread = k * Math.Sqrt(n * p * (1 - p));
            return new ControlChartNPOutputContents
            {
                NP = new ControlChartNPOutputNP
                {
                    CenterLine = Calc.F(n * p),
                    UCL = Calc.F(n * p + spread),
                    LCL = Calc.F(Math.Max(0, n * p - spread)),
                    Points = Points(d, 1, (x, y) => new ControlChartNPOutputPoint { X = x, Y = y }),
                },
            };
        }

        public static ControlChartCOutputContents ControlChartC(ControlChartCInput input)
        {
            double[] c = Counts(input.Measures);
            double k = K(input.StandardDeviationFromCenterLine), mean = c.Average();
            return new ControlChartCOutputContents
            {
                C = new ControlChartCOutputC
                {
                    CenterLine = Calc.F(mean),
                    UCL = Calc.F(mean + k * Math.Sqrt(mean)),
                    LCL = Calc.F(Math.Max(0, mean - k * Math.Sqrt(mean))),
                    Points = Points(c, 1, (x, y) => new ControlChartCOutputPoint { X = x, Y = y }),
                },
            };
        }

        public static ControlChartPOutputContents ControlChartP(ControlChartPInput input)
        {
            var chart = Attribute(input.Measures, input.SubgroupSizes, input.StandardDeviationFromCenterLine, true, false);
            return new ControlChartPOutputContents
            {
                P = new ControlChartPOutputP { CenterLine = chart.center, Points = chart.points.Select(q => new ControlChartPOutputPoint { X = q[0], Y = q[1], UCL = q[2], LCL = q[3] }).ToList() },
            };
        }

        public static ControlChartUOutputContents ControlChartU(ControlChartUInput input)
        {
            var chart = Attribute(input.Measures, input.SubgroupSizes, input.StandardDeviationFromCenterLine, false, false);
            return new ControlChartUOutputContents
            {
                U = new ControlChartUOutputU { CenterLine = chart.center, Points = chart.points.Select(q => new ControlChartUOutputPoint { X = q[0], Y = q[1], UCL = q[2], LCL = q[3] }).ToList() },
            };
        }

        public static ControlChartLaneyPOutputContents ControlChartLaneyP(ControlChartLaneyPInput input)
        {
            var chart = Attribute(input.Measures, input.SubgroupSizes, input.StandardDeviationFromCenterLine, true, true);
            return new ControlChartLaneyPOutputContents
            {
                P = new ControlChartLaneyPOutputP { CenterLine = chart.center, Points = chart.points.Select(q => new ControlChartLaneyPOutputPoint { X = q[0], Y = q[1], UCL = q[2], LCL = q[3] }).ToList() },
            };
        }

        public static ControlChartLaneyUOutputContents ControlChartLaneyU(ControlChartLaneyUInput input)
        {
            var chart = Attribute(input.Measures, input.SubgroupSizes, input.StandardDeviationFromCenterLine, false, true);
            return new ControlChartLaneyUOutputContents
            {
                U = new ControlChartLaneyUOutputU { CenterLine = chart.center, Points = chart.points.Select(q => new ControlChartLaneyUOutputPoint { X = q[0], Y = q[1], UCL = q[2], LCL = q[3] }).ToList() },
            };
        }

        public static BoxCoxTransformOutputContents BoxCoxTransform(BoxCoxTransformInput input)
        {
            double[] x = Calc.Nums(input.Values, "Values", 2);
            if (x.Any(v => v <= 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_POSITIVE, "Box-Cox 변환에는 0보다 큰 값만 쓸 수 있습니다.");
            }
            int n = string.IsNullOrWhiteSpace(input.SubgroupSize) ? 1 : Size(input.SubgroupSize, 1);
            double[][] groups = n > 1 ? Groups(x, n) : new[] { x };
            double tolerance = Calc.NumOrNull(input.MinDifferenceBetweenLoop, "MinDifferenceBetweenLoop") ?? 0;
            // λ minimises the (within-subgroup) SD of w = (x^λ − 1)/(λ·ġ^(λ−1)) (ġ ln x at λ = 0): the Box–Cox likelihood's maximum.
            double lng = x.Average(Math.Log);
            Func<double, double> sd = l => Pooled(groups.Select(g => g.Select(v => Math.Abs(l) < 1e-12 ? Math.Exp(lng) * Math.Log(v) : (Math.Pow(v, l) - 1) / (l * Math.Exp((l - 1) * lng))).ToArray()).ToArray());
            double start = Enumerable.Range(0, 101).Select(i => -5 + 0.1 * i).OrderBy(sd).First();
            double lambda = FindMinimum.OfScalarFunctionConstrained(sd, Math.Max(-5, start - 0.1), Math.Min(5, start + 0.1), tolerance > 0 ? tolerance : 1e-6);
            double rounded = Math.Round(2 * lambda, MidpointRounding.AwayFromZero) / 2, used = input.UseRoundedValue == 1 ? rounded : lambda;
            return new BoxCoxTransformOutputContents
            {
                Lambda = Calc.F(used),
                RoundedLambda = Calc.F(rounded),
                ConversionValues = x.Select(v => Calc.F(used == 0 ? Math.Log(v) : Math.Pow(v, used))).ToList(),
            };
        }

        /// <summary>A plain number, or null where the value is not there (a missing spec side, a spread of one value) or not finite.</summary>
        internal static string F(double? value) => value == null || double.IsNaN(value.Value) || double.IsInfinity(value.Value) ? null : Calc.F(value.Value);

        /// <summary>The (n+1)p quantile of sorted values, kept within the smallest and the largest.</summary>
        private static double Quartile(double[] sorted, double p) => SortedArrayStatistics.QuantileCustom(sorted, p, QuantileDefinition.Nist);

        /// <summary>A subgroup size: an integer of at least min.</summary>
        internal static int Size(string text, int min)
        {
            double size = Calc.Num(text, "SubgroupSize");
            if (size != Math.Floor(size) || size < 1)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_SUBGROUPSIZE_INTEGER_POSITIVE, "부분군 크기는 1 이상의 정수여야 합니다.");
            }
            if (size < min)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_SUBGROUPSIZE_GT_1, string.Format("부분군 크기는 {0} 이상이어야 합니다.", min));
            }
            return (int)size;
        }

        /// <summary>The measures as subgroups of n, one after another.</summary>
        internal static double[][] Groups(double[] x, int n)
        {
            if (x.Length % n != 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_COUNT_MULTIPLE_SUBGROUP, "측정치 개수가 부분군 크기의 배수가 아닙니다.");
            }
            return Enumerable.Range(0, x.Length / n).Select(i => x.Skip(i * n).Take(n).ToArray()).ToArray();
        }

        /// <summary>σ within subgroups: 1 S̄ (÷ c4), 2 R̄ ÷ d2, 3 pooled SD (÷ c4(Σ(nⱼ−1)+1)); the constants only with ubc (d2 always).</summary>
        internal static double WithinSigma(double[][] groups, int mode, bool ubc)
        {
            int n = groups[0].Length;
            switch (mode)
            {
                case 1:
                    return groups.Average(g => g.StandardDeviation()) / (ubc ? Calc.C4(n) : 1);
                case 2:
                    return groups.Average(g => g.Max() - g.Min()) / Calc.D2(n);
                case 3:
                    return Pooled(groups) / (ubc ? Calc.C4(groups.Length * (n - 1) + 1) : 1);
                default:
                    throw Calc.Fail(QIResponseCode.QI_ERR_STDV_EST_NOT_SUPPORT, "지원하지 않는 표준편차 추정 방법입니다.");
            }
        }

        /// <summary>The pooled SD: √(ΣΣ(x − x̄ⱼ)² / Σ(nⱼ − 1)).</summary>
        internal static double Pooled(double[][] groups) =>
            Math.Sqrt(groups.Sum(g => g.Sum(v => Math.Pow(v - g.Average(), 2))) / groups.Sum(g => g.Length - 1));

        /// <summary>The limits' multiplier K (default 3).</summary>
        private static double K(string text)
        {
            double k = Calc.NumOrNull(text, "StandardDeviationFromCenterLine") ?? 3;
            if (k <= 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERROR, "관리한계의 표준편차 배수는 0보다 커야 합니다.");
            }
            return k;
        }

        /// <summary>Counts of defects or defectives: numbers of at least 0.</summary>
        private static double[] Counts(IList<string> texts)
        {
            double[] c = Calc.Nums(texts, "Measures", 2);
            if (c.Any(v => v < 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_NOT_NEGATIVE, "개수는 0 이상이어야 합니다.");
            }
            return c;
        }

        private static List<T> Points<T>(IEnumerable<double> ys, int first, Func<string, string, T> point) =>
            ys.Select((y, i) => point(Calc.I(first + i), Calc.F(y))).ToList();

        /// <summary>
        /// P / U charts with limits per subgroup: yᵢ = cᵢ/nᵢ, CL = Σc/Σn, σᵢ = √(CL(1−CL)/nᵢ) (P) or √(CL/nᵢ) (U);
        /// Laney: σᵢ·σ_z with σ_z = MR̄(zᵢ)/d2(2), zᵢ = (yᵢ − CL)/σᵢ. Each point: X, Y, UCL, LCL (≥ 0).
        /// </summary>
        private static (string center, List<string[]> points) Attribute(IList<string> measures, IList<string> sizes, string kText, bool proportion, bool laney)
        {
            double[] c = Counts(measures);
            double[] n = (sizes ?? new List<string>()).Select(t => Calc.Num(t, "SubgroupSizes")).ToArray();
            if (n.Length != c.Length)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_SUBGROUPSIZE_COUNT_DIFF, "측정치와 부분군 크기의 개수가 같아야 합니다.");
            }
            if (n.Any(v => v <= 0) || proportion && c.Where((v, i) => v > n[i]).Any())
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_COUNT_GT_SUBGROUP, "부분군 크기는 0보다 크고 불량 개수 이상이어야 합니다.");
            }
            double k = K(kText), center = c.Sum() / n.Sum();
            double[] sigma = n.Select(v => Math.Sqrt((proportion ? center * (1 - center) : center) / v)).ToArray();
            double[] y = c.Select((v, i) => v / n[i]).ToArray();
            double[] z = y.Select((v, i) => (v - center) / sigma[i]).ToArray();
            double sigmaZ = laney ? Enumerable.Range(1, z.Length - 1).Average(i => Math.Abs(z[i] - z[i - 1])) / Calc.D2(2) : 1;
            return (Calc.F(center), y.Select((v, i) => new[]
            {
                Calc.I(i + 1), Calc.F(v), Calc.F(center + k * sigma[i] * sigmaZ), Calc.F(Math.Max(0, center - k * sigma[i] * sigmaZ)),
            }).ToList());
        }
    }
}
