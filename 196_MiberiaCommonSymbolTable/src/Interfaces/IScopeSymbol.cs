/*
 * Declares a symbol that is also a scope; both flags default to false.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface IScopeSymbol : ISymbol, IScope
    {
        public bool IsProvided => false;

        public bool IsBuiltInCatalogObject => false;
    }

}
