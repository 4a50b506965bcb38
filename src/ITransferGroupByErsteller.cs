/*
 * One parameterless method returns a string, so its inputs come from the implementer.
 */
namespace ElvoNex.Datenzugriff
{
    public interface ITransferGroupByErsteller
    {

        string ErstelleGroupBy();
    }
}
