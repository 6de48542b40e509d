/*
 * Holds one settable string, RequestId, which stays null until assigned.
 */
namespace QIEngineWrapper.Models.Base
{
    public class RootInput
    {
        public string RequestId { get; set; }
    }
}
