/*
 * Wraps the constructor of the assembly drop-file node: the drop and file keywords, an optional
 * all keyword and a comma-separated list of file names, all stored as given.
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
        internal TSqlAlterAssemblyDropFile CreateAlterAssemblyDropFile(SqlKeyword drop, SqlKeyword file, Option<SqlKeyword> all, Sequence<SqlExpr, SqlComma> fileNames)
            => new TSqlAlterAssemblyDropFile(drop, file, all, fileNames);
    }
}
