namespace Implementationen
{
    /// <summary>
    /// The choice of campaign positions whose figures are brought up to date.
    /// </summary>
    public class MpaPreismodulArtikelHolenParameter
    {
    }
}
