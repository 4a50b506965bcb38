namespace GlobaleDefinitionen.Artikelverwaltung
{
    /// <summary>
    /// The supplier's discount in percent of the gross purchase price: the net price holds the
    /// costs on top of the discounted price, so the discount is gross - (net - costs).
    /// </summary>
    public class RabattErmittler : IRabattErmittler
    {
        public decimal BerechneRabatt(decimal ekBrutto, decimal ekNetto, decimal ekKosten)
        {
            return BerechneRabattFuer(ekBrutto, ekNetto, ekKosten);
        }

        public static decimal BerechneRabattFuer(decimal ekBrutto, decimal ekNetto, decimal ekKosten)
        {
            if (ekBrutto == 0) return 0;
            return (ekBrutto - (ekNetto - ekKosten)) / ekBrutto * 100;
        }
    }
}
