// Part of the stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// It computes the sample-size routes SampleSizeZ, SampleSizeT, SampleSizeP1, SampleSizeP2 (the smallest n reaching the power, and the
// power at it) and SampleSizeR (zero-failure demonstration), and the reliability routes ReliabilityTotal, ReliabilityType1 and
// ReliabilityType2 (a Weibull fit of complete, time-censored or failure-censored life data, with the probability plot of
// StandInDistributionTest.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QIApiServer
{
    [EngineArea]
    public static class StandInReliability
    {
        public static SampleSizeZOutputContents SampleSizeZ(SampleSizeZInput input)
        {
            (double alpha, double power) = Levels(input.ConfidenceLevel, input.StatisticalPower);
            double difference = Calc.Positive(input.StandardError, "StandardError", QIResponseCode.QI_ERR_STANDARD_ERROR_POSITIVE, "표준 오차는");
            double sigma = Calc.Positive(input.StandardDeviation, "StandardDeviation", QIResponseCode.QI_ERR_STANDARD_DEVIATION_POSITIVE, "표준 편차는");
            (long n, double reached) = Search(m => NormalPower(input.TailMode, alpha, difference * Math.Sqrt(m), sigma, sigma), power,
                                              Start(input.TailMode, alpha, power, difference, sigma, sigma), 1);
            return new SampleSizeZOutputContents { SampleSize = Calc.I(n), RealStatisticalPower = Calc.F(reached) };
        }

        // One-sample t: power from the noncentral t (n−1 df, δ = E√n/σ), E over S ~ χ(n−1) of Φ(δ − c·S/√(n−1)) (+ Φ(−δ − c·S/√(n−1))).
        public static SampleSizeTOutputContents SampleSizeT(SampleSizeTInput input)
        {
            (double alpha, double power) = Levels(input.ConfidenceLevel, input.StatisticalPower);
            double delta = Calc.Positive(input.StandardError, "StandardError", QIResponseCode.QI_ERR_STANDARD_ERROR_POSITIVE, "표준 오차는")
                         / Calc.Positive(input.StandardDeviationExpected, "StandardDeviationExpected", QIResponseCode.QI_ERR_STANDARD_DEVIATION_POSITIVE, "기대 표준 편차는");
            Func<long, double> tPower = m =>
            {
                double nu = m - 1, c = StudentT.InvCDF(0, 1, nu, 1 - alpha / Tails(input.TailMode)), d = delta * Math.Sqrt(m);
                return Integrate.GaussLegendre(s => Math.Exp(Chi.PDFLn(nu, s)) * (Normal.CDF(0, 1, d - c * s / Math.Sqrt(nu))
                                                    + (Tails(input.TailMode) == 2 ? Normal.CDF(0, 1, -d - c * s / Math.Sqrt(nu)) : 0)),
                                               Math.Max(0, Math.Sqrt(nu) - 10), Math.Sqrt(nu) + 10, 128);
            };
            (long n, double reached) = Search(tPower, power, Math.Max(2, Start(input.TailMode, alpha, power, delta, 1, 1)), 2);
            return new SampleSizeTOutputContents { SampleSize = Calc.I(n), RealStatisticalPower = Calc.F(reached) };
        }

        // One proportion p₀ against p₁ = p₀ ± E (the side toward 0.5), normal approximation.
        public static SampleSizeP1OutputContents SampleSizeP1(SampleSizeP1Input input)
        {
            (double alpha, double power) = Levels(input.ConfidenceLevel, input.StatisticalPower);
            double p0 = Calc.Fraction(input.ResponseRate, "ResponseRate", QIResponseCode.QI_ERR_RESPONSE_RATE_RANGE, "응답률은");
            double margin = Calc.Fraction(input.MarginOfError, "MarginOfError", QIResponseCode.QI_ERR_MARGIN_OF_ERROR_RANGE, "허용 오차는");
            double p1 = p0 <= 0.5 ? p0 + margin : p0 - margin;
            if (!(p1 > 0 && p1 < 1))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MARGIN_OF_ERROR_RANGE, "응답률 ± 허용 오차는 0과 1 사이여야 합니다.");
            }
            double s0 = Math.Sqrt(p0 * (1 - p0)), s1 = Math.Sqrt(p1 * (1 - p1));
            (long n, double reached) = Search(m => NormalPower(input.TailMode, alpha, margin * Math.Sqrt(m), s0, s1), power, Start(input.TailMode, alpha, power, margin, s0, s1), 1);
            return new SampleSizeP1OutputContents { SampleSize = Calc.I(n), RealStatisticalPower = Calc.F(reached) };
        }

        // Two proportions, n per group, normal approximation with the pooled p̄ under H0.
        public static SampleSizeP2OutputContents SampleSizeP2(SampleSizeP2Input input)
        {
            (double alpha, double power) = Levels(input.ConfidenceLevel, input.StatisticalPower);
            double p1 = Calc.Fraction(input.ResponseRate, "ResponseRate", QIResponseCode.QI_ERR_RESPONSE_RATE_RANGE, "응답률은");
            double p2 = Calc.Fraction(input.ResponseRate2, "ResponseRate2", QIResponseCode.QI_ERR_RESPONSE_RATE_RANGE2, "응답률 2는");
            if (p1 == p2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_RESPONSE_RATE_RANGE2, "두 응답률이 같으면 표본 크기를 정할 수 없습니다.");
            }
            double pooled = (p1 + p2) / 2, s0 = Math.Sqrt(2 * pooled * (1 - pooled)), s1 = Math.Sqrt(p1 * (1 - p1) + p2 * (1 - p2)), d = Math.Abs(p1 - p2);
            (long n, double reached) = Search(m => NormalPower(input.TailMode, alpha, d * Math.Sqrt(m), s0, s1), power, Start(input.TailMode, alpha, power, d, s0, s1), 1);
            return new SampleSizeP2OutputContents { SampleSize = Calc.I(n), RealStatisticalPower = Calc.F(reached) };
        }

        // Zero failures among n demonstrate reliability R at confidence C when Rⁿ ≤ 1 − C.
        public static SampleSizeROutputContents SampleSizeR(SampleSizeRInput input)
        {
            double confidence = Calc.Fraction(input.ConfidenceLevel, "ConfidenceLevel", QIResponseCode.QI_ERR_CL_RANGE, "신뢰수준은");
            double reliability = Calc.Fraction(input.RequiredReliability, "RequiredReliability", QIResponseCode.QI_ERR_REQUIRED_RANGE, "신뢰도는");
            return new SampleSizeROutputContents { SampleSize = Calc.I((long)Math.Ceiling(Math.Log(1 - confidence) / Math.Log(reliability) - 1e-9)) };
        }

        public static ReliabilityTotalOutputContents ReliabilityTotal(ReliabilityTotalInput input) =>
            Analyse(input.Measures, null, null, input.ConfidenceLevel, input.EstimatedMode, input.TimeForReliability, input.BearingLifeTime);

        public static ReliabilityType1OutputContents ReliabilityType1(ReliabilityType1Input input) =>
            Calc.As<ReliabilityType1OutputContents>(Analyse(input.Measures, Calc.Num(input.Type1CensoredTime, "Type1CensoredTime"), null,
                                                                       input.ConfidenceLevel, input.EstimatedMode, input.TimeForReliability, input.BearingLifeTime));

        public static ReliabilityType2OutputContents ReliabilityType2(ReliabilityType2Input input) =>
            Calc.As<ReliabilityType2OutputContents>(Analyse(input.Measures, null, Calc.Num(input.Type2CensoredCount, "Type2CensoredCount"),
                                                                       input.ConfidenceLevel, input.EstimatedMode, input.TimeForReliability, input.BearingLifeTime));

        // Type I: times beyond the censoring time are suspended at it; type II: the r smallest are failures, the rest suspended at the r-th.
        private static ReliabilityTotalOutputContents Analyse(IList<string> measures, double? censoredTime, double? censoredCount,
                                                              string confidenceText, int mode, string timeText, string ratioText)
        {
            double[] times = Calc.Nums(measures, "Measures", 2).OrderBy(t => t).ToArray();
            if (times.Any(t => t <= 0))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_POSITIVE, "값은 모두 0보다 커야 합니다.");
            }
            double confidence = Calc.Fraction(confidenceText, "ConfidenceLevel", QIResponseCode.QI_ERR_CL_RANGE, "신뢰수준은");
            double time = Calc.Num(timeText, "TimeForReliability"), ratio = Calc.Num(ratioText, "BearingLifeTime");
            if (time < 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_DATA_NOT_NEGATIVE, "신뢰도를 구할 시간은 0 이상이어야 합니다.");
            }
            if (!(ratio > 0 && ratio < 100))
            {
                throw Calc.Fail(QIResponseCode.QI_ERROR, "B 수명의 고장 비율(%)은 0과 100 사이여야 합니다.");
            }
            if (censoredCount != null && (censoredCount != Math.Floor(censoredCount.Value) || censoredCount > times.Length))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_REQUIRE_TYPE2_SENSORED_COUNT, "정수중단 개수는 데이터 개수 이하의 정수여야 합니다.");
            }
            double cut = censoredTime ?? (censoredCount >= 1 ? times[(int)censoredCount - 1] : double.MaxValue);
            bool[] failed = times.Select((t, i) => censoredCount != null ? i < censoredCount : t <= cut).ToArray();
            times = times.Select(t => Math.Min(t, cut)).ToArray();
            if (failed.Count(d => d) < 2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_2, "고장 데이터(중단 시간 이하의 값)가 2개 이상 있어야 합니다.");
            }

            double[] positions = ProbabilityPlot.Positions(failed, mode);
            FittedDistribution fit = ProbabilityPlot.Weibull(times, failed, positions);
            ReliabilityTotalOutputWeibull weibull = Calc.As<ReliabilityTotalOutputWeibull>(ProbabilityPlot.Plot(fit, times, failed, positions, confidence));
            double eta = Math.Exp(fit.A), b = fit.B, mtbf = eta * SpecialFunctions.Gamma(1 + b), psi = SpecialFunctions.DiGamma(1 + b);
            weibull.AD = null;
            weibull.Shape = Calc.F(1 / b);
            weibull.Scale = Calc.F(eta);
            double reliability = Math.Exp(-Math.Pow(time / eta, 1 / b));
            return new ReliabilityTotalOutputContents
            {
                Weibull = weibull,
                Reliability = new ReliabilityTotalOutputReliability
                {
                    MTBF = Calc.F(mtbf),
                    // MTBF = e^u·Γ(1+b): its standard error by the delta method, ∂/∂u = MTBF, ∂/∂b = MTBF·ψ(1+b).
                    StandardError = Calc.F(mtbf * Math.Sqrt(fit.Cov[0, 0] + psi * psi * fit.Cov[1, 1] + 2 * psi * fit.Cov[0, 1])),
                    StandardDeviation = Calc.F(eta * Math.Sqrt(SpecialFunctions.Gamma(1 + 2 * b) - Math.Pow(SpecialFunctions.Gamma(1 + b), 2))),
                    ReliabilityAndFailureRate = new ReliabilityTotalOutputReliabilityAndFailureRate
                    {
                        Time = Calc.F(time),
                        Reliability = Calc.F(100 * reliability),
                        FailureRate = Calc.F(100 * (1 - reliability)),
                    },
                    BearingLife = new ReliabilityTotalOutputBearingLife { FailedRatio = Calc.F(ratio), Time = Calc.F(eta * Math.Pow(-Math.Log(1 - ratio / 100), b)) },
                },
            };
        }

        private static int Tails(int tailMode) => tailMode == 1 ? 1 : 2;

        private static (double alpha, double power) Levels(string confidence, string power) =>
            (1 - Calc.Fraction(confidence, "ConfidenceLevel", QIResponseCode.QI_ERR_CL_RANGE, "신뢰수준은"),
             Calc.Fraction(power, "StatisticalPower", QIResponseCode.QI_ERR_STATISTICAL_POWER_RANGE, "검정력은"));

        // Power of a z test of a difference shift (= d·√n) with standard deviation s0 under H0 and s1 under H1.
        private static double NormalPower(int tailMode, double alpha, double shift, double s0, double s1)
        {
            double z = Normal.InvCDF(0, 1, 1 - alpha / Tails(tailMode)) * s0;
            return Normal.CDF(0, 1, (shift - z) / s1) + (Tails(tailMode) == 2 ? Normal.CDF(0, 1, (-shift - z) / s1) : 0);
        }

        // ((z_α·s0 + z_β·s1)/d)², the one-tail approximation to start the search from.
        private static long Start(int tailMode, double alpha, double power, double d, double s0, double s1) =>
            Math.Max(1, (long)Math.Ceiling(Math.Pow((Normal.InvCDF(0, 1, 1 - alpha / Tails(tailMode)) * s0 + Normal.InvCDF(0, 1, power) * s1) / d, 2)));

        // The smallest n ≥ min whose power reaches the target (power grows with n), and that power.
        private static (long n, double power) Search(Func<long, double> power, double target, long start, long min)
        {
            long n = start;
            while (n > min && power(n - 1) >= target)
            {
                n--;
            }
            while (power(n) < target)
            {
                n++;
            }
            return (n, power(n));
        }
    }
}
