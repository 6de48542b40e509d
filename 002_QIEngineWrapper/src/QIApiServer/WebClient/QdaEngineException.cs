using System;

namespace QI4A
{
    /// <summary>
    /// 통계 엔진 서버에 닿지 못하거나 그 응답을 읽지 못할 때 QIApiServer.WebClient.QIWebClient가 던지는 예외.
    /// </summary>
    public class QdaEngineException : Exception
    {
        public QdaEngineException(string message) : base(message) { }

        public QdaEngineException(string message, Exception innerException) : base(message, innerException) { }
    }
}
