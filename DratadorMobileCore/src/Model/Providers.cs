/*
 * Provider list with a Header status block. The list starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class Providers
    {
        public List<Provider> ProviderList { get; set; }
        public Header Header { get; set; }
    }
}
