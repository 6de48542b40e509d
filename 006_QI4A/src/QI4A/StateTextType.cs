namespace QI4A
{
    /// <summary>
    /// 상태 표시줄(responseTextBlock) 문구의 종류
    /// </summary>
    public enum StateTextType
    {
        NORMAL,
        ERROR
    }

    /// <summary>
    /// 상태 표시줄 문구 표시 작업의 상태 (ResponseManager)
    /// </summary>
    public enum AsyncState
    {
        WAITING,
        START,
        INTERRUPTED
    }
}
