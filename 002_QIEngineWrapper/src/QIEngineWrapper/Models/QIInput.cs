/*
 * Identifies a request by a Uuid string and a nullable LanguageCode that starts as
 * LanguageCode.En.
 */
using CommonLibrary.Enums;

namespace QIEngineWrapper.Models
{
    public class QIIdentifier
    {
        public string Uuid { get; set; }

        public LanguageCode? LanguageCode { get; set; } = CommonLibrary.Enums.LanguageCode.En;

    }
}
