namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    /// <summary>
    /// Values of the procedure SWR_UpdateBkorDispo.
    /// </summary>
    public interface IBuchungsparameterUpdateBkorDispo
    {
        bool DispoAktualisieren { get; }
        bool Etiketten { get; }
        bool Karteikarte { get; }
        int KeyAgru { get; }

        /// <summary>
        /// 0 stands for all executions of the article.
        /// </summary>
        byte KeyAaus { get; }
    }
}
