/*
 * Holds one shared status value, QI_SUCCESS, fixed at 0 as a static readonly int.
 */
namespace QIEngineWrapper.Models
{
    public class Constant
    {
        public static readonly int QI_SUCCESS = 0;
    }
}
