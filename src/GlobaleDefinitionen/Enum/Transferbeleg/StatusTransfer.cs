namespace GlobaleDefinitionen.Enum.Transferbeleg
{
    /// <summary>
    /// State of a transfer line; the name is the key of its text in the resources.
    /// </summary>
    public enum StatusTransfer
    {
        Offen,
        Empfangen,
        Umbestellt,
        Geloescht
    }
}
