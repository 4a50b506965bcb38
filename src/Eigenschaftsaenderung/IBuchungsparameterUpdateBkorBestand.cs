namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    /// <summary>
    /// Values of the procedure SWR_UpdateBkorBestand.
    /// </summary>
    public interface IBuchungsparameterUpdateBkorBestand
    {
        bool BestandAktualisieren { get; }
        bool Etiketten { get; }
        bool Karteikarte { get; }
        int KeyAgru { get; }

        /// <summary>
        /// 0 stands for all executions of the article.
        /// </summary>
        byte KeyAaus { get; }
    }
}
