/*
 * Error numbers; NichtSpezifiziert is 0, the enum default, and Fehlgeschlagen is 1.
 */
namespace GlobaleDefinitionen
{
    public enum FehlerNummer
    {
        NichtSpezifiziert = 0,
        Fehlgeschlagen
    }
}
