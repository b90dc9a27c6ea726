using Zenletia.Common.Store;

using Miberia.AnsiSql.SymbolTable;
using Miberia.Vt.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using System.Buffers.Text;
using Miberia.Common.SymbolTable;

namespace Miberia.Vt.SymbolTable
{
    /// <summary>
    /// Vertica Symbol Resolver
    /// </summary>
    public class VtSymbolResolver : AnsiSymbolResolver, IVtSymbolResolver
    {
        /// <summary>
        /// Constructor for Vertica symbol resolver. 
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="repository"></param>
        /// <param name="keyFactory"></param>
        /// <param name="logger"></param>
        public VtSymbolResolver(IScope scope, Repository repository,
            SqlSymbolKeyFactory keyFactory, ILogger logger) : base(scope, repository, keyFactory, logger)
        {
        }

       
    }
}
