/*
 * Builds the AS SELECT content of a table definition from a subquery plus optional column names,
 * table options, an AAS keyword and a data-filling option; the internal Create method only calls
 * the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvAsSelectTableContent AsSelectTableContent(SqlSubQuery tableSubquery, SqlColumnNameList? columnNameList = null, Sequence<ISqlCreateTableOption>? tableOptions = null, bool? aas = null, SqlDataFillingOption? withOrWithoutData = null, Comments comments = default)
        {
            // aas decides whether the AAS keyword is created, and null falls back to
            // asSelectTableContentAasDefaultValue. With that field false, AsSelectTableContent(q)
            // gets Option<SqlKeyword>.Empty, while aas: true gets the keyword with the given
            // comments. A null tableOptions becomes an empty sequence.
            return CreateAsSelectTableContent
            (
                columnNameList: Option.New(columnNameList),
                tableOptions: tableOptions is null ? Sequence<ISqlCreateTableOption>.Empty : tableOptions,
                aas: (aas ?? this.asSelectTableContentAasDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments)
                    : Option<SqlKeyword>.Empty,
                tableSubquery: tableSubquery,
                withOrWithoutData: Option.New(withOrWithoutData)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvAsSelectTableContent CreateAsSelectTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData)
        {
            return new HvAsSelectTableContent(columnNameList, tableOptions, aas, tableSubquery, withOrWithoutData);
        }
    }
}
