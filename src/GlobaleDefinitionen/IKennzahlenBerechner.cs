/*
 * Computes the return quota from the counts of online sales and returns.
 */
namespace GlobaleDefinitionen
{
    public interface IKennzahlenBerechner
    {
        decimal BerechneRetourenquote(int onlineVerkauf, int onlineRuecknahme);
    }
}
