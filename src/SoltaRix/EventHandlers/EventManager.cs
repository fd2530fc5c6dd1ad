/*
 * Declares EventManager, a class with no members, fields or methods.
 */
namespace SoltaRix.EventHandlers
{
    public class EventManager
    {
    }
}
