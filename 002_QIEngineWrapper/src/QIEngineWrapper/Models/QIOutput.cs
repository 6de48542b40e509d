/*
 * Shared base for the result classes: an integer Code and a Message string.
 */
namespace QIEngineWrapper.Models
{
    public class RootOutput
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
