namespace ElvoNex.Resourcen
{
    /// <summary>
    /// The texts of the program by key, in the language that is set.
    /// </summary>
    public interface IWinWaResourcenManager
    {
        string this[string schluessel] { get; }

        void SetzeKulturAusSprache(string sprache);
    }
}
