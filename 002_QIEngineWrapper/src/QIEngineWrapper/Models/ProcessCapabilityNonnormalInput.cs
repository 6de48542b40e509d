namespace QIEngineWrapper.Models
{
    // 비정규 공정능력분석의 입력은 정규 공정능력분석과 같습니다 (DistributionCode로 분포를 고릅니다).
    public class ProcessCapabilityNonnormalInput : ProcessCapabilityNormalInput
    {
    }
}
