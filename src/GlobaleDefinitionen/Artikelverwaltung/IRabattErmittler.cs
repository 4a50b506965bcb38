/*
 * Contract for computing a discount percentage from gross, net and cost prices.
 */
namespace GlobaleDefinitionen.Artikelverwaltung
{
    public interface IRabattErmittler
    {
        decimal BerechneRabatt(decimal ekBrutto, decimal ekNetto, decimal ekKosten);
    }
}
