/*
 * Maps rows of the epza table, which links a label barcode to an article, variant, position,
 * branch and article barcode. Inserts, updates, deletes and single selects are keyed by mandant
 * and epza_barcode_etikett. Their SQL uses @Epza… parameter names, which the save and delete
 * parameter lists supply. The select-all, short-list and filter-delete statements use @Mandant
 * instead. Before saving, the key check and EpzaPruefung validate an element.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class EpzaMapper : DatenMapper<Epza>, IEpzaMapper
    {

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list reads only the mandant column of each row.
            _SqlSelectKurzliste = @"SELECT epza_mandant FROM dbo.epza WHERE epza_mandant = @Mandant";
        }
        
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
                @"SELECT * FROM dbo.epza WHERE epza_mandant = @Mandant";

            // Single-row statements use @EpzaMandant, not @Mandant, to match the names in the
            // parameter lists below.
            _SqlSelectEinen =
                @"SELECT * FROM epza WHERE epza_mandant = @EpzaMandant " +
                @"  AND epza_barcode_etikett = @EpzaBarcodeEtikett";

            _SqlDelete =
                @"DELETE FROM epza WHERE epza_mandant = @EpzaMandant " +
                @"  AND epza_barcode_etikett = @EpzaBarcodeEtikett";

            // The update never changes the key columns; it rewrites the other fields, including
            // epza_editor and epza_editdat, from the element.
            _SqlUpdate =
                @" UPDATE epza " +
                @"   SET epza_key_agru = @EpzaKeyAgru, " +
                @"       epza_key_aaus = @EpzaKeyAaus, " +
                @"       epza_pos_ref = @EpzaPosRef, " +
                @"       epza_key_fili = @EpzaKeyFili, " +
                @"       epza_barcode_artikel = @EpzaBarcodeArtikel, " +
                @"       epza_editor = @EpzaEditor, " +
                @"       epza_editdat = @EpzaEditdat" +
                @" WHERE epza_mandant = @EpzaMandant " +
                @"  AND epza_barcode_etikett = @EpzaBarcodeEtikett";

            // Column and parameter order match, covering all nine columns.
            _SqlInsert =
                @"INSERT epza (epza_mandant, epza_barcode_etikett, epza_key_agru, epza_key_aaus, " +
                @"  epza_pos_ref, epza_key_fili, epza_barcode_artikel, epza_editor, " +
                @"  epza_editdat) VALUES (@EpzaMandant, @EpzaBarcodeEtikett, @EpzaKeyAgru, @EpzaKeyAaus, " +
                @"  @EpzaPosRef, @EpzaKeyFili, @EpzaBarcodeArtikel, @EpzaEditor, " +
                @"  @EpzaEditdat)";

            // With only the mandant condition, this statement covers every epza row of the
            // mandant.
            _SqlDeleteFuerFilter =
                @"DELETE FROM epza WHERE epza_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Epza element)
        {
            // Throws for mandant 0 or below, or a null, empty or whitespace-only label barcode:
            // for example mandant 1 with barcode "  " is rejected.
            if (element.epza_mandant <= 0 || string.IsNullOrWhiteSpace(element.epza_barcode_etikett))
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// The requested types follow the column types: byte for mandant, variant and position,
        /// Int16 for the editor.
        /// </summary>
        public override Epza ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Epza()
                   {
                       epza_mandant = _ErmittleWert<byte>(datensatz, "epza_mandant"), 
                       epza_barcode_etikett = _ErmittleWert<string>(datensatz, "epza_barcode_etikett"), 
                       epza_key_agru = _ErmittleWert<Int32>(datensatz, "epza_key_agru"), 
                       epza_key_aaus = _ErmittleWert<byte>(datensatz, "epza_key_aaus"), 
                       epza_pos_ref = _ErmittleWert<byte>(datensatz, "epza_pos_ref"), 
                       epza_key_fili = _ErmittleWert<Int32>(datensatz, "epza_key_fili"), 
                       epza_barcode_artikel = _ErmittleWert<string>(datensatz, "epza_barcode_artikel"), 
                       epza_editor = _ErmittleWert<Int16>(datensatz, "epza_editor"), 
                       epza_editdat = _ErmittleWert<DateTime>(datensatz, "epza_editdat")
                       , Status = ElementStatus.IstAktiv
                       };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Epza element)
        {
            // Insert and update share this list; the update binds the two key parameters in its
            // WHERE clause.
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@EpzaMandant", element.epza_mandant), 
                       Abfragen.ErzeugeParameter("@EpzaBarcodeEtikett", element.epza_barcode_etikett), 
                       Abfragen.ErzeugeParameter("@EpzaKeyAgru", element.epza_key_agru), 
                       Abfragen.ErzeugeParameter("@EpzaKeyAaus", element.epza_key_aaus), 
                       Abfragen.ErzeugeParameter("@EpzaPosRef", element.epza_pos_ref), 
                       Abfragen.ErzeugeParameter("@EpzaKeyFili", element.epza_key_fili), 
                       Abfragen.ErzeugeParameter("@EpzaBarcodeArtikel", element.epza_barcode_artikel), 
                       Abfragen.ErzeugeParameter("@EpzaEditor", element.epza_editor), 
                       Abfragen.ErzeugeParameter("@EpzaEditdat", element.epza_editdat)};
        }


        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Epza element)
        {
            // Deletion needs only the two key parameters.
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@EpzaMandant", element.epza_mandant), 
                       Abfragen.ErzeugeParameter("@EpzaBarcodeEtikett", element.epza_barcode_etikett)
                   };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Epza element)
        {
            // Validation results replace any previous messages in AktuelleFehlermeldungen.
            AktuelleFehlermeldungen = new EpzaPruefung().Pruefe(element);
        }
    }
}
