/*
 * Reads key figures from booking rows for a kind of value chosen by a BkorWerte argument, with no
 * save or delete path of its own. HoleKennzahlenBkor takes SQL from an injected statement factory
 * according to that BkorWerte value, then runs it through the base class's _HoleAlleFuerFilter
 * with the caller's filter criteria. Between those steps it stores the BkorWerte value in a field,
 * and ErzeugeDatenObjektAus reads that field for every row it builds. The field must therefore be
 * set before rows are mapped, and it keeps its value until the next call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class KennzahlenWerteBkorMapper : DatenMapper<KennzahlenWerteBkor>, IKennzahlenWerteBkorMapper
    {
        /// <summary>
        /// Holds the BkorWerte of the running query so that row mapping can tag each result and
        /// pick which date property to fill.
        /// </summary>
        private BkorWerte _Wert;
        private readonly IKennzahlenWerteBkorStatementFabrik _KennzahlenWerteBkorStatementFabrik;
        
        /// <summary>
        /// Falls back to the concrete KennzahlenWerteBkorStatementFabrik when no factory is passed
        /// in.
        /// </summary>
        public KennzahlenWerteBkorMapper() 
            : this(new KennzahlenWerteBkorStatementFabrik())
        {
        }

        public KennzahlenWerteBkorMapper(IKennzahlenWerteBkorStatementFabrik kennzahlenWerteBkorStatementFabrik)
        {
            // The factory decides the SQL text per BkorWerte value, so replacing it changes which
            // query runs without touching the row mapping.
            _KennzahlenWerteBkorStatementFabrik = kennzahlenWerteBkorStatementFabrik;
        }

        /// <summary>
        /// Liest die Kennzahlen für einen Artikel vom Server in Abhängigkeit des übergebenen Wert
        /// für spätere Umrechnungen
        /// </summary>
        /// <param name="serverParameter"></param>
        /// <param name="filterkriterien"></param>
        /// <param name="bkorWerte"></param>
        public IList<KennzahlenWerteBkor> HoleKennzahlenBkor(ServerParameter serverParameter, 
            IList<Filterkriterium> filterkriterien, BkorWerte bkorWerte)
        {
            // A null or empty filter list yields an empty list at once, without a database call
            // and without changing _Wert.
            if (filterkriterien == null || filterkriterien.Count == 0)
                return new List<KennzahlenWerteBkor>();

            // Must come before the query runs, because ErzeugeDatenObjektAus reads _Wert while the
            // rows are turned into objects.
            _Wert = bkorWerte;

            string statement = _KennzahlenWerteBkorStatementFabrik.ErmittelStatement(bkorWerte);
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, statement);
        }


        /// <summary>
        /// No extra statements are defined here; the SQL for this mapper comes from the factory on
        /// each call.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
        }

        public override KennzahlenWerteBkor ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Bestandsart is copied from _Wert, not read from the row, so every object from one
            // query carries the same value.
            KennzahlenWerteBkor werteBkor = new KennzahlenWerteBkor()
            {
                Bestandsart = _Wert,
                Menge = _ErmittleWert<decimal>(datensatz, "Menge"),
                EkNetto = _ErmittleWert<decimal>(datensatz, "EkNetto"),
                EkBrutto = _ErmittleWert<decimal>(datensatz, "EkBrutto"),
                VkAuswertNetto = _ErmittleWert<decimal>(datensatz, "VkAuswertNetto"),
                VkAuswertBrutto = _ErmittleWert<decimal>(datensatz, "VkAuswertBrutto"),
                VkSollNetto = _ErmittleWert<decimal>(datensatz, "VkSollNetto"),
                VkSollBrutto = _ErmittleWert<decimal>(datensatz, "VkSollBrutto"),
                VkAktNetto = _ErmittleWert<decimal>(datensatz, "VkAktNetto"),
                VkAktBrutto = _ErmittleWert<decimal>(datensatz, "VkAktBrutto"),
                VkIstNetto = _ErmittleWert<decimal>(datensatz, "VkIstNetto"),
                VkIstBrutto = _ErmittleWert<decimal>(datensatz, "VkIstBrutto"),
                BtEkWert = _ErmittleWert<decimal>(datensatz, "BtEkWert"),
                VerkaufBzwRetourenMenge = _ErmittleWert<decimal>(datensatz, "VerkaufBzwRetourenMenge"),
                Buchart = _ErmittleWert<byte>(datensatz, "Buchart")
            };

            // The LetztesBuchungsdatum column goes to LetztesVerkaufsdatum for LetzterVerkauf and
            // to LetztesBestelldatum for InventurDifferenz. For any other BkorWerte that column is
            // not read and both dates keep their defaults. It is read as DateTime? so a database
            // null can be carried.
            if (_Wert == BkorWerte.LetzterVerkauf)
                werteBkor.LetztesVerkaufsdatum = _ErmittleWert<DateTime?>(datensatz, "LetztesBuchungsdatum");

            if (_Wert == BkorWerte.InventurDifferenz)
                werteBkor.LetztesBestelldatum = _ErmittleWert<DateTime?>(datensatz, "LetztesBuchungsdatum");

            return werteBkor;
        }

        #region nicht mehr zu implementieren


        protected override void _PruefeSchluesselFelder(KennzahlenWerteBkor element)
        {
            throw new NotImplementedException();
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(KennzahlenWerteBkor element)
        {
            throw new NotImplementedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(KennzahlenWerteBkor element)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
