/*
 * Inside an array insert, turns a VALUES list into a query while keeping the insert's column list.
 * Each row becomes a SELECT of its parenthesized contents, and the rows are chained with UNION
 * ALL.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQInsertValuesConstructorWithArrayReplacer : SingleReplaceAstDelegate<SqlInsertValuesConstructor,
    SqlInsertValuesSubQuery, BQToSnowContext>
{
    protected override bool IsApplicable(SqlInsertValuesConstructor node, BQToSnowContext context)
    {
        return context.InsideArrayInsert;
    }

    protected override SqlInsertValuesSubQuery NewNode(SqlInsertValuesConstructor node, BQToSnowContext ctx)
    {
        ISqlQuery query = null;
        foreach (SqlExpr sqlExpr in node.TableValueConstructor)
        {
            var select = Sql.Select(
                Sql.SelectBody(null, (sqlExpr as SqlParenthesizedExpr).Expr, null));
            // The first row starts the query. Each later row wraps the query built so far, so rows
            // (a), (b), (c) give ((SELECT a UNION ALL SELECT b) UNION ALL SELECT c).
            query = query is null ? select : Sql.SetOperation(query, Zenletia.Common.AST.Sequence.Create<ISqlQuery>(
                Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll(default)), select)));
        }

        return Sql.InsertValuesSubQuery(query, (SqlInsertColumnList)node.ColumnList);
    }
}
