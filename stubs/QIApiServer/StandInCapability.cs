// Part of the stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// It computes the process capability routes: ProcessCapabilityNormal and ProcessCapabilityNonnormal (exponential, lognormal, Weibull).
// A one-sided spec is a normal input: what belongs to the missing side (its index, Z, expected and observed percent, Pp) stays null.
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.RootFinding;
using MathNet.Numerics.Statistics;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using static QIApiServer.StandInSpc;

namespace QIApiServer
{
    [EngineArea]
    public static class StandInCapability
    {
        public static ProcessCapabilityNormalOutputContents ProcessCapabilityNormal(ProcessCapabilityNormalInput input)
        {
            double[] x = Distinct(input.Measures);
            (double? lsl, double? usl) = Specs(input);
            int n = Size(input.SubgroupSize, 1);
            double k = Calc.NumOrNull(input.Tolerance, "Tolerance") ?? 6;
            if (k <= 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERROR, "공정 산포의 표준편차 배수(Tolerance)는 0보다 커야 합니다.");
            }
            double? target = Calc.NumOrNull(input.Target, "Target");
            double mean = x.Average(), overall = x.StandardDeviation() / (input.UseUBCForOverallAnalysis == 1 ? Calc.C4(x.Length) : 1);
            double within = n > 1
                ? WithinSigma(Groups(x, n), input.StandardDeviationEstimateMode, input.UseUBCForWithinSubgroupAnalysis == 1)
                : Individual(x, input.StandardDeviationEstimateMode, input.MovingRange);
            Normal longTerm = new Normal(mean, overall), shortTerm = new Normal(mean, within);
            Indices o = new Indices(lsl, usl, mean, k * overall / 2, k * overall / 2, longTerm.CumulativeDistribution);
            Indices w = new Indices(lsl, usl, mean, k * within / 2, k * within / 2, shortTerm.CumulativeDistribution);
            // Cpm = (USL − LSL)/(k·√(σ_o² + (μ − T)²)), only with a target and both spec limits.
            double? cpm = target == null || lsl == null || usl == null ? null : (usl - lsl) / (k * Math.Sqrt(overall * overall + Math.Pow(mean - target.Value, 2)));
            List<double> grid = Grid(x, lsl, usl, double.NegativeInfinity);
            return new ProcessCapabilityNormalOutputContents
            {
                ProcessData = new ProcessCapabilityNormalOutputProcessData
                {
                    SampleMean = Calc.F(mean),
                    SampleN = Calc.I(x.Length),
                    OverallStandardDeviation = Calc.F(overall),
                    WithinStandardDeviation = Calc.F(within),
                },
                Capability = new ProcessCapabilityNormalOutputCapability
                {
                    LongTerm = new ProcessCapabilityNormalOutputLongTerm
                    {
                        Pp = F(o.P), PPL = F(o.Lower), PPU = F(o.Upper), Ppk = F(o.K),
                        ZLSL = F(o.ZLower), ZUSL = F(o.ZUpper), ZBench = F(o.ZBench), PpBench = F(o.ZBench / 3), Cpm = F(cpm),
                    },
                    ShortTerm = new ProcessCapabilityNormalOutputShortTerm { Cp = F(w.P), CPL = F(w.Lower), CPU = F(w.Upper), Cpk = F(w.K) },
                },
                Performace = new ProcessCapabilityNormalOutputPerformace
                {
                    Observed = Observed(x, lsl, usl, (under, over, total) => new ProcessCapabilityNormalOutputObserved { UnderLSL = under, OverUSL = over, Total = total }),
                    Expected = new ProcessCapabilityNormalOutputExpected
                    {
                        LongTerm = new ProcessCapabilityNormalOutputLongTerm2 { UnderLSL = F(100 * o.Under), OverUSL = F(100 * o.Over), Total = F(100 * o.Total) },
                        ShortTerm = new ProcessCapabilityNormalOutputShortTerm2 { UnderLSL = F(100 * w.Under), OverUSL = F(100 * w.Over), Total = F(100 * w.Total) },
                    },
                },
                Points = new ProcessCapabilityNormalOutputPoints
                {
                    LongTerm = grid.Select(v => new ProcessCapabilityNormalOutputLongTerm3 { X = Calc.F(v), Y = Calc.F(x.Length * longTerm.Density(v)) }).ToList(),
                    ShortTerm = grid.Select(v => new ProcessCapabilityNormalOutputShortTerm3 { X = Calc.F(v), Y = Calc.F(x.Length * shortTerm.Density(v)) }).ToList(),
                },
            };
        }

