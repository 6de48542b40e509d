/*
 * Derives separate cache keys for each analysis result by appending a fixed suffix to one
 * caller-supplied base key, so the entries never collide.
 */
namespace CommonQILibrary
{
	public  static class CacheKeys
	{
		public static  string GetCacheKeyByGageRnR(string key)
		{
			// For example, "A1" gives "A1-GageRnR".
			return key + "-GageRnR";
		}

		public static string GetCacheKeyByGageRnRReport(string key)
		{
			return key + "-GageRnRReport";
		}
		public static string GetCacheKeyByAttributeAgreementAnalysisKnownResult(string key)
		{
			return key + "-AgreementAnalysisKnownResult";
		}
		public static string GetCacheKeyByAttributeAgreementAnalysisResult(string key)
		{
			return key + "-AgreementAnalysisResult";
		}
	}
}
