/*
 * A quote with its author and favourite flag, listable through the date and view type it inherits.
 */
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models
{
    public class QuoteModel : BaseAdapterItem
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public string Quotee { get; set; }
        public bool IsFavourite { get; set; }
    }
}