        public static ProcessCapabilityNonnormalOutputContents ProcessCapabilityNonnormal(ProcessCapabilityNonnormalInput input)
        {
            double[] x = Distinct(input.Measures);
            (double? lsl, double? usl) = Specs(input);
            if (x.Any(v => v <= 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_POSITIVE, "비정규 공정능력 분석에는 0보다 큰 측정치만 쓸 수 있습니다.");
            }
            // Maximum-likelihood fits: exponential θ = x̄; lognormal μ, σ of ln x (divisor n); Weibull β from Σxᵝ ln x / Σxᵝ − 1/β = mean ln x,
            // η = (Σxᵝ/n)^(1/β).
            IContinuousDistribution fit;
            Func<double, double> quantile;
            switch (input.DistributionCode)
            {
                case (int)QI_DISTIBUTION_CODE.QI_DIST_EXPONENTIAL:
                    double theta = x.Average();
                    fit = new Exponential(1 / theta);
                    quantile = p => -theta * Math.Log(1 - p);
                    break;
                case (int)QI_DISTIBUTION_CODE.QI_DIST_LOGNORMAL:
                    LogNormal logNormal = new LogNormal(x.Average(Math.Log), x.Select(v => Math.Log(v)).PopulationStandardDeviation());
                    fit = logNormal;
                    quantile = logNormal.InverseCumulativeDistribution;
                    break;
                case (int)QI_DISTIBUTION_CODE.QI_DIST_WEIBULL:
                    // The equation does not change with the scale: solved on u = x / max (no overflow of xᵝ), rising in β from −∞ to −mean ln u > 0.
                    double max = x.Max();
                    double[] u = x.Select(v => v / max).ToArray();
                    double lnMean = u.Average(Math.Log);
                    double beta = Brent.FindRoot(b => u.Sum(v => Math.Pow(v, b) * Math.Log(v)) / u.Sum(v => Math.Pow(v, b)) - 1 / b - lnMean, 0.01, 1000, 1e-10, 500);
                    double eta = max * Math.Pow(u.Average(v => Math.Pow(v, beta)), 1 / beta);
                    fit = new Weibull(beta, eta);
                    quantile = p => eta * Math.Pow(-Math.Log(1 - p), 1 / beta);
                    break;
                default:
                    throw Calc.Fail(QIResponseCode.QI_ERR_DIST_NOT_SUPPORT, "지원하지 않는 분포입니다 (지수, 로그정규, 와이블만 됩니다).");
            }
            // Percentile method: X₀.₀₀₁₃₅, the median and X₀.₉₉₈₆₅ take the places of μ − 3σ, μ and μ + 3σ.
            double low = quantile(0.00135), median = quantile(0.5), high = quantile(0.99865);
            Indices o = new Indices(lsl, usl, median, median - low, high - median, fit.CumulativeDistribution);
            return new ProcessCapabilityNonnormalOutputContents
            {
                Capability = new ProcessCapabilityNonnormalOutputCapability
                {
                    LongTerm = new ProcessCapabilityNonnormalOutputLongTerm
                    {
                        Pp = F(o.P), PPL = F(o.Lower), PPU = F(o.Upper), Ppk = F(o.K),
                        ZLSL = F(o.ZLower), ZUSL = F(o.ZUpper), ZBench = F(o.ZBench), PpBench = F(o.ZBench / 3),
                    },
                },
                Performace = new ProcessCapabilityNonnormalOutputPerformace
                {
                    Observed = Observed(x, lsl, usl, (under, over, total) => new ProcessCapabilityNonnormalOutputObserved { UnderLSL = under, OverUSL = over, Total = total }),
                    Expected = new ProcessCapabilityNonnormalOutputExpected
                    {
                        LongTerm = new ProcessCapabilityNonnormalOutputLongTerm2 { UnderLSL = F(100 * o.Under), OverUSL = F(100 * o.Over), Total = F(100 * o.Total) },
                    },
                },
                Points = Grid(x, lsl, usl, 0).Select(v => (v, y: x.Length * fit.Density(v))).Where(p => double.IsFinite(p.y))
                                             .Select(p => new ProcessCapabilityNonnormalOutputPoints { X = Calc.F(p.v), Y = Calc.F(p.y) }).ToList(),
            };
        }

        /// <summary>
        /// Capability against the given spec sides: lower = (centre − LSL)/lowerSpread, upper = (USL − centre)/upperSpread, P = (USL − LSL)/(sum of
        /// the spreads), K = the smaller; expected fractions out from the distribution's CDF; Z = Φ⁻¹(1 − fraction); ZBench from the total.
        /// </summary>
        private class Indices
        {
            public double? Lower, Upper, P, K, Under, Over, Total, ZLower, ZUpper, ZBench;

