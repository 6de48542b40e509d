namespace QI4A
{
    /// <summary>
    /// 검정 추정 화면의 입력 방식 (inputTypeSelectionComboBox의 SelectedIndex 순서)
    /// </summary>
    public enum TestEstimationColumnUserInputType
    {
        PREVIOUSLY_OPENED_WORKSEET = 0,
        USER_INPUT = 1
    }
}
