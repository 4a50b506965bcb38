using System;
using System.IO;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

// Saves an assortment header with two positions for an article variant through the mappers and
// reads it back. The database is the one of App.config; a new one is created on each run.
File.Delete(Path.Combine(AppContext.BaseDirectory, "beispiel.db"));
var server = new ServerParameter { Mandant = 1, Editor = 1, UserId = "beispiel" };

new AfskMapper().Speichere(server, new Afsk
{
    afsk_sortiment = 1, afsk_key_agru = 4711, afsk_key_aaus = 1, afsk_mandant = 1,
    afsk_bez = "Grundsortiment", afsk_menge = 3, afsk_editor = 1, afsk_editdat = DateTime.Now
});
var afsgMapper = new AfsgMapper();
foreach (var (posRef, menge) in new (byte, int)[] { (1, 1), (2, 2) })
{
    afsgMapper.Speichere(server, new Afsg
    {
        afsg_pos_ref = posRef, afsg_sortiment = 1, afsg_key_agru = 4711, afsg_key_aaus = 1, afsg_mandant = 1,
        afsg_menge = menge, afsg_editor = 1, afsg_editdat = DateTime.Now, afsg_ek_brutto = 19.95m, afsg_ek_waehr = "EUR"
    });
}

foreach (ArtikelSortiment sortiment in new ArtikelSortimentMapper().HoleSortimente(server, 4711, 1))
{
    Console.WriteLine($"Sortiment {sortiment.Kopf.afsk_sortiment} '{sortiment.Kopf.afsk_bez}', Menge {sortiment.Kopf.afsk_menge}");
    foreach (Afsg position in sortiment.Positionen)
        Console.WriteLine($"  Position {position.afsg_pos_ref}: Menge {position.afsg_menge}, EK {position.afsg_ek_brutto} {position.afsg_ek_waehr}");
}
