/*
 * Builds the HTML and sentence text for attribute agreement analysis reports from the engine's
 * result models. createAttributeAgreementAnalysisKnownResultTable loads a result-table template,
 * fills in the title, and then fills successive `<div id="next"></div>` placeholders in order
 * through replaceNext: two per-appraiser agreement tables, a disagreement table, two totals tables
 * and a conclusion from getConclusionString. The known-standard and signal result models are read
 * through dynamic, so one code path serves either; the first argument is used when it is non-null.
 * The getConclusionString overloads compose Korean verdict sentences from the result figures. The
 * setJudgementTable overloads choose a verdict word and CSS class names by thresholds and
 * substitute them into a report string.
 */
using System;
using System.Collections.Generic;

using System.Linq;

namespace CommonQILibrary
{
    public class AttributeReportHelper
    {

        /// <summary>
        /// Shared by every catch block in the class; exceptions are logged here and not rethrown,
        /// so callers only see partial or null text.
        /// </summary>
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 측정값 목록(측정자 순서로 이어진 열들)의 각 값에 해당하는 측정자 이름을 채운다.
        /// </summary>
        public static void getAppraisersString(int count, IList<string> operators, ref List<string> appraisers)
        {
            // Spreads the count values over the operators in equal consecutive blocks using
            // integer division. For example, count 6 with 3 operators maps i = 0,1 to operator 0,
            // i = 2,3 to operator 1 and i = 4,5 to operator 2. Count 5 with 2 operators gives
            // blocks of 3 and 2. Entries are appended to the existing list, which is not cleared
            // first. Operators must be non-empty whenever count is positive.
            for (int i = 0; i < count; i++)
            {
                appraisers.Add(operators[i * operators.Count / count]);
            }
        }

