/*
 * Wandle hands each source element unchanged to the abstract _Wandle that subclasses implement.
 */
namespace ElvoNex.Tools.CsvExport
{
    public abstract class CsvWandlerBasis<TQuelle, TZiel> : ICsvWandler<TQuelle, TZiel>
    {
        public TZiel Wandle(TQuelle quelle)
        {
            return _Wandle(quelle);
        }

        protected abstract TZiel _Wandle(TQuelle export);
    }
}
