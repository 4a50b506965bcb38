/*
 * Its single method takes no arguments and returns the placeholder text as a string.
 */
namespace ElvoNex.Datenzugriff {
    public interface ITransferPlatzhalterErsteller {

        string ErstellePlatzhalter();
    }
}
