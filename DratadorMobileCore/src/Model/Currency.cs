/*
 * Describes a currency whose text form joins its name and symbol.
 */
namespace Dratador.Mobile.Core.Model
{
    public class Currency
    {
        public string CurrencyName { get; set; }
        public string CurrencySymbol { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// With name Euro and symbol €, returns "Euro (€)"; a null part concatenates as empty text.
        /// </summary>
        public override string ToString()
        {
            return this.CurrencyName + " (" + this.CurrencySymbol + ")";
        }
    }
}
