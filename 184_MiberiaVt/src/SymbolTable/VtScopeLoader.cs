using Zenletia.Common.Store;

using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Vt.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;

namespace Miberia.Vt.SymbolTable
{
    /// <summary>
    /// Vertica Scope Loader
    /// </summary>
    public class VtScopeLoader : AnsiScopeLoader, IVtScopeLoader
    {
        /// <summary>
        /// Constructor for Vertica scope loader. 
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="scope"></param>
        /// <param name="keyFactory"></param>
        public VtScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory)
            : base(repository, scope, keyFactory)
        {
        }
    }
}
