using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAgruMapper : IDatenMapper<Agru>
    {
        /// <summary>
        /// The article number of the article edited last, or null when there is none.
        /// </summary>
        string HoleLetzteArtikelnummer(ServerParameter serverParameter);
    }
}
