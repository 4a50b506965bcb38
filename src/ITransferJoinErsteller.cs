/*
 * Its only method takes no arguments, so any variation lies within the implementer.
 */
namespace ElvoNex.Datenzugriff
{
    public interface ITransferJoinErsteller
    {

        string ErstelleJoin();
    }
}
