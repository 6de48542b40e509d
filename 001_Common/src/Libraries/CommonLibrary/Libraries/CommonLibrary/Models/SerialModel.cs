namespace CommonLibrary.Models
{
    /// <summary>
    /// Until set, Serial is null and IsUse is false.
    /// </summary>
    public class SerialModel
    {
        /// <summary>
        /// 시리얼 번호
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// 시리얼 번호 사용여부
        /// </summary>
        public bool IsUse { get; set; }
    }
}
