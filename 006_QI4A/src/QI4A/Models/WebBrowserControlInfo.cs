namespace QI4A.Models
{
    /// <summary>
    /// ResultReportWebBrowser가 열 문서: 주소와 창 크기
    /// </summary>
    public class WebBrowserControlInfo
    {
        // 문서 파일 (IsAbsolutePath가 false이면 보고서 폴더 안의 파일 이름)
        public string Url { get; set; }
        public bool IsAbsolutePath { get; set; }

        // MSA 마법사에서 연 창이면 닫을 때 MSA 상태를 지웁니다.
        public bool IsMetroWindow { get; set; }

        public WindowsSizeType WindowsSizeType { get; set; } = WindowsSizeType.Normal;
    }
}
