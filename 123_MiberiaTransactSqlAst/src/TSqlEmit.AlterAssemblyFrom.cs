/*
 * Builds the from-source node of an assembly alteration. The public method creates the ANSI From
 * keyword with the caller's comments and pairs it with the source expression, which the internal
 * method passes straight to the constructor.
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
        public TSqlAlterAssemblyFrom AlterAssemblyFrom(SqlExpr source, Comments comments = default(Comments))
        {
            return this.CreateAlterAssemblyFrom(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), source);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssemblyFrom CreateAlterAssemblyFrom(SqlKeyword from, SqlExpr source)
            => new TSqlAlterAssemblyFrom(from, source);
    }
}
