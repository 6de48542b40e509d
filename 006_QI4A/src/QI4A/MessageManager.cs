/*
 * Declares a class whose only member is an empty public constructor.
 */
namespace QI4A
{
    public class MessageManager
    {
        public MessageManager() { }
    }
}
