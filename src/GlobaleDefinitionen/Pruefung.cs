namespace GlobaleDefinitionen
{
    /// <summary>
    /// Base of the validators a mapper runs before it saves an element: an element that is
    /// missing is an error.
    /// </summary>
    public abstract class Pruefung<T> where T : class
    {
        public virtual FehlerObjekt Pruefe(T element)
        {
            if (element == null) return new FehlerObjekt("Kein Element zum Prüfen.", null, FehlerNummer.NichtSpezifiziert);
            return new FehlerObjekt();
        }
    }
}
