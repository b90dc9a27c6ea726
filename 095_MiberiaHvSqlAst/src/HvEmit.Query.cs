/*
 * Wraps an ISqlQuery in an HvQuery: Query forwards it to CreateQuery, which calls the constructor,
 * and no tokens or comments are involved.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvQuery Query(ISqlQuery query)
        {
            return CreateQuery
            (
                query: query
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvQuery CreateQuery(ISqlQuery query)
        {
            return new HvQuery
            (
                query: query
            );
        }
    }
}