            public Indices(double? lsl, double? usl, double centre, double lowerSpread, double upperSpread, Func<double, double> cdf)
            {
                Lower = (centre - lsl) / lowerSpread;
                Upper = (usl - centre) / upperSpread;
                P = (usl - lsl) / (lowerSpread + upperSpread);
                K = new[] { Lower, Upper }.Where(v => v != null).Min();
                Under = lsl == null ? null : cdf(lsl.Value);
                Over = usl == null ? null : 1 - cdf(usl.Value);
                Total = (Under ?? 0) + (Over ?? 0);
                ZLower = Under == null ? null : -Normal.InvCDF(0, 1, Under.Value);
                ZUpper = Over == null ? null : -Normal.InvCDF(0, 1, Over.Value);
                ZBench = -Normal.InvCDF(0, 1, Total.Value);
            }
        }

        /// <summary>The measures: at least two different values.</summary>
        private static double[] Distinct(IList<string> measures)
        {
            double[] x = Calc.Nums(measures, "Measures", 2);
            if (x.Distinct().Count() < 2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_DISTINCT_COUNT_2, "서로 다른 측정치가 2개 이상 있어야 합니다.");
            }
            return x;
        }

        /// <summary>LSL and USL: either may be empty, not both; USL above LSL.</summary>
        private static (double? lsl, double? usl) Specs(ProcessCapabilityNormalInput input)
        {
            double? lsl = Calc.NumOrNull(input.LowerSpecLimit, "LowerSpecLimit"), usl = Calc.NumOrNull(input.UpperSpecLimit, "UpperSpecLimit");
            if (lsl == null && usl == null)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_REQUIRE_EITHERUSLORLSL, "규격 하한과 규격 상한 중 하나는 입력되어야 합니다.");
            }
            if (usl <= lsl)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_UPPER_GT_LOWER, "규격 상한은 규격 하한보다 커야 합니다.");
            }
            return (lsl, usl);
        }

        /// <summary>σ within for individual values: 4 MR̄/d2(w), 5 median MR/d4(w) (moving ranges of length w), 6 √MSSD.</summary>
        private static double Individual(double[] x, int mode, string length)
        {
            int w = string.IsNullOrWhiteSpace(length) ? 2 : (int)Calc.Num(length, "MovingRange");
            if (w < 2 || w > x.Length)
            {
                throw Calc.Fail(QIResponseCode.QI_ERROR, "이동 범위의 길이는 2 이상, 측정치 개수 이하여야 합니다.");
            }
            double[] mr = Enumerable.Range(w - 1, x.Length - w + 1).Select(i => x.Skip(i - w + 1).Take(w).Max() - x.Skip(i - w + 1).Take(w).Min()).ToArray();
            switch (mode)
            {
                case 4:
                    return mr.Average() / Calc.D2(w);
                case 5:
                    // d4(w): the median of the range of w standard normal values, P(R ≤ r) = w∫φ(u)(Φ(u + r) − Φ(u))^(w−1)du = 1/2.
                    double d4 = Brent.FindRoot(r => w * Integrate.OnClosedInterval(u => Normal.PDF(0, 1, u) * Math.Pow(Normal.CDF(0, 1, u + r) - Normal.CDF(0, 1, u), w - 1), -8, 8) - 0.5, 0.01, 10, 1e-8, 100);
                    return mr.Median() / d4;
                case 6:
                    return Math.Sqrt(Enumerable.Range(1, x.Length - 1).Sum(i => Math.Pow(x[i] - x[i - 1], 2)) / (2 * (x.Length - 1)));
                default:
                    throw Calc.Fail(QIResponseCode.QI_ERR_STDV_EST_NOT_SUPPORT, "지원하지 않는 표준편차 추정 방법입니다.");
            }
        }

        /// <summary>Observed percent below LSL, above USL, and their total.</summary>
        private static T Observed<T>(double[] x, double? lsl, double? usl, Func<string, string, string, T> result)
        {
            double? under = lsl == null ? null : 100.0 * x.Count(v => v < lsl) / x.Length, over = usl == null ? null : 100.0 * x.Count(v => v > usl) / x.Length;
            return result(F(under), F(over), Calc.F((under ?? 0) + (over ?? 0)));
        }

        /// <summary>101 points over the data and the spec limits, a tenth of that width beyond each side (not below floor).</summary>
        private static List<double> Grid(double[] x, double? lsl, double? usl, double floor)
        {
            double lo = Math.Min(x.Min(), lsl ?? double.MaxValue), hi = Math.Max(x.Max(), usl ?? double.MinValue), pad = (hi - lo) / 10;
            lo = Math.Max(floor, lo - pad);
            hi += pad;
            return Enumerable.Range(0, 101).Select(i => lo + (hi - lo) * i / 100).ToList();
        }
    }
}
