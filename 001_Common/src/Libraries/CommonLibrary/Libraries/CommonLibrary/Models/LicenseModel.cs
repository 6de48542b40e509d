using System;

namespace CommonLibrary.Models
{
    /// <summary>
    /// String properties start null; CertificationDate is a DateTime, so when unset it holds
    /// DateTime.MinValue rather than null.
    /// </summary>
    public class LicenseModel
    {
        /// <summary>
        /// 라이센스의 내용
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// 라이센스의 버전
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 라이센스 인증 날짜
        /// </summary>
        public DateTime CertificationDate { get; set; }

        /// <summary>
        /// 시리얼 넘버
        /// </summary>
        public string Serial { get; set; }
    }
}
