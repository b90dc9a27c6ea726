/*
 * Builds the unchecked-data option from two fixed keywords: Unchecked from the T-SQL keyword set
 * and Data from the ANSI one. The method takes no values, only the comments, which both keywords
 * receive.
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
        public TSqlAssemblyUncheckedDataOption AssemblyUncheckedDataOption(Comments comments = default(Comments))
        {
            return this.CreateAssemblyUncheckedDataOption(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Unchecked, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAssemblyUncheckedDataOption CreateAssemblyUncheckedDataOption(TSqlKeyword @unchecked, SqlKeyword data)
            => new TSqlAssemblyUncheckedDataOption(@unchecked, data);
    }
}
