/*
 * Builds the with-options node for an assembly alteration from the ANSI With keyword and a
 * comma-separated sequence of assembly options. A null or omitted sequence becomes Sequence.Empty,
 * and the cast to object makes the null test a reference check that bypasses any == operator the
 * sequence type defines.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TSqlAlterAssemblyWith AlterAssemblyWith(Sequence<ITSqlAssemblyOption, SqlComma> options = default(Sequence<ITSqlAssemblyOption, SqlComma>), Comments comments = default(Comments))
        {
            return this.CreateAlterAssemblyWith(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), (object)options == null ? Sequence<ITSqlAssemblyOption, SqlComma>.Empty : options);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssemblyWith CreateAlterAssemblyWith(SqlKeyword @with, Sequence<ITSqlAssemblyOption, SqlComma> options)
            => new TSqlAlterAssemblyWith(@with, options);
    }
}
