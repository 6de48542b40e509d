// Part of the stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// The measurement-system routes: GageRNRXbarR (AIAG average and range), GageRNRAnovaCrossed (two-way ANOVA with part×operator),
// GageRNRAnovaNested (operators, parts within operators), GageVariationBias, GageVariationLinearity, GageVariationRange (range method),
// AttributeRNRKnown and AttributeRNRKnownSignal (attribute agreement against a known standard; signal detection).
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.RootFinding;
using MathNet.Numerics.Statistics;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QIApiServer
{
    [EngineArea]
    public static class StandInMsa
    {
        // AIAG: EV = R̄/d2 (trials), AV = √((X̄diff/d2*)² − EV²/(parts·trials)) (d2* of one range of the operator means), PV = Rp/d2* (part means).
        public static GageRNRXbarROutputContents GageRNRXbarR(GageRNRXbarRInput input)
        {
            double[][][] y = Study(input.Measures, input.Operators, input.Samples, true);
            int parts = y[0].Length, trials = y[0][0].Length;
            double[] operatorMeans = y.Select(op => op.Average(cell => cell.Average())).ToArray();
            double[] partMeans = Enumerable.Range(0, parts).Select(j => y.Average(op => op[j].Average())).ToArray();
            double ev = y.Average(op => op.Average(cell => cell.Max() - cell.Min())) / Calc.D2(trials);
            double av = (operatorMeans.Max() - operatorMeans.Min()) / RangeConstants(y.Length, 1).D2Star;
            double pv = (partMeans.Max() - partMeans.Min()) / RangeConstants(parts, 1).D2Star;
            return new GageRNRXbarROutputContents { GageRNR = GageRnR<GageRNRXbarROutputGageRNR>(ev * ev, Math.Max(av * av - ev * ev / (parts * trials), 0), null, pv * pv) };
        }

        // Random-effects two-way ANOVA; the part×operator term is pooled into repeatability when its P ≥ RemoveInteraction.
        public static GageRNRAnovaCrossedOutputContents GageRNRAnovaCrossed(GageRNRAnovaCrossedInput input)
        {
            double alpha = Calc.Num(input.RemoveInteraction, "RemoveInteraction");
            double[][][] y = Study(input.Measures, input.Operators, input.Samples, true);
            int o = y.Length, p = y[0].Length, r = y[0][0].Length;
            double mean = y.Average(op => op.Average(cell => cell.Average()));
            double[] operatorMeans = y.Select(op => op.Average(cell => cell.Average())).ToArray();
            double[] partMeans = Enumerable.Range(0, p).Select(j => y.Average(op => op[j].Average())).ToArray();
            double ssO = p * r * operatorMeans.Sum(m => Sq(m - mean)), ssP = o * r * partMeans.Sum(m => Sq(m - mean)), ssE = Within(y);
            double ssOP = r * Enumerable.Range(0, o).Sum(i => Enumerable.Range(0, p).Sum(j => Sq(y[i][j].Average() - operatorMeans[i] - partMeans[j] + mean)));
            int dfO = o - 1, dfP = p - 1, dfOP = dfO * dfP, dfE = o * p * (r - 1);
            double msO = ssO / dfO, msP = ssP / dfP, msOP = ssOP / dfOP, msE = ssE / dfE, msPooled = (ssOP + ssE) / (dfOP + dfE);
            bool pooled = 1 - FisherSnedecor.CDF(dfOP, dfE, msOP / msE) >= alpha;
            double error = pooled ? msPooled : msOP;
            object total = Row(ssO + ssP + ssOP + ssE, o * p * r - 1);
            return new GageRNRAnovaCrossedOutputContents
            {
                TableWithInteraction = Calc.As<GageRNRAnovaCrossedOutputTableWithInteraction>(new
                {
                    Samples = Row(ssP, dfP, msOP, dfOP), Operators = Row(ssO, dfO, msOP, dfOP), SamplesCrossOperators = Row(ssOP, dfOP, msE, dfE),
                    Repeatability = Row(ssE, dfE), Total = total
                }),
                TableWithoutInteraction = Calc.As<GageRNRAnovaCrossedOutputTableWithoutInteraction>(new
                {
                    Samples = Row(ssP, dfP, msPooled, dfOP + dfE), Operators = Row(ssO, dfO, msPooled, dfOP + dfE),
                    Repeatability = Row(ssOP + ssE, dfOP + dfE), Total = total
                }),
                GageRNR = GageRnR<GageRNRAnovaCrossedOutputGageRNR>(pooled ? msPooled : msE, Math.Max((msO - error) / (p * r), 0),
                                                                   pooled ? (double?)null : Math.Max((msOP - msE) / r, 0), Math.Max((msP - error) / (o * r), 0))
            };
        }

        // Nested ANOVA: operators, parts within operators (a part is measured by one operator only), repeatability.
        public static GageRNRAnovaNestedOutputContents GageRNRAnovaNested(GageRNRAnovaNestedInput input)
        {
            double[][][] y = Study(input.Measures, input.Operators, input.Samples, false);
            int o = y.Length, p = y[0].Length, r = y[0][0].Length;
            double mean = y.Average(op => op.Average(cell => cell.Average()));
            double[] operatorMeans = y.Select(op => op.Average(cell => cell.Average())).ToArray();
            double ssO = p * r * operatorMeans.Sum(m => Sq(m - mean)), ssE = Within(y);
            double ssPO = r * Enumerable.Range(0, o).Sum(i => y[i].Sum(cell => Sq(cell.Average() - operatorMeans[i])));
            int dfO = o - 1, dfPO = o * (p - 1), dfE = o * p * (r - 1);
            double msO = ssO / dfO, msPO = ssPO / dfPO, msE = ssE / dfE;
            return new GageRNRAnovaNestedOutputContents
            {
                Table = Calc.As<GageRNRAnovaNestedOutputTable>(new
                {
                    Operators = Row(ssO, dfO, msPO, dfPO), SamplesOnOperators = Row(ssPO, dfPO, msE, dfE), Repeatability = Row(ssE, dfE),
                    Total = Row(ssO + ssPO + ssE, o * p * r - 1)
                }),
                GageRNR = GageRnR<GageRNRAnovaNestedOutputGageRNR>(msE, Math.Max((msO - msPO) / (p * r), 0), null, Math.Max((msPO - msE) / r, 0))
            };
        }

        // Bias = x̄ − reference, t test and interval with the repeatability σ; % of process against 6·KnownStandardDeviation (the process σ; σ itself without it).
        public static GageVariationBiasOutputContents GageVariationBias(GageVariationBiasInput input)
        {
            double[] x = Calc.Nums(input.Measures, "Measures", 2);
            double reference = Calc.Num(input.StandardValue, "StandardValue"), level = Calc.Level(input.ConfidenceLevel);
            double? process = Positive(input.KnownStandardDeviation, "KnownStandardDeviation", QIResponseCode.QI_ERR_STANDARD_DEVIATION_POSITIVE);
            double? tolerance = Positive(input.Tolerance, "Tolerance", QIResponseCode.QI_ERR_TOLERANCE_POSITIVE);
            (double sigma, double df) = Repeatability(new[] { x }, input.StandardDeviationEstimateMode);
            double bias = x.Average() - reference, se = sigma / Math.Sqrt(x.Length), half = StudentT.InvCDF(0, 1, df, (1 + level) / 2) * se;
            return new GageVariationBiasOutputContents
            {
                Bias = Calc.F(bias),
                BiasLowerLimit = Calc.F(bias - half),
                BiasUpperLimit = Calc.F(bias + half),
                BiasPercentageStudyVariation = Calc.F(100 * Math.Abs(bias) / (6 * (process ?? sigma))),
                BiasPercentageTolerance = tolerance == null ? null : Calc.F(100 * Math.Abs(bias) / tolerance.Value),
                P = Calc.F(TwoSided(bias / se, df))
            };
        }

        // Regression of bias (measure − reference) on the reference; process variation = StudyVariation × SD of the measures.
        // Bias per reference value (t test with that reference's repeatability σ), then the average bias (pooled σ).
        public static GageVariationLinearityOutputContents GageVariationLinearity(GageVariationLinearityInput input)
        {
            double[] x = Calc.Nums(input.References, "References", 3), measures = Calc.Nums(input.Measures, "Measures", 3);
            if (measures.Length != x.Length || input.Samples?.Count != x.Length)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_ARRAY_COUNT_DIFF, "부품, 기준값, 측정값의 개수가 같아야 합니다.");
            }
            double level = Calc.Level(input.ConfidenceLevel);
            double processVariation = Positive(input.StudyVariation, "StudyVariation", QIResponseCode.QI_ERR_REQUIRE_TOLERANCE_OR_STUDYVARIATION, true).Value * measures.StandardDeviation();
            double[] bias = measures.Select((m, i) => m - x[i]).ToArray();
            var references = Enumerable.Range(0, x.Length).GroupBy(i => x[i]).OrderBy(g => g.Key)
                                       .Select(g => (Reference: g.Key, Bias: g.Select(i => bias[i]).ToArray())).ToList();
            if (references.Count < 2 || references.Any(g => g.Bias.Length < 2))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_REPEAT_2, "기준값이 2가지 이상이고 기준값마다 측정값이 2개 이상 있어야 합니다.");
            }
            int n = x.Length;
            double xMean = x.Average(), sxx = x.Sum(v => Sq(v - xMean)), t = StudentT.InvCDF(0, 1, n - 2, (1 + level) / 2);
            (double constant, double slope) = Fit.Line(x, bias);
            double sse = Enumerable.Range(0, n).Sum(i => Sq(bias[i] - constant - slope * x[i])), s = Math.Sqrt(sse / (n - 2));
            double seSlope = s / Math.Sqrt(sxx), seConstant = s * Math.Sqrt(1.0 / n + xMean * xMean / sxx);
            GageVariationLinearityOutputGageBia Bias(string reference, double[] values, (double Sigma, double Df) repeatability)
            {
                double mean = values.Average(), tValue = mean / (repeatability.Sigma / Math.Sqrt(values.Length));
                return new GageVariationLinearityOutputGageBia
                {
                    Reference = reference, Bias = Calc.F(mean), BiasPercentage = Calc.F(100 * Math.Abs(mean) / processVariation),
                    T = Calc.F(tValue), P = Calc.F(TwoSided(tValue, repeatability.Df))
                };
            }
            var gageBias = references.Select(g => Bias(Calc.F(g.Reference), g.Bias, Repeatability(new[] { g.Bias }, input.StandardDeviationEstimateMode)))
                                     .ToList();
            gageBias.Add(Bias("평균", bias, Repeatability(references.Select(g => g.Bias).ToList(), input.StandardDeviationEstimateMode)));
            return new GageVariationLinearityOutputContents
            {
                GageLinearity = new GageVariationLinearityOutputGageLinearity
                {
                    Constant = new GageVariationLinearityOutputConstant
                    {
                        Value = Calc.F(constant), SE = Calc.F(seConstant), T = Calc.F(constant / seConstant), P = Calc.F(TwoSided(constant / seConstant, n - 2))
                    },
                    Slope = new GageVariationLinearityOutputSlope
                    {
                        Value = Calc.F(slope), SE = Calc.F(seSlope), T = Calc.F(slope / seSlope), P = Calc.F(TwoSided(slope / seSlope, n - 2))
                    },
                    StandardDeviation = Calc.F(s),
                    RSquare = Calc.F(100 * (1 - sse / bias.Sum(v => Sq(v - bias.Average())))),
                    Linearity = Calc.F(Math.Abs(slope) * processVariation),
                    LinearityPercentage = Calc.F(100 * Math.Abs(slope))
                },
                GageBias = gageBias,
                GuideLine = Enumerable.Range(0, 21).Select(i => x.Min() + i * (x.Max() - x.Min()) / 20).Select(gx =>
                {
                    double fit = constant + slope * gx, half = t * s * Math.Sqrt(1.0 / n + Sq(gx - xMean) / sxx);
                    return new GageVariationLinearityOutputGuideLine
                    {
                        X = Calc.F(gx), Y = Calc.F(fit), CILower = Calc.F(fit - half), CIUpper = Calc.F(fit + half)
                    };
                }).ToList()
            };
        }

        // Range method: R̄ of the two readings per part; Gage R&R = StudyVariation·R̄/d2* (2 readings, g parts), in % of the tolerance.
        public static GageVariationRangeOutputContents GageVariationRange(GageVariationRangeInput input)
        {
            double[] first = Calc.Nums(input.Measures, "Measures", 1), second = Calc.Nums(input.Measures2, "Measures2", 1);
            if (first.Length != second.Length)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MEASURES_MEASURES2_SIZE, "두 측정값 열의 개수가 같아야 합니다.");
            }
            double tolerance = Positive(input.Tolerance, "Tolerance", QIResponseCode.QI_ERR_TOLERANCE_POSITIVE, true).Value;
            double k = Positive(input.StudyVariation, "StudyVariation", QIResponseCode.QI_ERR_REQUIRE_TOLERANCE_OR_STUDYVARIATION, true).Value;
            double meanRange = first.Zip(second, (a, b) => Math.Abs(a - b)).Average();
            double gage = k * meanRange / RangeConstants(2, first.Length).D2Star;
            return new GageVariationRangeOutputContents { MeanRange = Calc.F(meanRange), GageRNR = Calc.F(gage), GageRNRPercentage = Calc.F(100 * gage / tolerance) };
        }

        public static AttributeRNRKnownOutputContents AttributeRNRKnown(AttributeRNRKnownInput input)
        {
            return Agreement(input.Appraisers, input.Samples, input.Attributes, input.KnownStandard, input.SuccessValue, out _);
        }

        // Signal detection: parts in the order of their reference value (KnownStandard2); the zones around the lower and the upper limit
        // run from the last part all appraisers rated bad to the first they all rated good (and back); d = their mean width.
        public static AttributeRNRKnownSignalOutputContents AttributeRNRKnownSignal(AttributeRNRKnownSignalInput input)
        {
            var contents = Calc.As<AttributeRNRKnownSignalOutputContents>(
                Agreement(input.Appraisers, input.Samples, input.Attributes, input.KnownStandard, input.SuccessValue, out Func<string, bool> good));
            double[] values = Calc.Nums(input.KnownStandard2, "KnownStandard2", 1);
            if (values.Length != input.Samples.Count)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_ARRAY_COUNT_DIFF, "계량형 기준 값과 평가 값의 개수가 같아야 합니다.");
            }
            var parts = Enumerable.Range(0, values.Length).GroupBy(i => input.Samples[i]).ToList();
            if (parts.Any(part => part.Select(i => values[i]).Distinct().Count() > 1))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MULTI_VALSTAND_SAME_PART, "한 부품의 계량형 기준 값이 서로 다릅니다.");
            }
            var sorted = parts.Select(part => (Value: values[part.First()], Rated: part.Select(i => good(input.Attributes[i])).Distinct().ToList()))
                              .OrderBy(part => part.Value).ToList();
            List<int> codes = sorted.Select(part => part.Rated.Count > 1 ? 0 : part.Rated[0] ? 1 : -1).ToList();
            int firstGood = codes.IndexOf(1), lastGood = codes.LastIndexOf(1);
            if (firstGood < 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERROR, "모든 측정자가 양품으로 판정한 부품이 없어 신호탐지를 할 수 없습니다.");
            }
            int below = firstGood == 0 ? -1 : codes.LastIndexOf(-1, firstGood - 1), above = codes.IndexOf(-1, lastGood);
            double lower = sorted[firstGood].Value - sorted[Math.Max(below, 0)].Value;
            double upper = sorted[above < 0 ? codes.Count - 1 : above].Value - sorted[lastGood].Value;
            double sd = sorted.Select(part => part.Value).StandardDeviation();
            double? tolerance = Positive(input.Tolerance, "Tolerance", QIResponseCode.QI_ERR_TOLERANCE_POSITIVE);
            contents.SignalDetection = new AttributeRNRKnownSignalOutputSignalDetection
            {
                dLBL = Calc.F(lower),
                dUBL = Calc.F(upper),
                StDev = Calc.F(sd),
                RnRPercentage = Calc.F((lower + upper) / 2 / (6 * sd) * 100),
                PTRPercentage = tolerance == null ? null : Calc.F((lower + upper) / 2 / tolerance.Value * 100)
            };
            return contents;
        }

        // Attribute agreement against the known standard (KnownStandard: the standard rating of the part of each rating). A rating is good
        // when SuccessValue holds it. One entry per appraiser in input order; rates and Cohen's kappa in percent; agreement bounds by the
        // exact binomial (Clopper–Pearson) 95% interval. The 2×2 table per appraiser: standard good/rated good, good/bad, bad/good, bad/bad.
        private static AttributeRNRKnownOutputContents Agreement(IList<string> appraisers, IList<string> samples, IList<string> attributes,
                                                                 IList<string> standards, IList<string> successValues, out Func<string, bool> good)
        {
            int count = attributes?.Count ?? 0;
            if (count == 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_COUNT_1, "평가 값(Attributes)이 없습니다.");
            }
            if (appraisers?.Count != count || samples?.Count != count || standards?.Count != count)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_ARRAY_COUNT_DIFF, "측정자, 부품, 평가 값, 기준 값의 개수가 같아야 합니다.");
            }
            var success = new HashSet<string>((successValues ?? new List<string>()).Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => v.Trim()));
            if (success.Count == 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERROR, "양품 값(SuccessValue)이 없습니다.");
            }
            Func<string, bool> isGood = good = v => success.Contains(v?.Trim() ?? "");
            var parts = Enumerable.Range(0, count).GroupBy(i => samples[i]).ToList();
            if (parts.Any(part => part.Select(i => standards[i]?.Trim()).Distinct().Count() > 1))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MULTI_STAND_SAME_PART, "한 부품의 기준 값이 서로 다릅니다.");
            }
            bool[] truth = parts.Select(part => isGood(standards[part.First()])).ToArray();
            int n = truth.Length, np = truth.Count(t => t), nq = n - np;
            if (np == 0 || nq == 0)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_DISTINCT_COUNT_2, "기준 값에 양품과 불량품이 모두 있어야 합니다.");
            }
            List<string> names = appraisers.Distinct().ToList();
            bool[][][] rated = names.Select(name => parts.Select(part => part.Where(i => appraisers[i] == name).Select(i => isGood(attributes[i])).ToArray())
                                                         .ToArray()).ToArray();
            int r = rated[0][0].Length;
            if (r == 0 || rated.Any(a => a.Any(ratings => ratings.Length != r)))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_REPEAT_MISMATCH, "측정자마다 모든 부품을 같은 횟수로 평가해야 합니다.");
            }
            int[][] cells = rated.Select(a => new[] { (true, true), (true, false), (false, true), (false, false) }
                .Select(c => Enumerable.Range(0, n).Where(j => truth[j] == c.Item1).Sum(j => a[j].Count(v => v == c.Item2))).ToArray()).ToArray();
            object Share(string name, int matched, int of) => new { Name = name, Count = Calc.I(matched), Value = Calc.F(100.0 * matched / of) };
            Dictionary<string, object> Agree(int matched, string name = null)
            {
                double lower = matched == 0 ? 0 : Beta.InvCDF(matched, n - matched + 1, 0.025), upper = matched == n ? 1 : Beta.InvCDF(matched + 1, n - matched, 0.975);
                return new Dictionary<string, object>
                {
                    ["Name"] = name, ["Inspected"] = Calc.I(n), ["Matched"] = Calc.I(matched), ["Percent"] = Calc.F(100.0 * matched / n),
                    ["CILB"] = Calc.F(100 * lower), ["CIUB"] = Calc.F(100 * upper)
                };
            }
            double Kappa(int[] c)
            {
                double total = c.Sum(), chance = ((c[0] + c[1]) * (c[0] + c[2]) + (c[2] + c[3]) * (c[1] + c[3])) / (total * total);
                return 100 * ((c[0] + c[3]) / total - chance) / (1 - chance);
            }
            bool Right(int a, int j) => rated[a][j].All(v => v == truth[j]);
            return Calc.As<AttributeRNRKnownOutputContents>(new
            {
                Accuracy = new
                {
                    Appraisers = names.Select((name, a) => Share(name, cells[a][0] + cells[a][3], n * r)),
                    Total = new { N = Calc.I(n), r = Calc.I(r), Value = Calc.F(100.0 * cells.Sum(c => c[0] + c[3]) / (names.Count * n * r)) }
                },
                AlphaError = new { Appraisers = names.Select((name, a) => Share(name, cells[a][1], np * r)), Total = new { Np = Calc.I(np) } },
                BetaError = new { Appraisers = names.Select((name, a) => Share(name, cells[a][2], nq * r)), Total = new { Nq = Calc.I(nq) } },
                EachAppraiserVsStandard = new
                {
                    KappaStatistics = new
                    {
                        Cohen = new
                        {
                            AppraiserCombinations = names.Select((name, a) => new { Combination = name + " - *", Kappa = Calc.F(Kappa(cells[a])) }),
                            AppraiserResponseCombinations = cells.SelectMany(c => c).Select(c => new { ObservationCount = Calc.I(c) })
                        }
                    },
                    ResponseAgreement = new
                    {
                        Appraisers = names.Select((name, a) =>
                        {
                            var agreement = Agree(Enumerable.Range(0, n).Count(j => Right(a, j)), name);
                            agreement["FalsePositive"] = Calc.I(Enumerable.Range(0, n).Count(j => truth[j] && rated[a][j].All(v => !v)));
                            agreement["FalseNegative"] = Calc.I(Enumerable.Range(0, n).Count(j => !truth[j] && rated[a][j].All(v => v)));
                            agreement["Mixed"] = Calc.I(Enumerable.Range(0, n).Count(j => rated[a][j].Distinct().Count() > 1));
                            return agreement;
                        })
                    }
                },
                WithinAppraisers = new
                {
                    ResponseAgreement = new { Appraisers = names.Select((name, a) => Agree(Enumerable.Range(0, n).Count(j => rated[a][j].Distinct().Count() == 1), name)) }
                },
                BetweenAppraisers = new { ResponseAgreement = Agree(Enumerable.Range(0, n).Count(j => rated.SelectMany(a => a[j]).Distinct().Count() == 1)) },
                AllAppraisersVsStandard = new { ResponseAgreement = Agree(Enumerable.Range(0, n).Count(j => Enumerable.Range(0, names.Count).All(a => Right(a, j)))) }
            });
        }

        // y[operator][part][replicate]: operators and parts in input order (crossed: every operator measures the same parts; nested: each
        // operator's own parts, the same number of them). Balanced: at least 2 operators and 2 parts, the same number (≥ 2) of replicates in every cell.
        private static double[][][] Study(IList<string> measures, IList<string> operators, IList<string> samples, bool crossed)
        {
            double[] values = Calc.Nums(measures, "Measures", 1);
            if (operators?.Count != values.Length || samples?.Count != values.Length)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_ARRAY_COUNT_DIFF, "측정값, 측정자, 부품의 개수가 같아야 합니다.");
            }
            var groups = Enumerable.Range(0, values.Length).GroupBy(i => operators[i]).Select(op => op.GroupBy(i => samples[i]).ToList()).ToList();
            if (groups.Count < 2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_OPERATRORCOUNT_2, "측정자가 2명 이상이어야 합니다.");
            }
            List<string> partNames = groups[0].Select(part => part.Key).ToList();
            if (groups.Any(op => op.Count != partNames.Count || crossed && op.Any(part => !partNames.Contains(part.Key))))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_PARTCOUNT_PER_OPERATOR, crossed ? "모든 측정자가 같은 부품들을 측정해야 합니다." : "측정자마다 부품 수가 같아야 합니다.");
            }
            if (partNames.Count < 2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_PARTCOUNT_2, "부품이 2개 이상이어야 합니다.");
            }
            int r = groups[0][0].Count();
            if (groups.Any(op => op.Any(part => part.Count() != r)))
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_REPEAT_MISMATCH, "측정자와 부품마다 측정 횟수가 같아야 합니다.");
            }
            if (r < 2)
            {
                throw Calc.Fail(QIResponseCode.QI_ERR_MIN_REPEAT_2, "측정 횟수가 2회 이상이어야 합니다.");
            }
            return groups.Select(op => op.OrderBy(part => crossed ? partNames.IndexOf(part.Key) : 0).Select(part => part.Select(i => values[i]).ToArray()).ToArray())
                         .ToArray();
        }

        // The variance components as the model's GageRNR; Total Gage R&R = repeatability + reproducibility (operators + part×operator).
        private static T GageRnR<T>(double repeatability, double operators, double? interaction, double part)
        {
            double reproducibility = operators + (interaction ?? 0), gage = repeatability + reproducibility, total = gage + part;
            object Source(double v) => new { Variance = Calc.F(v), StandardDeviation = Calc.F(Math.Sqrt(v)), VariacePercentage = Calc.F(100 * v / total) };
            var sources = new Dictionary<string, object>
            {
                ["TotalGageRNR"] = Source(gage), ["Repeatability"] = Source(repeatability), ["Reproducibility"] = Source(reproducibility),
                ["Operators"] = Source(operators), ["PartToPart"] = Source(part), ["TotalVariation"] = Source(total)
            };
            if (interaction != null)
            {
                sources["SamplesCrossOperators"] = Source(interaction.Value);
            }
            return Calc.As<T>(sources);
        }

        // One ANOVA row; F and P against the given mean square when there is one.
        private static object Row(double ss, int df, double? against = null, int dfAgainst = 0)
        {
            double f = ss / df / (against ?? 1);
            return new
            {
                DegreeOfFreedom = Calc.I(df), SumOfSquares = Calc.F(ss), MeanSquares = Calc.F(ss / df),
                F = against == null ? null : Calc.F(f), P = against == null ? null : Calc.F(1 - FisherSnedecor.CDF(df, dfAgainst, f))
            };
        }

        // The repeatability σ of groups of readings and its degrees of freedom: 1 = pooled sample standard deviation,
        // 2 = mean range / d2* (AIAG, with its degrees of freedom).
        private static (double Sigma, double Df) Repeatability(IList<double[]> groups, int mode)
        {
            if (mode == 1)
            {
                double df = groups.Sum(g => g.Length - 1);
                return (Math.Sqrt(groups.Sum(g => g.Variance() * (g.Length - 1)) / df), df);
            }
            if (mode == 2)
            {
                (double d2Star, double df) = RangeConstants((int)Math.Round(groups.Average(g => g.Length)), groups.Count);
                return (groups.Average(g => g.Max() - g.Min()) / d2Star, df);
            }
            throw Calc.Fail(QIResponseCode.QI_ERR_STDV_EST_NOT_SUPPORT, "표준편차 추정 방법은 1(표본 표준편차) 또는 2(표본 범위)여야 합니다.");
        }

        // d2* of g ranges of m values (d2*² = d2² + d3²/g) and the degrees of freedom ν of R̄/d2*, taken as σ·χν/(c4(ν)·√ν) with R̄'s relative spread.
        private static (double D2Star, double Df) RangeConstants(int m, int g)
        {
            double d2 = Calc.D2(m), d3 = Calc.D3(m), spread = d3 * d3 / (g * d2 * d2);
            Func<double, double> c4 = nu => Math.Exp(0.5 * Math.Log(2 / nu) + SpecialFunctions.GammaLn((nu + 1) / 2) - SpecialFunctions.GammaLn(nu / 2));
            return (Math.Sqrt(d2 * d2 + d3 * d3 / g), Brent.FindRoot(nu => 1 / Sq(c4(nu)) - 1 - spread, 0.1, 1e7, 1e-10));
        }

        private static double Within(double[][][] y) => y.Sum(op => op.Sum(cell => cell.Sum(v => Sq(v - cell.Average()))));

        private static double TwoSided(double t, double df) => 2 * (1 - StudentT.CDF(0, 1, df, Math.Abs(t)));

        private static double Sq(double v) => v * v;

        // A positive number; an optional one is null when empty.
        private static double? Positive(string text, string member, QIResponseCode code, bool required = false)
        {
            double? value = required ? Calc.Num(text, member) : Calc.NumOrNull(text, member);
            if (value <= 0)
            {
                throw Calc.Fail(code, member + " 값은 0보다 커야 합니다.");
            }
            return value;
        }
    }
}
