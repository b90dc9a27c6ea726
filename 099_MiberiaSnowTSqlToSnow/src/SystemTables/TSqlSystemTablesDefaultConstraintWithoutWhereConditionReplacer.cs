/*
 * Gives a select body decorated as reading default constraints a WHERE clause holding only the
 * has-default filter. It rebuilds the clause sequence and places that WHERE clause directly after
 * each FROM clause, copying the other clauses in their original order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesDefaultConstraintWithoutWhereConditionReplacer : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
{
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext context)
    {
        return TSqlDecorations.IsSysTableDefaultConstraints(node, context.ItemInstance);
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        var whereCondition = Sql.WhereClause(DefaultConstraintFilter.HasDefault());

        // The rebuilt clause sequence replaces the body's clauses, and the first two copy
        // arguments are passed as null.
        return node.Copy(null, null, Sql.SelectBodySequence(BuildClauses(node, whereCondition)), ctx);
    }

    private static SqlSelectBodyClause[] BuildClauses(SqlSelectBody node, SqlWhereClause whereCondition)
    {
        var clausesList = new List<SqlSelectBodyClause>();
        foreach (var clause in node.SelectBodyClauses)
        {
            clausesList.Add(clause);
            // A body with no FROM clause gets no WHERE, and a body with several FROM clauses gets
            // one after each of them.
            if (clause is SqlFromClause)
                clausesList.Add(whereCondition);
        }

        return clausesList.ToArray();
    }
}
