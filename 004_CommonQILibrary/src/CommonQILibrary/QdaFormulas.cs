/*
 * Computes statistical process control limits, subgroup ranges and standard deviations, moving
 * ranges, a histogram bin layout and an ndc integer, all as static methods over doubles. Two
 * private helpers supply bias constants: UBC_d returns tabulated or polynomial values that callers
 * store as d2 (n = 2) and d3 (n = 3), and UBC_c computes c4 (n = 4) from Gamma functions and c5 (n
 * = 5) from c4. Limit methods take a precomputed centre (mean, average range, average standard
 * deviation, p-bar, u-bar), a size and a sigma multiplier that defaults to 3. The subgroup helpers
 * split a flat list horizontally or via setGroups, and they log bad sizes through NLog instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.Statistics;


namespace CommonQILibrary
{
	/// <summary>
	/// Eager singleton: the private constructor runs once during type initialization, but every
	/// public member is static, so the instance carries no state.
	/// </summary>
	public sealed class QdaFormulas
	{
		static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
		static readonly QdaFormulas instance = new QdaFormulas();

		private QdaFormulas()
		{
		}

		public static QdaFormulas instatnce
		{
			get { return instance; }
		}
		
		#region Private Static
		
		/// <summary>
		/// Returns 0 for N outside 1..100 and for any n other than 2 or 3. Otherwise a table lookup
		/// at result[N - 1] covers small N, and a polynomial covers the rest. Example: UBC_d(2, 5)
		/// is result[4] = 2.326, and UBC_d(2, 60) is 3.4873 + 1.5008 - 0.3536 = 4.6345.
		/// </summary>
		static double UBC_d(int n, int N)
		{
			if (N < 1 || N > 100 || n < 2 || n > 4)
				return 0;

			if (n == 2)
			{
				double[] result = {1, 1.128, 1.693, 2.059, 2.326, 2.534, 2.704, 2.847, 2.97, 3.078, 3.173, 3.258,
					3.336, 3.407, 3.472, 3.532, 3.588, 3.64, 3.689, 3.735, 3.778, 3.819, 3.858, 3.895, 3.931, 3.965,
					3.997, 4.028, 4.058, 4.086, 4.113, 4.139, 4.164, 4.189, 4.213, 4.236, 4.258, 4.28, 4.301, 4.322,
					4.342, 4.361, 4.38, 4.398, 4.415, 4.432, 4.449, 4.466, 4.482, 4.498};

				if (N <= 50)
					return result[N - 1];

				return (3.4873 + 0.0250141 * N - 0.00009823 * N * N);
			}

			if (n == 3)
			{
				double[] result = {0.82, 0.8525, 0.8884, 0.8794, 0.8641, 0.848, 0.8332, 0.8198, 0.8078, 0.7971, 0.7873,
					0.7785, 0.7704, 0.763, 0.7562, 0.7499, 0.7441, 0.7386, 0.7335, 0.7287, 0.7242, 0.7199, 0.7159, 0.7121, 0.7084};

				// The n = 3 table has 25 entries; from N = 26 the cubic takes over.
				if (N <= 25)
					return result[N - 1];

				return (0.80818 - 0.0051871 * N + 0.00005098 * N * N - 0.00000019 * N * N * N);
			}

			return 0;
		}

		/// <summary>
		/// For n = 4 this gives c4 = sqrt(2/(N-1)) * Gamma(N/2) / Gamma((N-1)/2), and for n = 5 it
		/// gives c5 = sqrt(1 - c4^2); N below 2 or any other n gives 0. Example: N = 2 gives c4 =
		/// 1.4142 / 1.7725 = 0.7979 and c5 = 0.6028.
		/// </summary>
		static double UBC_c(int n, int N)
		{
			if (N < 2 || (n != 4 && n != 5))
				return 0;

			if (n == 4)
			{
				double M = N;
				return Math.Sqrt(2 / (M - 1)) * SpecialFunctions.Gamma(M / 2) / SpecialFunctions.Gamma((M - 1) / 2);
			}

			if (n == 5)
			{
				return Math.Sqrt(1 - UBC_c(4, N) * UBC_c(4, N));
			}

			return 0;
		}

		#endregion

		#region Public Static

		/// <summary>
		/// Adds sigma * c5 / c4 * s-bar to s-bar. Example: s-bar 1, size 2, sigma 3 gives 1 + 3 *
		/// 0.6028 / 0.7979 = 3.266. Double division does not throw, so a size below 2 (c4 = 0)
		/// produces an infinite or NaN result.
		/// </summary>
		public static double getXbarStDevUcl(double stDevMean, int subgroupSize, double sigma = 3)
		{
			double xStdev = stDevMean;
			int size = subgroupSize;
			double result = 0;

			try
			{
				result = xStdev + sigma * UBC_c(5, size) * xStdev / UBC_c(4, size);
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return result;
		}

		/// <summary>
		/// Subtracts the same spread and floors the result at 0; the example above gives 1 - 2.266,
		/// which becomes 0.
		/// </summary>
		public static double getXbarStDevLcl(double stDevMean, int subgroupSize, double sigma = 3)
		{
			double xStdev = stDevMean;
			int size = subgroupSize;
			double result = 0;

			try
			{
				result = xStdev - sigma * UBC_c(5, size) * xStdev / UBC_c(4, size);
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return Math.Max(result, 0);
		}

		/// <summary>
		/// X-bar limit from s-bar: xBar + sigma * s-bar / (sqrt(n) * c4). Example: xBar 10, s-bar
		/// 1, n 2 gives 10 + 3 / (1.4142 * 0.7979) = 12.659.
		/// </summary>
		public static double getXbarSUcl(double xBar, double stDevMean, int subgroupSize, double sigma = 3)
		{
			int size = subgroupSize;
			double c4 = UBC_c(4, size);
			double result = 0;

			try
			{
				result = xBar + sigma * (stDevMean / (Math.Sqrt(size) * c4));
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return result;
		}

		/// <summary>
		/// Mirrors getXbarSUcl (7.341 for the same example), then floors at 0.
		/// </summary>
		public static double getXbarSLcl(double xBar, double stDevMean, int subgroupSize, double sigma = 3)
		{
			int size = subgroupSize;
			double c4 = UBC_c(4, size);
			double result = 0;

			try
			{
				result = xBar - sigma * (stDevMean / (Math.Sqrt(size) * c4));
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return Math.Max(result, 0);
		}

		public enum InputOrient
		{
			Horizontal,
			Vertical,
		}

		/// <summary>
		/// Returns max minus min per subgroup, or an empty list after logging when subgroupSize is
		/// below 1 or does not divide the count. Horizontal: [1,4,2,7,5,6] with size 3 gives [3,2].
		/// Vertical: setGroups cuts [1,2,3,4,5,6] with size 3 into [1,2],[3,4],[5,6], and index i
		/// across those arrays forms subgroup i, so {1,3,5} and {2,4,6} both give range 4.
		/// </summary>
		public static IList<double> getRangeList(IList<double> list, int subgroupSize, InputOrient orientation = InputOrient.Horizontal)
		{
			List<double> rangeList = new List<double>();

			if (subgroupSize < 1)
			{
				log.Error("subgroupSize가 올바른 값이 아닙니다.");
				return rangeList;
			}

			if (list.Count() % subgroupSize != 0)
			{
				log.Error("list의 개수가 subgroupSize의 자연수의 배수가 아닙니다.");
				return rangeList;
			}

			if (orientation == InputOrient.Vertical)
			{
				IList<double[]> listGroup = null;
				setGroups(ref list, subgroupSize, out listGroup);

				List<double> listData = new List<double>();
				for (int i = 0; i < listGroup.First().Count(); i++)
				{
					for (int j = 0; j < listGroup.Count(); j++)
					{
						listData.Add(listGroup[j][i]);
					}
					rangeList.Add(listData.Max() - listData.Min());
					listData.Clear();
				}
			}
			else if (orientation == InputOrient.Horizontal)
			{
				List<double> listData = new List<double>();

				for (int i = 0; i < list.Count(); i++)
				{
					double data = list[i];

					// Every multiple of subgroupSize starts a new subgroup, and its range is taken
					// at the subgroup's last member.
					if (i % subgroupSize == 0)
						listData.Clear();

					listData.Add(data);

					if ((i % subgroupSize) == (subgroupSize - 1))
					{
						rangeList.Add(listData.Max() - listData.Min());
					}
				}
			}

			return rangeList;
		}

		/// <summary>
		/// Cuts list into consecutive arrays of length groups = Count / subgroupSize; count cycles
		/// 1..groups, and each wrap flushes the buffer, so a divisible count yields subgroupSize
		/// arrays. Values after the last full array are left out. A non-empty list shorter than
		/// subgroupSize makes groups 0, and the modulo then throws DivideByZeroException.
		/// </summary>
		public static void setGroups(ref IList<double> list, int subgroupSize, out IList<double[]> listGroup)
		{
			listGroup = new List<double[]>();

			int defualt = 1;
			int count = defualt;

			int groups = list.Count() / subgroupSize;
			List<double> listData = new List<double>();

			foreach (double data in list)
			{
				listData.Add(data);

				if ((count++ % groups) == 0)
				{
					count = defualt;
					listGroup.Add(listData.ToArray());
					listData.Clear();
				}
			}
		}

		/// <summary>
		/// String version of setGroups, with the same cutting rule and the same need for at least
		/// subgroupSize items.
		/// </summary>
		public static void setGroupsString(ref List<string> list, int subgroupSize, out List<string[]> listGroup)
		{
			listGroup = new List<string[]>();

			int defualt = 1;
			int count = defualt;

			int groups = list.Count() / subgroupSize;
			List<string> listData = new List<string>();

			foreach (string data in list)
			{
				listData.Add(data);

				if ((count++ % groups) == 0)
				{
					count = defualt;
					listGroup.Add(listData.ToArray());
					listData.Clear();
				}
			}
		}

		/// <summary>
		/// Gives the sample standard deviation per subgroup, laid out as in getRangeList, but every
		/// failure returns null instead of an empty list, and a list shorter than subgroupSize is
		/// also rejected. MathNet returns NaN for fewer than two values, so a subgroupSize of 1
		/// ends in null through the NaN check.
		/// </summary>
		public static IList<double> getStDev(IList<double> list, int subgroupSize, InputOrient orientation = InputOrient.Horizontal)
		{
			List<double> stDevList = new List<double>();

			if (subgroupSize < 1
				|| list.Count() < subgroupSize)
			{
				log.Error("subgroupSize가 올바른 값이 아닙니다.");
				return null;
			}

			if (list.Count() % subgroupSize != 0)
			{
				log.Error("list의 개수가 subgroupSize의 자연수의 배수가 아닙니다.");
				return null;
			}

			if (orientation == InputOrient.Vertical)
			{
				IList<double[]> listGroup = null;
				setGroups(ref list, subgroupSize, out listGroup);

				List<double> listData = new List<double>();
				for (int i = 0; i < listGroup.First().Count(); i++)
				{
					for (int j = 0; j < listGroup.Count(); j++)
					{
						listData.Add(listGroup[j][i]);
					}

					double stDev = Statistics.StandardDeviation(listData);
					if (Double.IsNaN(stDev))
					{
						log.Error("stDev is NaN.");
						return null;
					}

					stDevList.Add(stDev);
					listData.Clear();
				}
			}
			else if (orientation == InputOrient.Horizontal)
			{
				List<double> listData = new List<double>();

				for (int i = 0; i < list.Count(); i++)
				{
					double data = list[i];

					if (i % subgroupSize == 0)
						listData.Clear();

					listData.Add(data);

					if ((i % subgroupSize) == (subgroupSize - 1))
					{
						double stDev = Statistics.StandardDeviation(listData);
						if (Double.IsNaN(stDev))
						{
							log.Error("stDev is NaN.");
							return null;
						}

						stDevList.Add(stDev);
						listData.Clear();
					}
				}
			}

			return stDevList;
		}

		/// <summary>
		/// X-bar limit from the average range: xBar + sigma * R-bar / (sqrt(n) * d2). Example: xBar
		/// 10, R-bar 2, n 5 gives 10 + 6 / (2.2361 * 2.326) = 11.154.
		/// </summary>
		public static double getXbarRUcl(double xBar, double range, int subgroupSize, double sigma = 3)
		{
			int size = subgroupSize;
			double d2 = UBC_d(2, size);
			double result = 0;

			try
			{
				result = xBar + sigma * range / (Math.Sqrt(size) * d2);
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return result;
		}

		/// <summary>
		/// Subtracts the same term (8.846 in that example) and floors at 0.
		/// </summary>
		public static double getXbarRLcl(double xBar, double range, int subgroupSize, double sigma = 3)
		{
			int size = subgroupSize;
			double d2 = UBC_d(2, size);
			double result = 0;

			try
			{
				result = xBar - sigma * range / (Math.Sqrt(size) * d2);
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return Math.Max(result, 0);
		}

		/// <summary>
		/// Gives R-bar * (1 + sigma * d3 / d2). Example: n = 5 gives 3 * 0.8641 / 2.326 = 1.1145,
		/// so the limit is 2.1145 * R-bar.
		/// </summary>
		public static double getXbarRRangeUcl(double range, int subgroupSize, double sigma = 3)
		{
			int size = subgroupSize;
			double d2 = UBC_d(2, size);
			double d3 = UBC_d(3, size);
			double result = 0;

			try
			{
				result = range + sigma * d3 * range / d2;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return result;
		}

		/// <summary>
		/// For n = 5 the factor 1 - 1.1145 is negative, so the floor at 0 applies.
		/// </summary>
		public static double getXbarRRangeLcl(double range, int subgroupSize, double sigma = 3)
		{
			int size = subgroupSize;
			double d2 = UBC_d(2, size);
			double d3 = UBC_d(3, size);
			double result = 0;

			try
			{
				result = range - sigma * d3 * range / d2;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return 0;
			}

			return Math.Max(result, 0);
		}

		/// <summary>
		/// Takes the absolute difference of each value from the one before, so n values give n - 1
		/// ranges, and zero or one value gives an empty list. Example: [5,8,6] gives [3,2].
		/// </summary>
		public static IList<double> getMovingRangeList(IList<double> list)
		{
			List<double> listMovingRange = new List<double>();

			double prevValue = 0;
			int count = 0;

			foreach (double value in list)
			{
				if (count++ == 0)
				{
					prevValue = value;
					continue;
				}

				listMovingRange.Add(Math.Abs(prevValue - value));
				prevValue = value;
			}

			return listMovingRange;
		}

		/// <summary>
		/// With size fixed at 2, d2 is 1.128, so at sigma 3 the limit is xbar + 2.66 * MR-bar.
		/// </summary>
		public static double getXrmXbarUCL(double xbar, double movingRange, double sigma = 3)
		{
			int size = 2; // moving range 데이터의 경우 무조건 2
			double d2 = QdaFormulas.UBC_d(2, size);
			return xbar + sigma * movingRange / d2;
		}

		public static double getXrmXbarLCL(double xbar, double movingRange, double sigma = 3)
		{
			int size = 2; // moving range 데이터의 경우 무조건 2
			double d2 = QdaFormulas.UBC_d(2, size);
			return Math.Max(xbar - sigma * movingRange / d2, 0);
		}

		/// <summary>
		/// For size 2, d3 / d2 is 0.8525 / 1.128, so at sigma 3 the factor is 1 + 2.267 = 3.267.
		/// </summary>
		public static double getXrmMovingRangeUCL(double movingRange, double sigma = 3)
		{
			int size = 2; // moving range 데이터의 경우 무조건 2
			double d2 = QdaFormulas.UBC_d(2, size);
			double d3 = QdaFormulas.UBC_d(3, size);
			return movingRange * (1 + sigma * d3 / d2);
		}

		/// <summary>
		/// The factor 1 - sigma * 0.7558 is negative for any sigma above about 1.32, so at the
		/// default this returns 0.
		/// </summary>
		public static double getXrmMovingRangeLCL(double movingRange, double sigma = 3)
		{
			int size = 2; // moving range 데이터의 경우 무조건 2
			double d2 = QdaFormulas.UBC_d(2, size);
			double d3 = QdaFormulas.UBC_d(3, size);
			return Math.Max(movingRange * (1 - sigma * d3 / d2), 0);
		}

		/// <summary>
		/// xbar is the mean count, so xbar / subgroupSize plays the role of p-bar. Example: xbar 5,
		/// n 50 gives 5 + 3 * sqrt(4.5) = 11.364.
		/// </summary>
		public static double getNpUCL(double xbar, int subgroupSize, double sigma = 3)
		{
			return xbar + sigma * Math.Sqrt(xbar * (1 - xbar / subgroupSize));
		}

		/// <summary>
		/// Not floored at 0: the same example gives 5 - 6.364 = -1.364.
		/// </summary>
		public static double getNpLCL(double xbar, int subgroupSize, double sigma = 3)
		{
			return xbar - sigma * Math.Sqrt(xbar * (1 - xbar/ subgroupSize));
		}

		/// <summary>
		/// Example: p-bar 0.1 with sample size 100 gives 0.1 + 3 * sqrt(0.09 / 100) = 0.19, and
		/// getPLCL gives 0.01.
		/// </summary>
		public static double getPUCL(double pbar, int sampleSize, double sigma = 3)
		{
			int size = sampleSize;
			return pbar + sigma * Math.Sqrt(pbar * (1 - pbar)/ size);
		}

		public static double getPLCL(double pbar, int sampleSize, double sigma = 3)
		{
			int size = sampleSize;
			return Math.Max(pbar - sigma * Math.Sqrt(pbar * (1 - pbar)/ size), 0);
		}

		/// <summary>
		/// Returns one limit per subgroup. Each proportion data[i] / size[i] becomes a z-score
		/// against p-bar using its own pStd. The z-scores' average moving range divided by 1.128
		/// (the UBC_d(2, 2) value) then scales each pStd: the limit is p-bar + sigma * pStd_i *
		/// factor. The two lists are read at the same index, and fewer than two subgroups leave no
		/// moving ranges, so Average throws InvalidOperationException.
		/// </summary>
		public static IList<double> getLaneyPUCL(double pbar, IList<double> dataList, IList<double> subDataList, double sigma = 3)
		{
			IList<double> rList = new List<double>();
			IList<double> stdList = new List<double>();
			IList<double> movingRanges = new List<double>();
			IList<double> lists = new List<double>();

			for (int i = 0; i < dataList.Count; i++)
			{
				double data = dataList[i];
				double sampleSize = subDataList[i];

				double p = data / sampleSize;
				double pStd = Math.Sqrt(pbar * (1 - pbar) / sampleSize);

				rList.Add((p - pbar) / pStd);
				stdList.Add(pStd);
			}

			double movingRangeAvg = getMovingRangeList(rList).Average()/ 1.128;

			foreach (double pSigma in stdList)
			{
				lists.Add(pbar + sigma * pSigma * movingRangeAvg);
			}
			
			return lists;
		}

		/// <summary>
		/// Same computation with the term subtracted, floored at 0 per subgroup.
		/// </summary>
		public static IList<double> getLaneyPLCL(double pbar, IList<double> dataList, IList<double> subDataList, double sigma = 3)
		{
			IList<double> rList = new List<double>();
			IList<double> stdList = new List<double>();
			IList<double> movingRanges = new List<double>();
			IList<double> lists = new List<double>();

			for (int i = 0; i < dataList.Count; i++)
			{
				double data = dataList[i];
				double sampleSize = subDataList[i];

				double p = data / sampleSize;
				double pStd = Math.Sqrt(pbar * (1 - pbar) / sampleSize);

				rList.Add((p - pbar) / pStd);
				stdList.Add(pStd);
			}

			double movingRangeAvg = getMovingRangeList(rList).Average() / 1.128;

			foreach (double pSigma in stdList)
			{
				lists.Add(Math.Max(pbar - sigma * pSigma * movingRangeAvg, 0));
			}

			return lists;
		}

		/// <summary>
		/// The spread is sqrt(xbar). Example: xbar 4 gives 4 + 3 * 2 = 10.
		/// </summary>
		public static double getCUCL(double xbar, double sigma = 3)
		{
			return xbar + sigma * Math.Sqrt(xbar);
		}

		/// <summary>
		/// Not floored: xbar 4 gives 4 - 6 = -2.
		/// </summary>
		public static double getCLCL(double xbar, double sigma = 3)
		{
			return xbar - sigma * Math.Sqrt(xbar);
		}


		/// <summary>
		/// The spread is sqrt(u-bar / n). Example: u-bar 2, n 8 gives 2 + 3 * 0.5 = 3.5, and
		/// getULCL gives 0.5.
		/// </summary>
		public static double getUUCL(double ubar, double sampleSize, double sigma = 3)
		{
			double size = sampleSize;
			return ubar + sigma * Math.Sqrt(ubar/ size);
		}

		public static double getULCL(double ubar, double sampleSize, double sigma = 3)
		{
			double size = sampleSize;
			return Math.Max(ubar - sigma * Math.Sqrt(ubar / size), 0);
		}

		/// <summary>
		/// Same steps as getLaneyPUCL, but each subgroup's pStd is sqrt(u-bar / n_i); the same
		/// index pairing and two-subgroup minimum apply.
		/// </summary>
		public static IList<double> getLaneyUUCL(double ubar, IList<double> dataList, IList<double> subDataList, double sigma = 3)
		{
			IList<double> rList = new List<double>();
			IList<double> stdList = new List<double>();
			IList<double> movingRanges = new List<double>();
			IList<double> lists = new List<double>();
			for (int i = 0; i < dataList.Count; i++)
			{
				double data = dataList[i];
				double sampleSize = subDataList[i];

				double p = data / sampleSize;
				double pStd = Math.Sqrt(ubar / sampleSize);

				rList.Add((p - ubar) / pStd);
				stdList.Add(pStd);
			}

			double movingRangeAvg = getMovingRangeList(rList).Average() / 1.128;

			foreach (double pSigma in stdList)
			{
				lists.Add(ubar + sigma * pSigma * movingRangeAvg);
			}

			return lists;
		}

		public static IList<double> getLaneyULCL(double ubar, IList<double> dataList, IList<double> subDataList, double sigma = 3)
		{
			IList<double> rList = new List<double>();
			IList<double> stdList = new List<double>();
			IList<double> movingRanges = new List<double>();
			IList<double> lists = new List<double>();
			for (int i = 0; i < dataList.Count; i++)
			{
				double data = dataList[i];
				double sampleSize = subDataList[i];

				double p = data / sampleSize;
				double pStd = Math.Sqrt(ubar / sampleSize);

				rList.Add((p - ubar) / pStd);
				stdList.Add(pStd);
			}

			double movingRangeAvg = getMovingRangeList(rList).Average() / 1.128;

			foreach (double pSigma in stdList)
			{
				lists.Add(Math.Max(ubar - sigma * pSigma * movingRangeAvg, 0));
			}

			return lists;
		}

		/// <summary>
		/// Math.Round without a mode rounds halves to even, so 0.125 at 2 places gives 0.12 and 2.5
		/// at 0 places gives 2.
		/// </summary>
		public static double setDecimalPoint(double number, int point)
		{
			return Math.Round(number, point);
		}

		/// <summary>
		/// Starts from a = range / sqrt(count) and rounds it to a multiple w of k = 10^round(log10
		/// a), halving k if w comes out 0. The bounds then snap outward to multiples of w. If fewer
		/// than 6 bins result, k is halved once more and everything is recomputed. Example: min 0,
		/// max 5.2 and 16 values give a 1.3, k 1, w 1, m 0, M 6, n 6, so no second pass. Empty data
		/// throws from Max.
		/// </summary>
		public static HistoBin getHistoBinSize(IList<double> datas)
		{
			double a = (datas.Max() - datas.Min()) / Math.Sqrt(datas.Count);

			double r = Math.Round(Math.Log10(a));
			double k = Math.Pow(10, r);
			double w = Math.Round(a / k) * k;
			if (w == 0)
			{
				k /= 2;
				w = Math.Round(a / k) * k;
			}

			double m = Math.Floor(datas.Min() / w) * w;
			double M = Math.Ceiling(datas.Max() / w) * w;
			double n = (M - m) / w;
			if (n < 6)
			{
				k /= 2;
				w = Math.Round(a / k) * k;
				m = Math.Floor(datas.Min() / w) * w;
				M = Math.Ceiling(datas.Max() / w) * w;
				n = (M - m) / w;
			}

			return new HistoBin()
			{
				binSize = w,
				binMax = M,
				binMin = m,
				binNumber = n
			};
		}

		/// <summary>
		/// Values strictly between 0 and 1 become 1; everything else is truncated toward zero, so
		/// 3.9 gives 3, 0 gives 0 and -1.7 gives -1.
		/// </summary>
		public static int CalculateNdcValue(double sourceNdc)
		{
			int ndc;
			if (sourceNdc > 0 && sourceNdc < 1)
			{
				ndc = 1;
			}
			else
			{
				ndc = Convert.ToInt32(Math.Truncate(sourceNdc));
			}

			return ndc;
		}
		#endregion
	}
}
