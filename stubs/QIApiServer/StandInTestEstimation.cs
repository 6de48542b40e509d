// Stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// Test and estimation area: it computes the routes TestEstimation1POP{MEAN,VARIANCE,NONCONFORMING,PROPORTION,DEFECT,DEFECTRATE}[SUMMARY],
// TestEstimation1POP2MEAN, 1POP2MEANDIFFERECE and 1POP2MEANSUMMARY (paired t), TestEstimation2POP{MEAN,VARIANCE,NONCONFORMING,
// PROPORTION,DEFECT,DEFECTRATE}[SUMMARY] and TwoGroupsAnalysisLinearRegression from the input.
// EstimationMode: 1 two-sided interval and P, 2 upper bound and lower-tail P (H1 "<"), 3 lower bound and upper-tail P (H1 ">");
// the statistic and P only when HypothesisTest is 1.
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.Statistics;
using Newtonsoft.Json.Linq;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QIApiServer
{
    [EngineArea]
    public static class StandInTestEstimation
    {
        public static TestEstimation1POPMEANOutputContents TestEstimation1POPMEAN(TestEstimation1POPMEANInput input)
        {
            double[] x = Calc.Nums(input.Measures, "Measures", 2);
            return Calc.As<TestEstimation1POPMEANOutputContents>(OneMean(x.Length, x.Mean(), x.StandardDeviation(), input.KnownStandardDeviation, Of(input, "HypothesizedMean"), true));
        }

        public static TestEstimation1POPMEANSUMMARYOutputContents TestEstimation1POPMEANSUMMARY(TestEstimation1POPMEANSUMMARYInput input)
        {
            double n = Whole(input.SampleCount, "SampleCount", 1);
            return Calc.As<TestEstimation1POPMEANSUMMARYOutputContents>(OneMean(n, Calc.Num(input.SampleMean, "SampleMean"),
                Sd(input.SampleStandardDeviation, input.SampleVariance, input.SampleSumOfSquares, n, ""), input.KnownStandardDeviation, Of(input, "HypothesizedMean"), false));
        }

        public static TestEstimation1POPVARIANCEOutputContents TestEstimation1POPVARIANCE(TestEstimation1POPVARIANCEInput input)
        {
            double[] x = Calc.Nums(input.Measures, "Measures", 2);
            return Calc.As<TestEstimation1POPVARIANCEOutputContents>(OneVariance(x.Length, x.StandardDeviation(), Of(input, "HypothesizedStandardDeviation")));
        }

        public static TestEstimation1POPVARIANCESUMMARYOutputContents TestEstimation1POPVARIANCESUMMARY(TestEstimation1POPVARIANCESUMMARYInput input)
        {
            double n = Whole(input.SampleCount, "SampleCount", 2);
            double? s = Sd(input.SampleStandardDeviation, input.SampleVariance, input.SampleSumOfSquares, n, "");
            if (s == null)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_REQUIRE_STANDARD_DEVIATION, "표본 표준편차가 없습니다.");
            }
            return Calc.As<TestEstimation1POPVARIANCESUMMARYOutputContents>(OneVariance(n, s.Value, Of(input, "HypothesizedStandardDeviation")));
        }

        public static TestEstimation1POPNONCONFORMINGOutputContents TestEstimation1POPNONCONFORMING(TestEstimation1POPNONCONFORMINGInput input)
        {
            (double x, double n) = Events(input.Text, input.EventText, "Text");
            return Calc.As<TestEstimation1POPNONCONFORMINGOutputContents>(Proportion(x, n, Of(input, "HypothesizedCount"), true));
        }

        public static TestEstimation1POPNONCONFORMINGSUMMARYOutputContents TestEstimation1POPNONCONFORMINGSUMMARY(TestEstimation1POPNONCONFORMINGSUMMARYInput input)
        {
            return Calc.As<TestEstimation1POPNONCONFORMINGSUMMARYOutputContents>(Proportion(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1), Of(input, "HypothesizedCount"), true));
        }

        public static TestEstimation1POPPROPORTIONOutputContents TestEstimation1POPPROPORTION(TestEstimation1POPPROPORTIONInput input)
        {
            (double x, double n) = Events(input.Text, input.EventText, "Text");
            return Calc.As<TestEstimation1POPPROPORTIONOutputContents>(Proportion(x, n, Of(input, "HypothesizedRatio"), false));
        }

        public static TestEstimation1POPPROPORTIONSUMMARYOutputContents TestEstimation1POPPROPORTIONSUMMARY(TestEstimation1POPPROPORTIONSUMMARYInput input)
        {
            return Calc.As<TestEstimation1POPPROPORTIONSUMMARYOutputContents>(Proportion(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1), Of(input, "HypothesizedRatio"), false));
        }

        public static TestEstimation1POPDEFECTOutputContents TestEstimation1POPDEFECT(TestEstimation1POPDEFECTInput input)
        {
            (double x, double n) = Defects(input.Measures, input.Frequencies, "");
            return Calc.As<TestEstimation1POPDEFECTOutputContents>(Defect(x, n, Of(input, "HypothesizedCount"), false));
        }

        public static TestEstimation1POPDEFECTSUMMARYOutputContents TestEstimation1POPDEFECTSUMMARY(TestEstimation1POPDEFECTSUMMARYInput input)
        {
            return Calc.As<TestEstimation1POPDEFECTSUMMARYOutputContents>(Defect(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1), Of(input, "HypothesizedCount"), false));
        }

        public static TestEstimation1POPDEFECTRATEOutputContents TestEstimation1POPDEFECTRATE(TestEstimation1POPDEFECTRATEInput input)
        {
            (double x, double n) = Defects(input.Measures, input.Frequencies, "");
            return Calc.As<TestEstimation1POPDEFECTRATEOutputContents>(Defect(x, n, Of(input, "HypothesizedRatio"), true));
        }

        public static TestEstimation1POPDEFECTRATESUMMARYOutputContents TestEstimation1POPDEFECTRATESUMMARY(TestEstimation1POPDEFECTRATESUMMARYInput input)
        {
            return Calc.As<TestEstimation1POPDEFECTRATESUMMARYOutputContents>(Defect(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1), Of(input, "HypothesizedRatio"), true));
        }

        public static TestEstimation1POP2MEANOutputContents TestEstimation1POP2MEAN(TestEstimation1POP2MEANInput input)
        {
            double[] x1 = Calc.Nums(input.Measures, "Measures", 2), x2 = Calc.Nums(input.Measures2, "Measures2", 2);
            if (x1.Length != x2.Length)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MEASURES_MEASURES2_SIZE, "대응되는 두 표본(Measures, Measures2)의 개수가 같아야 합니다.");
            }
            double[] d = x1.Zip(x2, (a, b) => a - b).ToArray();
            return Calc.As<TestEstimation1POP2MEANOutputContents>(Paired(d.Length, d.Mean(), d.StandardDeviation(), Of(input, "HypothesizedMeanDifference"),
                Group(x1.Length, x1.Mean(), x1.StandardDeviation(), x1.StandardDeviation() / Math.Sqrt(x1.Length)),
                Group(x2.Length, x2.Mean(), x2.StandardDeviation(), x2.StandardDeviation() / Math.Sqrt(x2.Length))));
        }

        public static TestEstimation1POP2MEANDIFFERECEOutputContents TestEstimation1POP2MEANDIFFERECE(TestEstimation1POP2MEANDIFFERECEInput input)
        {
            double[] d = Calc.Nums(input.Measures, "Measures", 2);
            return Calc.As<TestEstimation1POP2MEANDIFFERECEOutputContents>(Paired(d.Length, d.Mean(), d.StandardDeviation(), Of(input, "HypothesizedMeanDifference"), null, null));
        }

        public static TestEstimation1POP2MEANSUMMARYOutputContents TestEstimation1POP2MEANSUMMARY(TestEstimation1POP2MEANSUMMARYInput input)
        {
            return Calc.As<TestEstimation1POP2MEANSUMMARYOutputContents>(Paired(Whole(input.SampleCount, "SampleCount", 2), Calc.Num(input.SampleDifferenceMean, "SampleDifferenceMean"),
                Calc.Num(input.SampleDifferenceStandardDeviation, "SampleDifferenceStandardDeviation"), Of(input, "HypothesizedMeanDifference"), null, null));
        }

        public static TestEstimation2POPMEANOutputContents TestEstimation2POPMEAN(TestEstimation2POPMEANInput input)
        {
            double[] x1 = Calc.Nums(input.Measures, "Measures", 2), x2 = Calc.Nums(input.Measures2, "Measures2", 2);
            return Calc.As<TestEstimation2POPMEANOutputContents>(TwoMeans(x1.Length, x1.Mean(), x1.StandardDeviation(), x2.Length, x2.Mean(), x2.StandardDeviation(),
                input.KnownStandardDeviation, input.KnownStandardDeviation2, input.EqualVarianceMode, Of(input, "HypothesizedMeanDifference")));
        }

        public static TestEstimation2POPMEANSUMMARYOutputContents TestEstimation2POPMEANSUMMARY(TestEstimation2POPMEANSUMMARYInput input)
        {
            double n1 = Whole(input.SampleCount, "SampleCount", 1), n2 = Whole(input.SampleCount2, "SampleCount2", 1);
            return Calc.As<TestEstimation2POPMEANSUMMARYOutputContents>(TwoMeans(
                n1, Calc.Num(input.SampleMean, "SampleMean"), Sd(input.SampleStandardDeviation, input.SampleVariance, input.SampleSumOfSquares, n1, ""),
                n2, Calc.Num(input.SampleMean2, "SampleMean2"), Sd(input.SampleStandardDeviation2, input.SampleVariance2, input.SampleSumOfSquares2, n2, "2"),
                input.KnownStandardDeviation, input.KnownStandardDeviation2, input.EqualVarianceMode, Of(input, "HypothesizedMeanDifference")));
        }

        public static TestEstimation2POPVARIANCEOutputContents TestEstimation2POPVARIANCE(TestEstimation2POPVARIANCEInput input)
        {
            double[] x1 = Calc.Nums(input.Measures, "Measures", 2), x2 = Calc.Nums(input.Measures2, "Measures2", 2);
            return Calc.As<TestEstimation2POPVARIANCEOutputContents>(TwoVariances(x1.Length, x1.Mean(), x1.StandardDeviation(), x2.Length, x2.Mean(), x2.StandardDeviation(),
                Of(input, "HypothesizedRatioStandardDeviation")));
        }

        public static TestEstimation2POPVARIANCESUMMARYOutputContents TestEstimation2POPVARIANCESUMMARY(TestEstimation2POPVARIANCESUMMARYInput input)
        {
            double n1 = Whole(input.SampleCount, "SampleCount", 2), n2 = Whole(input.SampleCount2, "SampleCount2", 2);
            double? s1 = Sd(input.SampleStandardDeviation, input.SampleVariance, input.SampleSumOfSquares, n1, "");
            double? s2 = Sd(input.SampleStandardDeviation2, input.SampleVariance2, input.SampleSumOfSquares2, n2, "2");
            if (s1 == null || s2 == null)
            {
                throw Calc.Fail(s1 == null ? QIResponseCode.QI_ERR_REQUIRE_STANDARD_DEVIATION : QIResponseCode.QI_ERR_REQUIRE_STANDARD_DEVIATION2, "두 표본의 표준편차(또는 분산, 제곱합)가 모두 있어야 합니다.");
            }
            return Calc.As<TestEstimation2POPVARIANCESUMMARYOutputContents>(TwoVariances(n1, null, s1.Value, n2, null, s2.Value, Of(input, "HypothesizedRatioStandardDeviation")));
        }

        public static TestEstimation2POPNONCONFORMINGOutputContents TestEstimation2POPNONCONFORMING(TestEstimation2POPNONCONFORMINGInput input)
        {
            (double x1, double n1) = Events(input.Text, input.EventText, "Text");
            (double x2, double n2) = Events(input.Text2, input.EventText2, "Text2");
            return Calc.As<TestEstimation2POPNONCONFORMINGOutputContents>(TwoProportions(x1, n1, x2, n2, Of(input, "HypothesizedCountDifference"), true));
        }

        public static TestEstimation2POPNONCONFORMINGSUMMARYOutputContents TestEstimation2POPNONCONFORMINGSUMMARY(TestEstimation2POPNONCONFORMINGSUMMARYInput input)
        {
            return Calc.As<TestEstimation2POPNONCONFORMINGSUMMARYOutputContents>(TwoProportions(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1),
                Whole(input.EventCount2, "EventCount2", 0), Whole(input.SampleCount2, "SampleCount2", 1), Of(input, "HypothesizedCountDifference"), true));
        }

        public static TestEstimation2POPPROPORTIONOutputContents TestEstimation2POPPROPORTION(TestEstimation2POPPROPORTIONInput input)
        {
            (double x1, double n1) = Events(input.Text, input.EventText, "Text");
            (double x2, double n2) = Events(input.Text2, input.EventText2, "Text2");
            return Calc.As<TestEstimation2POPPROPORTIONOutputContents>(TwoProportions(x1, n1, x2, n2, Of(input, "HypothesizedRatioDifference"), false));
        }

        public static TestEstimation2POPPROPORTIONSUMMARYOutputContents TestEstimation2POPPROPORTIONSUMMARY(TestEstimation2POPPROPORTIONSUMMARYInput input)
        {
            return Calc.As<TestEstimation2POPPROPORTIONSUMMARYOutputContents>(TwoProportions(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1),
                Whole(input.EventCount2, "EventCount2", 0), Whole(input.SampleCount2, "SampleCount2", 1), Of(input, "HypothesizedRatioDifference"), false));
        }

        public static TestEstimation2POPDEFECTOutputContents TestEstimation2POPDEFECT(TestEstimation2POPDEFECTInput input)
        {
            (double x1, double n1) = Defects(input.Measures, input.Frequencies, "");
            (double x2, double n2) = Defects(input.Measures2, input.Frequencies2, "2");
            return Calc.As<TestEstimation2POPDEFECTOutputContents>(TwoDefects(x1, n1, x2, n2, Of(input, "HypothesizedCountDifference"), false));
        }

        public static TestEstimation2POPDEFECTSUMMARYOutputContents TestEstimation2POPDEFECTSUMMARY(TestEstimation2POPDEFECTSUMMARYInput input)
        {
            return Calc.As<TestEstimation2POPDEFECTSUMMARYOutputContents>(TwoDefects(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1),
                Whole(input.EventCount2, "EventCount2", 0), Whole(input.SampleCount2, "SampleCount2", 1), Of(input, "HypothesizedCountDifference"), false));
        }

        public static TestEstimation2POPDEFECTRATEOutputContents TestEstimation2POPDEFECTRATE(TestEstimation2POPDEFECTRATEInput input)
        {
            (double x1, double n1) = Defects(input.Measures, input.Frequencies, "");
            (double x2, double n2) = Defects(input.Measures2, input.Frequencies2, "2");
            return Calc.As<TestEstimation2POPDEFECTRATEOutputContents>(TwoDefects(x1, n1, x2, n2, Of(input, "HypothesizedRatioDifference"), true));
        }

        public static TestEstimation2POPDEFECTRATESUMMARYOutputContents TestEstimation2POPDEFECTRATESUMMARY(TestEstimation2POPDEFECTRATESUMMARYInput input)
        {
            return Calc.As<TestEstimation2POPDEFECTRATESUMMARYOutputContents>(TwoDefects(Whole(input.EventCount, "EventCount", 0), Whole(input.SampleCount, "SampleCount", 1),
                Whole(input.EventCount2, "EventCount2", 0), Whole(input.SampleCount2, "SampleCount2", 1), Of(input, "HypothesizedRatioDifference"), true));
        }

        /// <summary>Y (Measures2) on X (Measures): least squares, its ANOVA, and the fit with its confidence and prediction bands over the X range.</summary>
        public static TwoGroupsAnalysisLinearRegressionOutputContents TwoGroupsAnalysisLinearRegression(TwoGroupsAnalysisLinearRegressionInput input)
        {
            double[] x = Calc.Nums(input.Measures, "Measures", 3), y = Calc.Nums(input.Measures2, "Measures2", 3);
            if (x.Length != y.Length)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MEASURES_MEASURES2_SIZE, "X(Measures)와 Y(Measures2)의 개수가 같아야 합니다.");
            }
            double n = x.Length, mx = x.Mean(), my = y.Mean();
            double sxx = x.Sum(v => (v - mx) * (v - mx)), syy = y.Sum(v => (v - my) * (v - my)), sxy = x.Zip(y, (a, b) => (a - mx) * (b - my)).Sum();
            if (sxx == 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_DISTINCT_COUNT_2, "X(Measures)에 서로 다른 값이 2개 이상 있어야 합니다.");
            }
            double b1 = sxy / sxx, b0 = my - b1 * mx, ssr = b1 * sxy, sse = Math.Max(0, syy - ssr), mse = sse / (n - 2), s = Math.Sqrt(mse);
            double t = StudentT.InvCDF(0, 1, n - 2, (1 + Calc.Level(input.ConfidenceLevel)) / 2), min = x.Min(), max = x.Max();
            return Calc.As<TwoGroupsAnalysisLinearRegressionOutputContents>(new
            {
                LinearRegression = new { Beta0 = Calc.F(b0), Beta1 = Calc.F(b1), StandardError = Calc.F(s), RSquare = Calc.F(100 * ssr / syy), RSquareAdj = Calc.F(100 * (1 - mse / (syy / (n - 1)))) },
                AnalysisOfVariance = new
                {
                    Regression = new { DegreeOfFreedom = Calc.I(1), SumOfSquares = Calc.F(ssr), MeanSquares = Calc.F(ssr), F = Calc.F(ssr / mse), P = Calc.F(1 - FisherSnedecor.CDF(1, n - 2, ssr / mse)) },
                    Error = new { DegreeOfFreedom = Calc.I((long)n - 2), SumOfSquares = Calc.F(sse), MeanSquares = Calc.F(mse) },
                    Total = new { DegreeOfFreedom = Calc.I((long)n - 1), SumOfSquares = Calc.F(syy) }
                },
                GuideLine = Enumerable.Range(0, 51).Select(i => min + (max - min) * i / 50).Select(gx =>
                {
                    double fit = b0 + b1 * gx, h = 1 / n + (gx - mx) * (gx - mx) / sxx;
                    return new
                    {
                        X = Calc.F(gx), Y = Calc.F(fit),
                        CILower = Calc.F(fit - t * s * Math.Sqrt(h)), CIUpper = Calc.F(fit + t * s * Math.Sqrt(h)),
                        PILower = Calc.F(fit - t * s * Math.Sqrt(1 + h)), PIUpper = Calc.F(fit + t * s * Math.Sqrt(1 + h))
                    };
                }).ToList()
            });
        }

        /// <summary>One mean: a Z test when σ is known, else a t test; the sheet form adds the null density and its critical points.</summary>
        private static object OneMean(double n, double mean, double? s, string known, Setting st, bool graph)
        {
            double? sigma = Known(known, "KnownStandardDeviation");
            if (sigma == null && s == null)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_REQUIRE_STANDARD_DEVIATION, "표본 표준편차가 없습니다.");
            }
            if (sigma == null && n < 2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_2, "t 검정에는 표본이 2개 이상 있어야 합니다.");
            }
            double se = (sigma ?? s.Value) / Math.Sqrt(n), stat = (mean - st.H) / se;
            Dist d = sigma != null ? Dist.Z() : Dist.T(n - 1);
            return new
            {
                N = Calc.I((long)n), Mean = Calc.F(mean), StandardDeviation = s == null ? null : Calc.F(s.Value), SEMean = Calc.F(se),
                ConfidenceInterval = st.Ci(mean, se, d),
                Z = sigma != null ? st.Stat(stat) : null, T = sigma == null ? st.Stat(stat) : null, P = st.P(d.Cdf(stat)),
                Graph = !graph ? null : new
                {
                    Points = Enumerable.Range(-40, 81).Select(i => Point(d, i / 10.0)).ToList(),
                    RejectRegion = (st.Mode == 1 ? new[] { d.Inv(st.Hi), d.Inv(st.Lo) } : new[] { d.Inv(st.Mode == 2 ? st.Lo : st.Hi) }).Select(x => Point(d, x)).ToList()
                }
            };
        }

        /// <summary>One variance: χ² intervals for σ² and σ, χ² = (n−1)s²/σ₀².</summary>
        private static object OneVariance(double n, double s, Setting st)
        {
            if (st.Test && st.H <= 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_HYPOTHESIZED_STANDARD_DEVIATION_RANGE, "가설 표준편차는 0보다 커야 합니다.");
            }
            double ss = (n - 1) * s * s, lower = ss / ChiSquared.InvCDF(n - 1, st.Hi), upper = ss / ChiSquared.InvCDF(n - 1, st.Lo);
            double chi = st.Test ? ss / (st.H * st.H) : 0;
            return new
            {
                N = Calc.I((long)n),
                StandardDeviation = new { Value = Calc.F(s), ConfidenceInterval = st.Ci(Math.Sqrt(lower), Math.Sqrt(upper)) },
                Variance = new { Value = Calc.F(s * s), ConfidenceInterval = st.Ci(lower, upper) },
                Chi = st.Stat(chi), P = st.P(ChiSquared.CDF(n - 1, chi))
            };
        }

        /// <summary>One proportion (normal approximation); count: the interval and the hypothesis on the count scale, N·p.</summary>
        private static object Proportion(double x, double n, Setting st, bool count)
        {
            if (x > n)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_COUNT_GT_SUBGROUP, "사건 수는 표본 크기보다 클 수 없습니다.");
            }
            double k = count ? n : 1, p = x / n, p0 = st.H / k, se = Math.Sqrt(p * (1 - p) / n);
            if (st.Test && (p0 <= 0 || p0 >= 1))
            {
                throw count ? Calc.Fail(QIResponseCode.QI_ERR_HYPOTHESIZED_COUNT_RANGE, "가설 부적합품수는 0보다 크고 표본 크기보다 작아야 합니다.")
                            : Calc.Fail(QIResponseCode.QI_ERR_HYPOTHESIZED_RATIO_RANGE, "가설 비율은 0보다 크고 1보다 작아야 합니다.");
            }
            double z = st.Test ? (p - p0) / Math.Sqrt(p0 * (1 - p0) / n) : 0;
            Dist d = Dist.Z();
            return new
            {
                Event = Calc.I((long)x), Count = Calc.I((long)n), EventRate = Calc.F(p),
                ConfidenceInterval = st.Ci(k * Math.Max(0, p - d.Inv(st.Hi) * se), k * Math.Min(1, p - d.Inv(st.Lo) * se)),
                Z = st.Stat(z), P = st.P(d.Cdf(z))
            };
        }

        /// <summary>Defects X in N units: exact Poisson interval for the total (rate: for X/N), Z = (X−c₀)/√c₀ with c₀ = N·u₀ for a rate.</summary>
        private static object Defect(double x, double n, Setting st, bool rate)
        {
            if (n <= 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_1, "표본 크기는 0보다 커야 합니다.");
            }
            double k = rate ? 1 / n : 1, c0 = rate ? st.H * n : st.H;
            if (st.Test && c0 <= 0)
            {
                throw Calc.Fail(rate ? QIResponseCode.QI_ERR_HYPOTHESIZED_RATIO_RANGE : QIResponseCode.QI_ERR_HYPOTHESIZED_COUNT_RANGE, "가설 값은 0보다 커야 합니다.");
            }
            double lower = x == 0 ? 0 : ChiSquared.InvCDF(2 * x, st.Lo) / 2, upper = ChiSquared.InvCDF(2 * x + 2, st.Hi) / 2;
            double z = st.Test ? (x - c0) / Math.Sqrt(c0) : 0;
            return new
            {
                Event = rate ? null : Calc.F(x), Count = rate ? null : Calc.F(n), SampleRatio = rate ? Calc.F(x / n) : null,
                ConfidenceInterval = st.Ci(k * lower, k * upper),
                Z = st.Stat(z), P = st.P(Dist.Z().Cdf(z))
            };
        }

        /// <summary>Paired t on the differences d: T = (d̄−δ₀)/(s_d/√n).</summary>
        private static object Paired(double n, double mean, double sd, Setting st, object group1, object group2)
        {
            double se = sd / Math.Sqrt(n), stat = (mean - st.H) / se;
            Dist d = Dist.T(n - 1);
            return new
            {
                Group1 = group1, Group2 = group2,
                Difference = new { N = Calc.I((long)n), Mean = Calc.F(mean), StandardDeviation = Calc.F(sd), SEMean = Calc.F(se), ConfidenceInterval = st.Ci(mean, se, d) },
                T = st.Stat(stat), P = st.P(d.Cdf(stat))
            };
        }

        /// <summary>Two means: Z with both σ known; else t, pooled (equal = 1, n₁+n₂−2 df) or Welch (Satterthwaite df).</summary>
        private static object TwoMeans(double n1, double m1, double? s1, double n2, double m2, double? s2, string known1, string known2, int equal, Setting st)
        {
            double? k1 = Known(known1, "KnownStandardDeviation"), k2 = Known(known2, "KnownStandardDeviation2");
            bool z = k1 != null || k2 != null;
            if (z ? k1 == null || k2 == null : s1 == null || s2 == null)
            {
                throw Calc.Fail(z ? QIResponseCode.QI_ERR_REQUIRE_KNOWN_STANDARD_DEVIATION : QIResponseCode.QI_ERR_REQUIRE_STANDARD_DEVIATION,
                                z ? "두 모집단의 알려진 표준편차가 모두 있어야 합니다." : "두 표본의 표준편차(또는 분산, 제곱합)가 모두 있어야 합니다.");
            }
            if (!z && (n1 < 2 || n2 < 2))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_2, "t 검정에는 각 표본이 2개 이상 있어야 합니다.");
            }
            double v1 = Math.Pow(k1 ?? s1.Value, 2) / n1, v2 = Math.Pow(k2 ?? s2.Value, 2) / n2;
            double df = equal == 1 ? n1 + n2 - 2 : (v1 + v2) * (v1 + v2) / (v1 * v1 / (n1 - 1) + v2 * v2 / (n2 - 1));
            double se = z || equal != 1 ? Math.Sqrt(v1 + v2) : Math.Sqrt(((n1 - 1) * v1 * n1 + (n2 - 1) * v2 * n2) / (n1 + n2 - 2) * (1 / n1 + 1 / n2));
            double stat = (m1 - m2 - st.H) / se;
            Dist d = z ? Dist.Z() : Dist.T(df);
            return new
            {
                Group1 = Group(n1, m1, s1, Math.Sqrt(v1)), Group2 = Group(n2, m2, s2, Math.Sqrt(v2)),
                ConfidenceInterval = st.Ci(m1 - m2, se, d),
                Z = z ? st.Stat(stat) : null, T = z ? null : st.Stat(stat), P = st.P(d.Cdf(stat)), DegreeOfFreedom = z ? null : Calc.F(df)
            };
        }

        /// <summary>Two variances: F intervals for σ₁²/σ₂² and σ₁/σ₂, F = (s₁²/s₂²)/ρ₀².</summary>
        private static object TwoVariances(double n1, double? m1, double s1, double n2, double? m2, double s2, Setting st)
        {
            if (st.Test && st.H <= 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_HYPOTHESIZED_RATIO_STANDARD_DEVIATION_RANGE, "가설 표준편차 비는 0보다 커야 합니다.");
            }
            double r = s1 * s1 / (s2 * s2), lower = r / FisherSnedecor.InvCDF(n1 - 1, n2 - 1, st.Hi), upper = r / FisherSnedecor.InvCDF(n1 - 1, n2 - 1, st.Lo);
            double f = st.Test ? r / (st.H * st.H) : 0;
            return new
            {
                Group1 = new { N = Calc.I((long)n1), Mean = m1 == null ? null : Calc.F(m1.Value), StandardDeviation = Calc.F(s1), Variance = Calc.F(s1 * s1) },
                Group2 = new { N = Calc.I((long)n2), Mean = m2 == null ? null : Calc.F(m2.Value), StandardDeviation = Calc.F(s2), Variance = Calc.F(s2 * s2) },
                StandardDeviation = new { ConfidenceInterval = st.Ci(Math.Sqrt(lower), Math.Sqrt(upper)) },
                Variance = new { ConfidenceInterval = st.Ci(lower, upper) },
                F = st.Stat(f), P = st.P(FisherSnedecor.CDF(n1 - 1, n2 - 1, f))
            };
        }

        /// <summary>Two proportions (normal approximation, Z pooled when the hypothesised difference is 0); count: on the count scale of a common N.</summary>
        private static object TwoProportions(double x1, double n1, double x2, double n2, Setting st, bool count)
        {
            if (x1 > n1 || x2 > n2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_COUNT_GT_SUBGROUP, "사건 수는 표본 크기보다 클 수 없습니다.");
            }
            if (count && n1 != n2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_SAMPLE_SAMPLE2_SIZE, "두 표본의 크기가 같아야 합니다.");
            }
            double k = count ? n1 : 1, p1 = x1 / n1, p2 = x2 / n2, d0 = st.H / k, pooled = (x1 + x2) / (n1 + n2);
            if (st.Test && Math.Abs(d0) >= 1)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_HYPOTHESIZED_RATIO_DIFFERENCE_RANGE, count ? "가설 부적합품수 차이는 표본 크기보다 작아야 합니다." : "가설 비율 차이는 -1보다 크고 1보다 작아야 합니다.");
            }
            double se = Math.Sqrt(p1 * (1 - p1) / n1 + p2 * (1 - p2) / n2);
            double z = (p1 - p2 - d0) / (d0 == 0 ? Math.Sqrt(pooled * (1 - pooled) * (1 / n1 + 1 / n2)) : se);
            Dist d = Dist.Z();
            return new
            {
                Sample1 = new { Event = Calc.I((long)x1), Count = count ? null : Calc.I((long)n1), EventRate = Calc.F(p1) },
                Sample2 = new { Event = Calc.I((long)x2), Count = count ? null : Calc.I((long)n2), EventRate = Calc.F(p2) },
                Count = count ? Calc.I((long)n1) : null,
                EstimatedCountDifference = count ? Calc.I((long)(x1 - x2)) : null, EstimatedRatioDifference = count ? null : Calc.F(p1 - p2),
                ConfidenceInterval = st.Ci(k * (p1 - p2 - d.Inv(st.Hi) * se), k * (p1 - p2 - d.Inv(st.Lo) * se)),
                Z = st.Stat(z), P = st.P(d.Cdf(z))
            };
        }

        /// <summary>Two defect totals of a common N (√(X₁+X₂)), or two defect rates Xᵢ/Nᵢ (√(u₁/N₁+u₂/N₂)); normal intervals and Z.</summary>
        private static object TwoDefects(double x1, double n1, double x2, double n2, Setting st, bool rate)
        {
            if (n1 <= 0 || n2 <= 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_1, "표본 크기는 0보다 커야 합니다.");
            }
            if (!rate && n1 != n2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_SAMPLE_SAMPLE2_SIZE, "두 표본의 크기가 같아야 합니다.");
            }
            double e1 = rate ? x1 / n1 : x1, e2 = rate ? x2 / n2 : x2, se = rate ? Math.Sqrt(e1 / n1 + e2 / n2) : Math.Sqrt(x1 + x2);
            double z = (e1 - e2 - st.H) / se;
            Dist d = Dist.Z();
            return new
            {
                Sample1 = rate ? (object)new { Ratio = Calc.F(e1) } : new { Event = Calc.F(x1) },
                Sample2 = rate ? (object)new { Ratio = Calc.F(e2) } : new { Event = Calc.F(x2) },
                Count = rate ? null : Calc.F(n1),
                ConfidenceInterval = st.Ci(e1 - e2, se, d),
                Z = st.Stat(z), P = st.P(d.Cdf(z))
            };
        }

        private static object Group(double n, double mean, double? sd, double se) =>
            new { N = Calc.I((long)n), Mean = Calc.F(mean), StandardDeviation = sd == null ? null : Calc.F(sd.Value), SEMean = Calc.F(se) };

        private static object Point(Dist d, double x) => new { X = Calc.F(x), Y = Calc.F(d.Pdf(x)) };

        /// <summary>The shared settings of a route's input, with its hypothesised value under the given member.</summary>
        private static Setting Of(object input, string member)
        {
            Func<string, object> get = name => input.GetType().GetProperty(name).GetValue(input);
            return new Setting(Calc.Level((string)get("ConfidenceLevel")), (int)get("EstimationMode"), (int)get("HypothesisTest") == 1, (string)get(member), member);
        }

        /// <summary>A whole number of at least min.</summary>
        private static double Whole(string text, string member, int min)
        {
            double value = Calc.Num(text, member);
            if (value < min || value != Math.Floor(value))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_INTEGER_NOT_NEGATIVE, string.Format("{0} 값은 {1} 이상의 정수여야 합니다.", member, min));
            }
            return value;
        }

        /// <summary>A known σ ("" = not known), above 0.</summary>
        private static double? Known(string text, string member)
        {
            double? sigma = Calc.NumOrNull(text, member);
            if (sigma <= 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_STANDARD_DEVIATION_POSITIVE, member + " 값은 0보다 커야 합니다.");
            }
            return sigma;
        }

        /// <summary>s from whichever summary is given: the standard deviation, the variance, or the sum of squares Σ(x−x̄)² (over n−1).</summary>
        private static double? Sd(string sd, string variance, string squares, double n, string suffix)
        {
            double? s = Calc.NumOrNull(sd, "SampleStandardDeviation" + suffix), v = Calc.NumOrNull(variance, "SampleVariance" + suffix), q = Calc.NumOrNull(squares, "SampleSumOfSquares" + suffix);
            double? result = s ?? (v != null ? Math.Sqrt(v.Value) : q != null ? Math.Sqrt(q.Value / (n - 1)) : (double?)null);
            if (result != null && !(result >= 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_STANDARD_DEVIATION_POSITIVE, "표본 표준편차(분산, 제곱합)는 0 이상이어야 합니다.");
            }
            return result;
        }

        /// <summary>X = the cells equal to the event text, N = all cells.</summary>
        private static (double x, double n) Events(IList<string> text, string eventText, string member)
        {
            if (text == null || text.Count == 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_1, member + "에 값이 1개 이상 있어야 합니다.");
            }
            if (string.IsNullOrWhiteSpace(eventText))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_REQUIRE_SAMPLE_EVENT_COUNT, "사건 값(EventText)이 없습니다.");
            }
            return (text.Count(t => (t ?? "").Trim() == eventText.Trim()), text.Count);
        }

        /// <summary>X = Σ defects·frequency, N = Σ frequency (no frequencies: 1 each).</summary>
        private static (double x, double n) Defects(IList<string> measures, object frequencies, string suffix)
        {
            double[] m = Calc.Nums(measures, "Measures" + suffix, 1);
            double[] f = Calc.Nums(frequencies as IList<string> ?? (frequencies as JArray)?.Select(t => (string)t).ToList(), "Frequencies" + suffix, 0);
            if (f.Length == 0)
            {
                f = m.Select(v => 1.0).ToArray();
            }
            if (f.Length != m.Length)
            {
                throw Calc.Fail(suffix == "" ? QIResponseCode.QI_ERR_MEASURES_FREQUENCY_SIZE : QIResponseCode.QI_ERR_MEASURES2_FREQUENCY2_SIZE, "측정값과 빈도의 개수가 같아야 합니다.");
            }
            if (m.Concat(f).Any(v => v < 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_NOT_NEGATIVE, "결점 수와 빈도는 0 이상이어야 합니다.");
            }
            return (m.Zip(f, (a, b) => a * b).Sum(), f.Sum());
        }

        private sealed class Dist
        {
            public Func<double, double> Cdf, Inv, Pdf;

            public static Dist Z() => new Dist { Cdf = x => Normal.CDF(0, 1, x), Inv = p => Normal.InvCDF(0, 1, p), Pdf = x => Normal.PDF(0, 1, x) };

            public static Dist T(double df) => new Dist { Cdf = x => StudentT.CDF(0, 1, df, x), Inv = p => StudentT.InvCDF(0, 1, df, p), Pdf = x => StudentT.PDF(0, 1, df, x) };
        }

        /// <summary>EstimationMode, HypothesisTest and the hypothesised value; Lo/Hi are the quantile levels of the interval's bounds.</summary>
        private sealed class Setting
        {
            public readonly int Mode;
            public readonly bool Test;
            public readonly double H, Lo, Hi;

            public Setting(double level, int mode, bool test, string hypothesized, string member)
            {
                if (mode < 1 || mode > 3)
                {
                    throw Calc.Fail(QIResponseCode.QI_ERR_ESTMODE_NOT_SUPPORT, "추정 방식(EstimationMode)은 1, 2, 3 중 하나여야 합니다.");
                }
                Mode = mode;
                Test = test;
                H = test ? Calc.Num(hypothesized, member) : 0;
                Lo = mode == 1 ? (1 - level) / 2 : 1 - level;
                Hi = 1 - Lo;
            }

            public object Ci(double lower, double upper) => new { LowerBound = Mode == 2 ? null : Calc.F(lower), UpperBound = Mode == 3 ? null : Calc.F(upper) };

            public object Ci(double estimate, double se, Dist d) => Ci(estimate - d.Inv(Hi) * se, estimate - d.Inv(Lo) * se);

            public string Stat(double value) => Test ? Calc.F(value) : null;

            public string P(double cdf) => Test ? Calc.F(Mode == 1 ? 2 * Math.Min(cdf, 1 - cdf) : Mode == 2 ? cdf : 1 - cdf) : null;
        }
    }
}