        /// <summary>
        /// 기준 값을 아는 계수형 일치성 분석 결과표 (측정자 내, 측정자별 기준 대비, 측정자 간, 전체 기준 대비)
        /// </summary>
        public static string createAttributeAgreementAnalysisKnownResultTable(string title, int appraiserNumber,
            QIEngineWrapper.Models.AttributeRNRKnownOutputContents attributeRNRKnownResults = null,
            QIEngineWrapper.Models.AttributeRNRKnownSignalOutputContents attributeRNRKnownSignalResults = null)
        {
            // The known results take precedence and the signal results are used only when they are
            // null. At least one argument must be non-null, because this method has no try block
            // and the first member access would throw to the caller.
            dynamic results = (object)attributeRNRKnownResults ?? attributeRNRKnownSignalResults;
            // Every "@{title}" in the template is replaced. A null title falls back to the default
            // Korean analysis title.
            string html = System.Text.RegularExpressions.Regex.Replace(QI4A.HTMLManager.GetHtmlForResultTable(), "@{title}",
                title ?? "계수형 측정시스템 분석 - 일치성 분석");
            // This header serves both per-appraiser tables. The totals tables reuse it without its
            // first (appraiser) column.
            IList<String> agreementHeader = new List<String> { "측정자", "검사 수", "일치 수", "일치율(%)", "95% 신뢰구간" };

            // Pairs each table caption with its appraiser list: agreement within each appraiser,
            // and each appraiser against the standard.
            var sections = new[]
            {
                Tuple.Create("측정자 내 일치성", results.WithinAppraisers.ResponseAgreement.Appraisers),
                Tuple.Create("측정자별 기준 대비 일치성", results.EachAppraiserVsStandard.ResponseAgreement.Appraisers)
            };
            foreach (var section in sections)
            {
                var th = new List<String>();
                var td = new List<String>();
                // The loop is bounded by both appraiserNumber and the list length, so a shorter
                // list cannot be over-indexed and extra entries are dropped. Each appraiser adds
                // one header cell and four data cells in header order: inspected, matched, percent
                // and confidence interval.
                for (int i = 0; i < appraiserNumber && i < section.Item2.Count; i++)
                {
                    dynamic appraiser = section.Item2[i];
                    th.Add((String)appraiser.Name);
                    td.Add((String)appraiser.Inspected);
                    td.Add((String)appraiser.Matched);
                    td.Add((String)appraiser.Percent);
                    // The confidence interval is shown as "(lower, upper)".
                    td.Add(String.Format("({0}, {1})", appraiser.CILB, appraiser.CIUB));
                }
                // replaceNext fills only the first remaining placeholder, so the order of these
                // calls fixes the order of tables in the report.
                html = replaceNext(html, QI4A.HTMLManager.createIncludeThTableHTML(agreementHeader, th, td, section.Item1).ToString());
            }

            var disagreementTh = new List<String>();
            var disagreementTd = new List<String>();
            // The disagreement table reads the same each-vs-standard list. Each appraiser adds
            // three cells: good-judged-bad, bad-judged-good and mixed, matching the column labels
            // below.
            for (int i = 0; i < appraiserNumber && i < results.EachAppraiserVsStandard.ResponseAgreement.Appraisers.Count; i++)
            {
                dynamic appraiser = results.EachAppraiserVsStandard.ResponseAgreement.Appraisers[i];
                disagreementTh.Add((String)appraiser.Name);
                disagreementTd.Add((String)appraiser.FalsePositive);
                disagreementTd.Add((String)appraiser.FalseNegative);
                disagreementTd.Add((String)appraiser.Mixed);
            }
            html = replaceNext(html, QI4A.HTMLManager.createIncludeThTableHTML(new List<String> { "측정자", "양품을 불량으로", "불량을 양품으로", "혼합" },
                disagreementTh, disagreementTd, "측정자별 기준 대비 불일치").ToString());

            // The totals have a single overall figure each, so these tables have no appraiser
            // column.
            var totalSections = new[]
            {
                Tuple.Create("측정자 간 일치성", results.BetweenAppraisers.ResponseAgreement),
                Tuple.Create("전체 측정자 기준 대비 일치성", results.AllAppraisersVsStandard.ResponseAgreement)
            };
            foreach (var section in totalSections)
            {
                // The four cells match agreementHeader without its first column.
                var td = new List<String> { (String)section.Item2.Inspected, (String)section.Item2.Matched, (String)section.Item2.Percent,
                    String.Format("({0}, {1})", section.Item2.CILB, section.Item2.CIUB) };
                html = replaceNext(html, QI4A.HTMLManager.createUnincludeThTableHTML(agreementHeader.Skip(1).ToList(), td, section.Item1).ToString());
            }

            // The result is null only if getConclusionString failed before writing any text. In
            // that case the placeholder is left unfilled.
            string conclusion = getConclusionString(attributeRNRKnownResults, attributeRNRKnownSignalResults);
            if (conclusion != null)
            {
                html = replaceNext(html, QI4A.HTMLManager.createResultsTableHTML(conclusion));
            }
            return html;
        }

        /// <summary>
        /// Only the first occurrence of the literal placeholder is replaced. When none remains, the
        /// HTML is returned unchanged and the part is silently dropped.
        /// </summary>
        private static string replaceNext(string html, string part)
        {
            int index = html.IndexOf("<div id=\"next\"></div>");
            return index < 0 ? html : html.Substring(0, index) + part + html.Substring(index + "<div id=\"next\"></div>".Length);
        }

