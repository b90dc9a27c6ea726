/*
 * Builds a FOR [ALL] COLUMNS clause with an optional list of column names; ComputeStatistics takes
 * the result as its optional forClause. All the tokens are ANSI keywords from SqlEmit.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvForClause ForClause(bool? all = null, SqlNameList? columnNames = null, Comments comments = default)
        {
            // A null all falls back to forClauseAllDefaultValue. ForClause(all: true) gives FOR
            // ALL COLUMNS, ForClause() with the field false gives FOR COLUMNS, and FOR and COLUMNS
            // are created in every case.
            return CreateForClause
            (
                @for: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments),
                all: (all ?? this.forClauseAllDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.All, comments)
                    : Option<SqlKeyword>.Empty,
                columns: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Columns, comments),
                columnNames: Option.New(columnNames)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvForClause CreateForClause(SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword columns, Option<SqlNameList> columnNames)
        {
            return new HvForClause
            (
                @for: @for,
                all: all,
                columns: columns,
                columnNames: columnNames
            );
        }
    }
}
