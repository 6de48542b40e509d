namespace QI4A.Models
{
    /// <summary>
    /// ResultReportWebBrowser 창 크기 (Normal 1000x600, Large 1300x800)
    /// </summary>
    public enum WindowsSizeType
    {
        Normal,
        Large
    }
}
