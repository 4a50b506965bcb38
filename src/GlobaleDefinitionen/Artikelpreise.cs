using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The price positions of an article variant.
    /// </summary>
    public class Artikelpreise
    {
        public ObservableCollection<PreisPosition> Preise { get; set; }

        public DateTime? BisDatum { get; set; }

        /// <summary>
        /// The price of the size position in the branch; without a price of its own the branch
        /// gets the price of branch 0. Null when there is neither.
        /// </summary>
        public PreisPosition ErmittleArtikelpreisFuer(int keyFili, byte posRef)
        {
            if (Preise == null) return null;
            return Preise.FirstOrDefault(p => p.Vk.arvk_key_fili == keyFili && p.Vk.arvk_pos_ref == posRef)
                ?? Preise.FirstOrDefault(p => p.Vk.arvk_key_fili == 0 && p.Vk.arvk_pos_ref == posRef);
        }
    }
}
