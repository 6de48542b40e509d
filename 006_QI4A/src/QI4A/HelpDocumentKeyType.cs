namespace QI4A
{
    /// <summary>
    /// 도움말 문서 키: 각 창의 HelpDocumentKeyType 속성 값이며, HelpControl이 HelpDocuments/&lt;이름&gt;.html 을 연다.
    /// </summary>
    public enum HelpDocumentKeyType
    {
        None,
        OPTION,
        XbarR,
        XbarS,
        XrmS,
        NP,
        P,
        C,
        U,
        LaneyP,
        LaneyU,
        BoxPlot,
        TEST_ESTIMATION,
        test_estimation,
        one_pop_defect,
        one_pop_rate,
        TWO_SAMPLE_Z_TEST,
        TWO_SAMPLE_T_TEST,
        TestingAndEstimation_TWO_Z,
        TestingAndEstimation_TWO_RATE,
        HELP_MENU_CONTENTS_TWO_POPULATION_ATTRIBUTE,
        HELP_MENU_CONTENTS_TWO_POPULATION_NON_CONFORMING,
        HELP_MENU_CONTENTS_TWO_POPULATION_PROPORTION
    }
}
