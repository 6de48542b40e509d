// Part of the stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// It computes the distribution-fit routes DistributionTestNormal, DistributionTestLognormal, DistributionTestExponential and
// DistributionTestWeibull: the probability plot of the fitted distribution (points at the plotting positions, guide lines with their
// confidence bounds), Anderson–Darling A², A* and its p-value, and the plot's R². ProbabilityPlot, shared with the reliability routes
// (StandInReliability.cs), holds the plotting positions, the Weibull fit, Anderson–Darling and the guide lines.
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.Statistics;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QIApiServer
{
    [EngineArea]
    public static class StandInDistributionTest
    {
        public static DistributionTestNormalOutputContents DistributionTestNormal(DistributionTestNormalInput input) =>
            Test(1, input.Values, input.ConfidenceLevel, input.EstimatedMode);

        public static DistributionTestLognormalOutputContents DistributionTestLognormal(DistributionTestLognormalInput input) =>
            Calc.As<DistributionTestLognormalOutputContents>(Test(3, input.Values, input.ConfidenceLevel, input.EstimatedMode));

        public static DistributionTestExponentialOutputContents DistributionTestExponential(DistributionTestExponentialInput input) =>
            Calc.As<DistributionTestExponentialOutputContents>(Test(2, input.Values, input.ConfidenceLevel, input.EstimatedMode));

        public static DistributionTestWeibullOutputContents DistributionTestWeibull(DistributionTestWeibullInput input) =>
            Calc.As<DistributionTestWeibullOutputContents>(Test(4, input.Values, input.ConfidenceLevel, input.EstimatedMode));

        // Normal: x̄ and s; lognormal: the same of ln x; exponential: θ = x̄; Weibull: rank regression on the plotting positions.
        private static DistributionTestNormalOutputContents Test(int code, IList<string> texts, string confidenceText, int mode)
        {
            double[] values = Calc.Nums(texts, "Values", 2).OrderBy(v => v).ToArray();
            if (code != 1 && values.Any(v => v <= 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_POSITIVE, "값은 모두 0보다 커야 합니다.");
            }
            double confidence = Calc.Fraction(confidenceText, "ConfidenceLevel", QIResponseCode.QI_ERR_CL_RANGE, "신뢰수준은");
            double[] scaled = code == 3 ? values.Select(v => Math.Log(v)).ToArray() : values;
            double mean = values.Mean(), deviation = values.StandardDeviation(), location = scaled.Mean(), scale = scaled.StandardDeviation();
            if (!(deviation > 0 && scale > 0))
            {
                throw ProbabilityPlot.NoSpread();
            }
            bool[] failed = values.Select(v => true).ToArray();
            double[] positions = ProbabilityPlot.Positions(failed, mode);
            FittedDistribution fit = code == 4 ? ProbabilityPlot.Weibull(values, failed, positions)
                : new FittedDistribution(code, code == 2 ? mean : location, scale, values.Length,
                                         new[,] { { scale * scale / values.Length, 0 }, { 0, scale * scale / (2.0 * values.Length) } });
            DistributionTestNormalOutputContents plot = ProbabilityPlot.Plot(fit, values, failed, positions, confidence);
            plot.N = Calc.I(values.Length);
            plot.Mean = Calc.F(mean);
            plot.StandardDeviation = Calc.F(deviation);
            return plot;
        }
    }

    /// <summary>
    /// A fitted distribution (code 1 normal, 2 exponential, 3 lognormal, 4 Weibull). Normal and lognormal: A = μ, B = σ (of ln x);
    /// exponential: A = θ; Weibull: the smallest-extreme-value parameters of ln t, A = u = ln η, B = b = 1/β. Cov: that of (A, B).
    /// </summary>
    internal sealed class FittedDistribution
    {
        public readonly int Code, N;
        public readonly double A, B;
        public readonly double[,] Cov;

        public FittedDistribution(int code, double a, double b, int n, double[,] cov)
        {
            Code = code;
            A = a;
            B = b;
            N = n;
            Cov = cov;
        }

        public double Cdf(double x) => Code == 2 ? 1 - Math.Exp(-x / A) : Code == 4 ? 1 - Math.Exp(-Math.Exp((Math.Log(x) - A) / B))
                                     : Normal.CDF(A, B, Code == 3 ? Math.Log(x) : x);

        /// <summary>The p-quantile and its two-sided bounds at confidence c: exponential from χ²(2n) of θ, the others on the
        /// location-scale scale, A + B·q ± z·√(Var A + q²·Var B + 2q·Cov).</summary>
        public (double center, double lower, double upper) Quantile(double p, double c)
        {
            if (Code == 2)
            {
                double w = -Math.Log(1 - p);
                return (A * w, 2 * N * A * w / ChiSquared.InvCDF(2 * N, (1 + c) / 2), 2 * N * A * w / ChiSquared.InvCDF(2 * N, (1 - c) / 2));
            }
            double q = ProbabilityPlot.Z(Code, p), y = A + B * q, half = Normal.InvCDF(0, 1, (1 + c) / 2) * Math.Sqrt(Cov[0, 0] + q * q * Cov[1, 1] + 2 * q * Cov[0, 1]);
            return Code == 1 ? (y, y - half, y + half) : (Math.Exp(y), Math.Exp(y - half), Math.Exp(y + half));
        }
    }

    /// <summary>
    /// The probability plot shared by the distribution-fit and reliability routes.
    /// </summary>
    internal static class ProbabilityPlot
    {
        private static readonly double[] references = { 0.001, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 0.95, 0.98, 0.99, 0.995, 0.999 };

        public static EngineInputException NoSpread() => Calc.Fail(QIResponseCode.QI_ERR_MIN_DISTINCT_COUNT_2, "서로 다른 값이 2개 이상 있어야 합니다.");

        /// <summary>The plot's axis value of a probability: Φ⁻¹(p) (normal, lognormal), −ln(1−p) (exponential), ln(−ln(1−p)) (Weibull).</summary>
        public static double Z(int code, double p) => code == 2 ? -Math.Log(1 - p) : code == 4 ? Math.Log(-Math.Log(1 - p)) : Normal.InvCDF(0, 1, p);

        /// <summary>Plotting positions of the failures, in time order (suspensions after failures at equal times): mode 1 median
        /// rank (j−0.3)/(n+0.4), 2 mean rank j/(n+1), with j Johnson's adjusted rank; 3 Kaplan–Meier, the mean of the estimates just
        /// before and at the failure ((i−0.5)/n without suspensions).</summary>
        public static double[] Positions(bool[] failed, int mode)
        {
            if (mode < 1 || mode > 3)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_ESTMODE_NOT_SUPPORT, "추정 방법은 1(메디안 등급), 2(평균 등급), 3(카플란-마이어) 중 하나여야 합니다.");
            }
            int n = failed.Length;
            double rank = 0, survival = 1;
            List<double> positions = new List<double>();
            for (int i = 0; i < n; i++)
            {
                if (failed[i])
                {
                    double before = survival;
                    rank += (n + 1 - rank) / (n - i + 1.0);
                    survival *= (n - i - 1.0) / (n - i);
                    positions.Add(mode == 1 ? (rank - 0.3) / (n + 0.4) : mode == 2 ? rank / (n + 1) : 1 - (before + survival) / 2);
                }
            }
            return positions.ToArray();
        }

        /// <summary>Weibull by rank regression of ln t on ln(−ln(1−F)) over the failures; Cov from the observed information of the
        /// smallest-extreme-value likelihood of ln t (failures and suspensions) at those estimates.</summary>
        public static FittedDistribution Weibull(double[] times, bool[] failed, double[] positions)
        {
            double[] x = times.Where((t, i) => failed[i]).Select(v => Math.Log(v)).ToArray(), w = positions.Select(p => Z(4, p)).ToArray();
            (double u, double b) = MathNet.Numerics.Fit.Line(w, x);
            if (!(b > 0))
            {
                throw NoSpread();
            }
            double huu = 0, hub = 0, hbb = 0;
            for (int i = 0; i < times.Length; i++)
            {
                double z = (Math.Log(times[i]) - u) / b, e = Math.Exp(z), d = failed[i] ? 1 : 0, g = d - e;
                huu += e;
                hub += e * z - g;
                hbb += e * z * z - 2 * g * z - d;
            }
            double k = b * b / (huu * hbb - hub * hub);
            return new FittedDistribution(4, u, b, times.Length, new[,] { { k * hbb, -k * hub }, { -k * hub, k * huu } });
        }

        /// <summary>Points {Value, Z} of the failures, GuideLine {ZReference, CenterValue, LowerValue, UpperValue}, AD, ADStar, P, RSquare.</summary>
        public static DistributionTestNormalOutputContents Plot(FittedDistribution fit, double[] times, bool[] failed, double[] positions, double confidence)
        {
            int n = times.Length;
            double[] x = times.Where((t, i) => failed[i]).ToArray(), z = positions.Select(p => Z(fit.Code, p)).ToArray();
            double[] f = x.Select(v => Math.Min(Math.Max(fit.Cdf(v), 1e-300), 1 - 1e-15)).ToArray();
            double a2 = AndersonDarling(f, n, failed.All(d => d) ? 1 : fit.Cdf(times.Where((t, i) => !failed[i]).Max()));
            double aStar = a2 * (fit.Code == 2 ? 1 + 0.6 / n : fit.Code == 4 ? 1 + 0.2 / Math.Sqrt(n) : 1 + 0.75 / n + 2.25 / (n * n));
            double r = Correlation.Pearson(fit.Code == 3 || fit.Code == 4 ? x.Select(v => Math.Log(v)) : x, z);
            return new DistributionTestNormalOutputContents
            {
                AD = Calc.F(a2),
                ADStar = Calc.F(aStar),
                P = Calc.F(PValue(fit.Code, aStar)),
                RSquare = Calc.F(r * r),
                Points = x.Select((v, i) => new DistributionTestNormalOutputPoint { Value = Calc.F(v), Z = Calc.F(z[i]) }).ToList(),
                GuideLine = references.Select(p => (p, q: fit.Quantile(p, confidence))).Select(g => new DistributionTestNormalOutputGuideLine
                {
                    ZReference = Calc.F(Z(fit.Code, g.p)),
                    CenterValue = Calc.F(g.q.center),
                    LowerValue = Calc.F(g.q.lower),
                    UpperValue = Calc.F(g.q.upper),
                }).ToList(),
            };
        }

        /// <summary>A² = n∫₀ᵗ (Fₙ − F)²/(F(1−F)) dF over the sorted F values z of the failures; t = 1 for a complete sample, else F at
        /// the censoring time (Pettitt and Stephens). On [zᵢ, zᵢ₊₁) Fₙ = c = i/n and ∫(c−z)²/(z(1−z))dz = −z + c²ln z − (1−c)²ln(1−z).</summary>
        private static double AndersonDarling(double[] z, int n, double t)
        {
            Func<double, double, double> g = (c, v) => -v + (c == 0 ? 0 : c * c * Math.Log(v)) - (c == 1 ? 0 : (1 - c) * (1 - c) * Math.Log(1 - v));
            double sum = 0;
            for (int i = 0; i <= z.Length; i++)
            {
                double c = (double)i / n;
                sum += g(c, i == z.Length ? t : z[i]) - g(c, i == 0 ? 0 : z[i - 1]);
            }
            return n * sum;
        }

        /// <summary>The p-value of A* (D'Agostino and Stephens 1986): the exponential formula for the exponential; the normal one for
        /// normal, lognormal and Weibull, whose A*(1+0.2/√n) has nearly the normal case's percentage points (0.637, 0.757, 0.877, 1.038
        /// at 10, 5, 2.5, 1%, against 0.631, 0.752, 0.873, 1.035).</summary>
        private static double PValue(int code, double a)
        {
            double[] k = code == 2 ? new[] { 0.26, 0.51, 0.95, -12.2204, 67.459, -110.3, -6.1327, 20.218, -18.663, 0.9209, -3.353, 0.3, 0.731, -3.009, 0.15 }
                                   : new[] { 0.2, 0.34, 0.6, -13.436, 101.14, -223.73, -8.318, 42.796, -59.938, 0.9177, -4.279, -1.38, 1.2937, -5.709, 0.0186 };
            int piece = a < k[0] ? 0 : a < k[1] ? 1 : a < k[2] ? 2 : 3;
            double e = Math.Exp(k[3 + 3 * piece] + k[4 + 3 * piece] * a + k[5 + 3 * piece] * a * a);
            return piece < 2 ? 1 - e : a < 10 ? e : 0;
        }
    }
}
