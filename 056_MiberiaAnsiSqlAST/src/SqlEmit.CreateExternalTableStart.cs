/*
 * Builds the opening of an external table creation as keywords and optional parts in a fixed
 * order: Create, an optional or-replace, External, an optional table scope, Table, and an optional
 * if-not-exists.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// All three keywords are created with the same comments value. Each optional part goes
        /// through Option.New before it reaches CreateCreateExternalTableStart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateExternalTableStart CreateExternalTableStart(SqlOrReplace orReplace = null, SqlTableScope tableScope = null, SqlIfNotExists ifNotExists = null, Comments comments = default) => CreateCreateExternalTableStart(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Option.New<SqlOrReplace>(orReplace), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), Option.New<SqlTableScope>(tableScope), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), Option.New<SqlIfNotExists>(ifNotExists));

        [ExcludeFromCodeCoverage]
        internal SqlCreateExternalTableStart CreateCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
            => new SqlCreateExternalTableStart(create, orReplace, external, tableScope, table, ifNotExists);
    }
}
