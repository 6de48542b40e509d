namespace QI4A
{
    /// <summary>
    /// 공정능력 분석 종류: CapabilityAnalysisParams.Type, SpcWizardModel.capabilityAnalysisType, CapabilityAnalysisNormalWindow.type
    /// </summary>
    public enum CapabilityAnalysisType
    {
        Normal,     // 정규분포 (Box-Cox 변환 후 포함)
        NonNormal,  // 비정규분포 (지수, 로그정규, 와이블)
        CAPABILITY, // 결론에 정규성 검정과 벤치 공정능력, 불량률 포함
        SPC,        // 결론에 특성 항목 표시
        CP,         // 목표치, 허용오차율 입력 없음
        OneSide     // 단측 규격
    }
}
