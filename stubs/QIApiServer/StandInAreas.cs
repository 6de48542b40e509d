// Stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// The analysis routes, one file per area (StandIn<Area>.cs): a class marked [EngineArea] holds one public static method per
// route, named as the route, taking the route's <Name>Input and returning its <Name>OutputContents. Bad input throws
// EngineInputException (a QIResponseCode and a short message), answered as a RootOutput with that Code and Message.
// This file also holds what the areas share: reading the input's numbers, writing plain numbers, the control-chart constants.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QIApiServer
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EngineAreaAttribute : Attribute
    {
    }

    public class EngineInputException : Exception
    {
        public QIResponseCode Code { get; }

        public EngineInputException(QIResponseCode code, string message) : base(message)
        {
            Code = code;
        }
    }

    public static class EngineAreas
    {
        private static readonly Dictionary<string, MethodInfo> routes = typeof(EngineAreas).Assembly.GetTypes()
            .Where(t => t.GetCustomAttribute<EngineAreaAttribute>() != null)
            .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
            .Where(m => m.GetParameters().Length == 1)
            .ToDictionary(m => m.Name);

        public static bool Has(string name) => routes.ContainsKey(name);

        public static RootOutput Answer(string name, string body)
        {
            MethodInfo route = routes[name];
            return Run(body, route.GetParameters()[0].ParameterType, input => route.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new[] { input }, null));
        }

        /// <summary>Reads the body as inputType and answers route's contents, or bad input's Code and Message.</summary>
        public static RootOutput Run(string body, Type inputType, Func<object, object> route)
        {
            object input;
            try
            {
                input = JsonConvert.DeserializeObject(body, inputType);
            }
            catch (JsonException ex)
            {
                return new RootOutput { Code = (int)QIResponseCode.QI_JSON_PARSE_ERROR, Message = ex.Message };
            }
            if (input == null)
            {
                return new RootOutput { Code = (int)QIResponseCode.QI_JSON_PARSE_ERROR, Message = "입력이 없습니다." };
            }
            try
            {
                return new Output { Contents = route(input) };
            }
            catch (EngineInputException bad)
            {
                return new RootOutput { Code = (int)bad.Code, Message = bad.Message };
            }
            catch (Exception ex) when (ex is ArgumentException || ex is ArithmeticException)
            {
                return new RootOutput { Code = (int)QIResponseCode.QI_ERROR, Message = ex.Message };
            }
        }

        private class Output : RootOutput
        {
            public object Contents { get; set; }
        }
    }

    /// <summary>
    /// What the areas share: the input's numbers, plain number strings, the control-chart constants.
    /// </summary>
    public static class Calc
    {
        public static EngineInputException Fail(QIResponseCode code, string message) => new EngineInputException(code, message);

        /// <summary>A required number; its member's name goes into the message.</summary>
        public static double Num(string text, string member)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw Fail(QIResponseCode.QI_ERROR, member + " 값이 없습니다.");
            }
            if (!double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) || double.IsNaN(value) || double.IsInfinity(value))
            {
                throw Fail(QIResponseCode.QI_ERROR, string.Format("{0}의 '{1}'은(는) 숫자가 아닙니다.", member, text));
            }
            return value;
        }

        /// <summary>An optional number: null when the text is empty.</summary>
        public static double? NumOrNull(string text, string member) => string.IsNullOrWhiteSpace(text) ? (double?)null : Num(text, member);

        /// <summary>A list of numbers with at least minCount of them.</summary>
        public static double[] Nums(IList<string> texts, string member, int minCount)
        {
            double[] values = (texts ?? new List<string>()).Select(t => Num(t, member)).ToArray();
            if (values.Length < minCount)
            {
                throw Fail(minCount <= 1 ? QIResponseCode.QI_ERR_MIN_COUNT_1 : minCount == 2 ? QIResponseCode.QI_ERR_MIN_COUNT_2 : QIResponseCode.QI_ERR_MIN_COUNT_3,
                           string.Format("{0}에 값이 {1}개 이상 있어야 합니다.", member, minCount));
            }
            return values;
        }

        /// <summary>A plain invariant decimal, rounded to 6 places ("0.0123", never an exponent).</summary>
        public static string F(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                throw Fail(QIResponseCode.QI_ERROR, "계산할 수 없습니다: 데이터의 산포가 없거나 값이 부족합니다.");
            }
            double rounded = Math.Round(value, 6, MidpointRounding.AwayFromZero);
            return (rounded == 0 ? 0 : rounded).ToString("0.######", CultureInfo.InvariantCulture);
        }

        /// <summary>A required number above 0; name begins the message ("표준 편차는").</summary>
        public static double Positive(string text, string member, QIResponseCode code, string name)
        {
            double value = Num(text, member);
            if (!(value > 0))
            {
                throw Fail(code, name + " 0보다 커야 합니다.");
            }
            return value;
        }

        /// <summary>A required number between 0 and 1, the ends themselves only when closed; name begins the message ("신뢰수준은").</summary>
        public static double Fraction(string text, string member, QIResponseCode code, string name, bool closed = false)
        {
            double value = Num(text, member);
            if (!(closed ? value >= 0 && value <= 1 : value > 0 && value < 1))
            {
                throw Fail(code, name + " 0과 1 사이여야 합니다.");
            }
            return value;
        }

        /// <summary>A confidence level given as a fraction ("0.95"; 0.95 when empty).</summary>
        public static double Level(string text) => string.IsNullOrWhiteSpace(text) ? 0.95 : Fraction(text, "ConfidenceLevel", QIResponseCode.QI_ERR_CL_RANGE, "신뢰수준은");

        /// <summary>The answer in the route's own model type (members it lacks are dropped).</summary>
        public static T As<T>(object contents) => JObject.FromObject(contents).ToObject<T>();

        /// <summary>An integer string.</summary>
        public static string I(long value) => value.ToString(CultureInfo.InvariantCulture);

        /// <summary>c4(n) = √(2/(n−1))·Γ(n/2)/Γ((n−1)/2): E[s] = c4·σ.</summary>
        public static double C4(int n) => n < 2 ? 1 : Math.Sqrt(2.0 / (n - 1)) * Math.Exp(SpecialFunctions.GammaLn(n / 2.0) - SpecialFunctions.GammaLn((n - 1) / 2.0));

        private static readonly Dictionary<int, (double d2, double d3)> rangeConstants = new Dictionary<int, (double, double)>();

        /// <summary>d2(n) = E[R]/σ for the range of n normal values.</summary>
        public static double D2(int n) => RangeConstants(n).d2;

        /// <summary>d3(n) = SD[R]/σ for the range of n normal values.</summary>
        public static double D3(int n) => RangeConstants(n).d3;

        // E[R] = ∫(1 − Φ(x)ⁿ − (1−Φ(x))ⁿ)dx; E[R²] = 2∬_{x<y}(1 − Φ(y)ⁿ − (1−Φ(x))ⁿ + (Φ(y)−Φ(x))ⁿ)dx dy, on a grid over [−8, 8].
        private static (double d2, double d3) RangeConstants(int n)
        {
            if (n < 2)
            {
                throw Fail(QIResponseCode.QI_ERR_MIN_COUNT_2, "부분군 크기는 2 이상이어야 합니다.");
            }
            lock (rangeConstants)
            {
                if (!rangeConstants.TryGetValue(n, out (double d2, double d3) constants))
                {
                    const int steps = 1600;
                    const double from = -8, to = 8, h = (to - from) / steps;
                    double[] phi = Enumerable.Range(0, steps + 1).Select(i => Normal.CDF(0, 1, from + i * h)).ToArray();
                    double mean = 0, square = 0;
                    for (int i = 0; i <= steps; i++)
                    {
                        double wi = i == 0 || i == steps ? 0.5 : 1;
                        mean += wi * h * (1 - Math.Pow(phi[i], n) - Math.Pow(1 - phi[i], n));
                        for (int j = i; j <= steps; j++)
                        {
                            double wj = (j == i || j == steps ? 0.5 : 1) * wi;
                            square += wj * h * h * (1 - Math.Pow(phi[j], n) - Math.Pow(1 - phi[i], n) + Math.Pow(phi[j] - phi[i], n));
                        }
                    }
                    square *= 2;
                    constants = (mean, Math.Sqrt(square - mean * mean));
                    rangeConstants[n] = constants;
                }
                return constants;
            }
        }
    }
}