        /// <summary>
        /// Builds three sentences separated by "&lt;br&gt;": a kappa sentence, an effectiveness
        /// sentence and an alpha/beta error sentence. Any exception is logged and whatever text was
        /// built so far is returned; the result is null if the failure came first.
        /// </summary>
        public static String getConclusionString(QIEngineWrapper.Models.AttributeRNRKnownOutputContents attributeRNRKnownResults = null
            , QIEngineWrapper.Models.AttributeRNRKnownSignalOutputContents attributeRNRKnownSignalResults = null)
        {
            double leftValue, rightValue;
            String result = null;
            try
            {
                dynamic results;
                if (attributeRNRKnownResults != null)
                {
                    results = attributeRNRKnownResults;
                }
                else
                {
                    results = attributeRNRKnownSignalResults;
                }
                IList<Double> kappaValues = new List<Double>();
                IList<String> appraiserNames = new List<String>();
                // The first combination seeds the list. A later combination is considered only if
                // its kappa is below the first kept value. When the first kept value is under 40,
                // the lower one is appended and the head stays the same; otherwise the list is
                // reset to it. Equal or higher kappas are ignored. Example: the sequence 80, 60,
                // 70, 30, 20 gives [80], then [60], then 70 is skipped, then [30], then [30, 20].
                // An empty combination list makes First() throw, which leaves the result null.
                foreach (dynamic appraiserKappas in results.EachAppraiserVsStandard.KappaStatistics.Cohen.AppraiserCombinations)
                {
                    if (kappaValues.Count == 0)
                    {
                        kappaValues.Add(Convert.ToDouble((String)appraiserKappas.Kappa));
                        // The literal text "- *" is removed from the combination label before it
                        // is prefixed with the Korean word for appraiser.
                        appraiserNames.Add("측정자 " + appraiserKappas.Combination.Replace("- *", ""));
                    }
                    else
                    {
                        if (kappaValues.First() > Convert.ToDouble((String)appraiserKappas.Kappa))
                        {
                            if (kappaValues.First() < 40)
                            {
                                kappaValues.Add(Convert.ToDouble((String)appraiserKappas.Kappa));
                                appraiserNames.Add("측정자 " + appraiserKappas.Combination.Replace("- *", ""));
                                continue;
                            }
                            else
                            {
                                kappaValues.Clear();
                                appraiserNames.Clear();

                                kappaValues.Add(Convert.ToDouble((String)appraiserKappas.Kappa));
                                appraiserNames.Add("측정자 " + appraiserKappas.Combination.Replace("- *", ""));
                            }
                        }
                    }
                }

                // Appending to the null result is valid in C# and yields just the appended text.
                result += "기준 대비 Kappa((K)) 계수의 경우 ";
                // The verdict uses only the first kept kappa, on a percent scale: at least 75 is
                // suitable, at least 40 is conditional, and below that every kept name and value
                // is listed.
                if (kappaValues.First() >= 75)
                {
                    result += "모두 75%이상으로 적합하고 " + appraiserNames.First() + " 의 Kappa((K)) 계수가 " + kappaValues.First().ToString() + "% 로 낮다.";
                }
                else if (kappaValues.First() >= 40)
                {
                    result += "모두 40%이상으로 조건부 적합하고 " + appraiserNames.First() + " 의 Kappa((K)) 계수가 " + kappaValues.First().ToString() + "% 로 낮다.";
                }
                else
                {
                    result += "40%미만으로 부적합하고 ";
                    // Joins the names with ", " without a trailing separator. The value loop below
                    // does the same, with a "%" after each value.
                    for (int i = 0; i < appraiserNames.Count; i++)
                    {
                        result += (i == appraiserNames.Count - 1 ? appraiserNames[i] : appraiserNames[i] + ", ");
                    }
                    result += " 의 Kappa((K)) 계수가 ";
                    for (int i = 0; i < kappaValues.Count; i++)
                    {
                        result += (i != kappaValues.Count - 1 ? kappaValues[i] + "%, " : kappaValues[i] + "%");
                    }
                    result += "로 가장 낮다.";
                }
                result += "<br>";

                result += "기준 대비 측정자별 효과성의 경우 ";
                IList<double> kppaEffectValues = new List<double>();
                foreach (dynamic kppaEffect in results.Accuracy.Appraisers)
                {
                    kppaEffectValues.Add(Convert.ToDouble((String)kppaEffect.Value));
                }

                // The total effectiveness is rounded before the comparison. Math.Round rounds
                // halves to even, so 89.5 becomes 90 and counts as suitable, and 79.5 becomes 80
                // and counts as conditional.
                if (Math.Round(Convert.ToDouble((String)results.Accuracy.Total.Value)) >= 90)
                {
                    result += " 평균 90% 이상으로 적합하고";
                }
                else
                {
                    if (Math.Round(Convert.ToDouble((String)results.Accuracy.Total.Value)) >= 80)
                    {
                        result += "평균 80% 이상으로 조건부 적합하고";
                    } else
                    {
                        result += " 평균 80% 미만으로 부적합하고";
                    }
                }

                // Every appraiser whose value equals the minimum is named, so ties list several
                // appraisers. Exact equality holds because both values come from the same string
                // parse.
                foreach (dynamic appraiser in results.Accuracy.Appraisers)
                {
                    if (Convert.ToDouble((String)appraiser.Value) == kppaEffectValues.Min())
                    {
                        result += " 측정자 " + string.Format("{0}", appraiser.Name) + ",";
                    }
                }
                // Removes the comma after the last name.
                result = result.Substring(0, result.Length - 1);
                result += string.Format("의 효과성이 {0}%로 가장 낮다.<br>", kppaEffectValues.Min());

                // These track the largest alpha and largest beta error, in percent. They decide
                // which severity band the whole error sentence uses.
                double leftMax = 0, rightMax = 0;

                dynamic b2alphaList = results.AlphaError.Appraisers;
                dynamic b2betaList = results.BetaError.Appraisers;

                foreach (dynamic each in b2alphaList)
                {
                    // A non-numeric alpha or beta value ends the method immediately, returning the
                    // text without an error sentence.
                    if (Double.TryParse(each.Value.ToString(), out leftValue))
                    {
                        if (leftMax == 0 || (leftMax != 0 && leftMax < leftValue))
                        {
                            leftMax = leftValue;
                        }
                    }
                    else
                    {
                        return result;
                    }
                }

                foreach (dynamic each in b2betaList)
                {
                    if (Double.TryParse(each.Value.ToString(), out rightValue))
                    {
                        if (rightMax == 0 || (rightMax != 0 && rightMax < rightValue))
                        {
                            rightMax = rightValue;
                        }
                    }
                    else
                    {
                        return result;
                    }
                }
                int count = 0;

                // The band is chosen from the maxima and then applied to every appraiser. The
                // alpha and beta lists are read at the same index, so the beta list needs at least
                // as many entries. Example: alphas [12, 7] and betas [1, 3] give leftMax 12, which
                // selects the unsuitable band. Appraiser 1 is named for alpha 12 > 10. Appraiser 2
                // is not mentioned, even though 7 and 3 exceed the conditional limits of 5 and 2.
                for (int index = 0; index < b2alphaList.Count; index++)
                {
                    if (leftMax > 10 || rightMax > 5)
                    {
                        if (Convert.ToDouble(b2alphaList[count].Value.ToString()) > 10 ||
                                    Convert.ToDouble(b2betaList[count].Value.ToString()) > 5)
                        {
                            result += "측정자 " + string.Format("{0}", b2alphaList[count].Name) + "의 경우 ";
                        }
                        if (Convert.ToDouble(b2alphaList[count].Value.ToString()) > 10)
                            result += string.Format("α 오류가 {0}%로 부적합, ", b2alphaList[count].Value);
                        if (Convert.ToDouble(b2betaList[count].Value.ToString()) > 5)
                            result += string.Format("β 오류가 {0}%로 부적합, ", b2betaList[count].Value);
                    }
                    else if (leftMax > 5 || rightMax > 2)
                    {
                        if (Convert.ToDouble(b2alphaList[count].Value.ToString()) > 5 ||
                            Convert.ToDouble(b2betaList[count].Value.ToString()) > 2)
                        {
                            result += "측정자 " + string.Format("{0}", b2alphaList[count].Name) + "의 경우 ";
                        }
                        if (Convert.ToDouble(b2alphaList[count].Value.ToString()) > 5)
                            result += string.Format("α 오류가 {0}%로 조건부 적합, ", b2alphaList[count].Value);
                        if (Convert.ToDouble(b2betaList[count].Value.ToString()) > 2)
                            result += string.Format("β 오류가 {0}%로 조건부 적합, ", b2betaList[count].Value);
                    }
                    // This counter always equals index and is the position used to read both
                    // lists.
                    count++;
                }
                // The closing phrase is added only if at least one error clause was written, since
                // each clause ends with ", ". Substring removes the final character, the space.
                if (result.EndsWith(", "))
                {
                    result = result.Substring(0, result.Length - 1);
                    result += "하다. <br>";
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            return result;
        }
        /// <summary>
        /// Classifies each response as good or bad by whether its value is in successValueList. It
        /// reports the lowest per-appraiser repeatability sum and the class with the lower
        /// reproducibility sum. A null results or successValueList argument throws inside the try
        /// block, so the method returns null.
        /// </summary>
        public static String getConclusionString(QIEngineWrapper.Models.AttributeRNRUnknownOutputContents results = null,
            IList<String> successValueList = null)
        {
            String result = null;
            try
            {
                IList<int> successMaxIndex = new List<int>();
                IList<int> failMaxIndex = new List<int>();

                // The starting value of 101 is above any percentage up to 100, so the first sum
                // always becomes the minimum. Good and bad sums compete for the same running
                // minimum. Example: A with good 90 and bad 95 gives "A good". B with good 90 then
                // adds ", B good" as a tie, and B's bad 80 replaces everything with "B bad".
                double minTotal = 101;
                String minTotalAppraiser = null;
                foreach (QIEngineWrapper.Models.AttributeRNRUnknownOutputAppraiser appraiser in results.Repeatability.Appraisers)
                {
                    double repeatabilitySuccess = 0;
                    double repeatabilityFail = 0;
                    foreach (QIEngineWrapper.Models.AttributeRNRUnknownOutputResponse2 response in appraiser.Response)
                    {
                        if (successValueList.Contains(response.ResponseValue))
                        {
                            //success case
                            repeatabilitySuccess += Convert.ToDouble(response.Value);
                        }
                        else
                        {
                            //fail case
                            repeatabilityFail += Convert.ToDouble(response.Value);
                        }

                    }
                    if (minTotal > repeatabilitySuccess)
                    {
                        minTotal = repeatabilitySuccess;
                        minTotalAppraiser = appraiser.Name + " 양품";
                    }
                    else if (minTotal == repeatabilitySuccess)
                    {
                        minTotalAppraiser += ", " + appraiser.Name + " 양품";
                    }
                    if (minTotal > repeatabilityFail)
                    {
                        minTotal = repeatabilityFail;
                        minTotalAppraiser = appraiser.Name + " 불량품";
                    }
                    else if (minTotal == repeatabilityFail)
                    {
                        minTotalAppraiser += ", " + appraiser.Name + " 불량품";
                    }
                }

                double reproducibilitySuccess = 0;
                double reproducibilityFail = 0;
                string reproducibilityString = null;
                foreach (QIEngineWrapper.Models.AttributeRNRUnknownOutputResponse3 response in results.Reproducibility.Response)
                {
                    if (successValueList.Contains(response.ResponseValue))
                    {
                        //success case
                        reproducibilitySuccess += Convert.ToDouble(response.Value);
                    }
                    else
                    {
                        //fail case
                        reproducibilityFail += Convert.ToDouble(response.Value);
                    }
                }

                // The class with the smaller reproducibility sum is reported as lowest; the good
                // class wins when its sum is smaller, and equal sums report both.
                if(reproducibilitySuccess < reproducibilityFail)
                {
                    reproducibilityString = "양품";
                } else if( reproducibilitySuccess > reproducibilityFail)
                {
                    reproducibilityString = "불량품";
                } else
                {
                    reproducibilityString = "양품, 불량품";
                }


                var reproducibilityAppraiserTotal = results.Reproducibility.Total; 
                var repeatabilityAppraiserTotal = results.Repeatability.Total;

                result += "전체적으로 반복성은 " + repeatabilityAppraiserTotal + "%로 ";
                // Unlike the known-standard overload, the totals are not rounded. Above 95 is
                // suitable, 90 to 95 inclusive is conditional, and below 90 is unsuitable. The
                // same bands are applied to reproducibility below.
                if (Convert.ToDouble(repeatabilityAppraiserTotal) > 95)
                {
                    result += "적합하며, ";
                }
                else if (Convert.ToDouble(repeatabilityAppraiserTotal) >= 90)
                {
                    result += "조건부 적합하며, ";
                }
                else
                {
                    result += "부적합하며, ";
                }
                result += "반복성이 가장 낮은 것은 " + minTotalAppraiser + "이다. <br>";

                result += "전체적으로 재현성은 " + reproducibilityAppraiserTotal + "%로 ";
                if (Convert.ToDouble(reproducibilityAppraiserTotal) > 95)
                {
                    result += "적합하며, ";
                }
                else if (Convert.ToDouble(reproducibilityAppraiserTotal) >= 90)
                {
                    result += "조건부 적합하며, ";
                }
                else
                {
                    result += "부적합하며, ";
                }

                result += "재현성이 가장 낮은 것은 " + reproducibilityString + "이다. ";
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            return result;
        }

        /// <summary>
        /// Chooses the verdict from the rounded total effectiveness: at least 90 is suitable and at
        /// least 80 is conditional, the same bands as the conclusion text. Each verdict is paired
        /// with its own background and mark CSS classes. If both arguments are null, the access
        /// inside the try block fails, the error is logged and reportTXT stays unchanged.
        /// </summary>
        public static void setJudgementTable(ref String reportTXT, QIEngineWrapper.Models.AttributeRNRKnownOutputContents attributeRNRKnownResults = null, QIEngineWrapper.Models.AttributeRNRKnownSignalOutputContents attributeRNRKnownSignalResults = null)
        {
            String judgement;
            String tbodyname, tdname;
            dynamic results;

            if (attributeRNRKnownResults != null)
            {
                results = attributeRNRKnownResults;
            }
            else
            {
                results = attributeRNRKnownSignalResults;
            }

            try
            {
                if (Math.Round(Convert.ToDouble((String)results.Accuracy.Total.Value)) >= 90)
                {
                    judgement = "적합";
                    tbodyname = "class=\"blues_background\"";
                    tdname = "class=\"checkmark\"";
                }
                else if (Math.Round(Convert.ToDouble((String)results.Accuracy.Total.Value)) >= 80)
                {
                    judgement = "조건부 적합";
                    tbodyname = "class=\"greens_background\"";
                    tdname = "class=\"trigel\"";
                }
                else
                {
                    judgement = "부적합";
                    tbodyname = "class=\"reds_background\"";
                    tdname = "class=\"cross\"";
                }

                // All three placeholders are replaced everywhere in the report. A failure before
                // this point leaves every placeholder in place.
                reportTXT = System.Text.RegularExpressions.Regex.Replace(reportTXT, "@{judgement}", judgement);
                reportTXT = System.Text.RegularExpressions.Regex.Replace(reportTXT, "@{judgement_table_bg}", tbodyname);
                reportTXT = System.Text.RegularExpressions.Regex.Replace(reportTXT, "@{judgement_table_mark}", tdname);
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }
        /// <summary>
        /// The suitable verdict needs both repeatability and reproducibility above 95, and the
        /// conditional verdict needs both at least 90. Example: 97 and 92 give conditional, and 97
        /// and 89 give unsuitable. A null results argument is caught and logged, and the report is
        /// left unchanged.
        /// </summary>
        public static void setJudgementTable(ref String reportTXT, QIEngineWrapper.Models.AttributeRNRUnknownOutputContents results = null)
        {
            try
            {
                String judgement;
                String tbodyname, tdname;

                if (Convert.ToDouble(results.Repeatability.Total) > 95 &&
                    Convert.ToDouble(results.Reproducibility.Total) > 95)
                {
                    judgement = " 적합";
                    tbodyname = "class=\"blues_background\"";
                    tdname = "class=\"checkmark\"";
                }
                else if (Convert.ToDouble(results.Repeatability.Total) >= 90 &&
                    Convert.ToDouble(results.Reproducibility.Total) >= 90)
                {
                    judgement = "조건부 적합";
                    tbodyname = "class=\"greens_background\"";
                    tdname = "class=\"trigel\"";
                }
                else
                {
                    judgement = "부적합";
                    tbodyname = "class=\"reds_background\"";
                    tdname = "class=\"cross\"";
                }

                reportTXT = System.Text.RegularExpressions.Regex.Replace(reportTXT, "@{judgement}", judgement);
                reportTXT = System.Text.RegularExpressions.Regex.Replace(reportTXT, "@{judgement_table_bg}", tbodyname);
                reportTXT = System.Text.RegularExpressions.Regex.Replace(reportTXT, "@{judgement_table_mark}", tdname);
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }
    }
}
