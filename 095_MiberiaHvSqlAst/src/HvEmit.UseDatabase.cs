/*
 * Builds a USE statement from the ANSI USE keyword, made by SqlEmit with the caller's comments,
 * and a database name passed as given; CreateUseDatabase only calls the constructor with both
 * parts.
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
        public HvUseDatabase UseDatabase(SqlName databaseName, Comments comments = default)
        {
            return CreateUseDatabase
            (
                use: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Use, comments),
                databaseName: databaseName
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvUseDatabase CreateUseDatabase(SqlKeyword use, SqlName databaseName)
        {
            return new HvUseDatabase
            (
                use: use,
                databaseName: databaseName
            );
        }
    }
}
