/*
 * Adds a WHERE clause holding the primary-or-unique-key filter to a query over system key
 * constraints that has no WHERE clause. It rebuilds the select body's clause sequence with the new
 * clause placed after the FROM clause. Queries that already have a WHERE clause are left to the
 * WHERE-clause replacer.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesKeyConstraintWithoutWhereConditionReplacer :
    TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
{
    protected override object SelectionKey => ExtensibleAstDelegate<SqlSelectBody, TSqlToSnowContext>.AnyKey;

    protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext context)
    {
        // The WhereClause null check keeps this delegate and the WHERE-clause replacer from both
        // filtering the same query.
        return node.WhereClause == null && TSqlDecorations.IsSysTableKeyConstraints(node, context.ItemInstance);
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        var whereCondition = Sql.WhereClause(KeyConstraintFilter.IsPrimaryOrUniqueKey());
        // The rebuilt sequence replaces the body's clauses, and null is passed for the copy's
        // first two slots.
        return node.Copy(null, null, Sql.SelectBodySequence(BuildClauses(node, whereCondition)), ctx);
    }

    // Insert the WHERE immediately after the FROM clause.
    private static SqlSelectBodyClause[] BuildClauses(SqlSelectBody node, SqlWhereClause whereCondition)
    {
        var clauses = new List<SqlSelectBodyClause>();
        // Clause order is kept. If the body has no SqlFromClause, no WHERE is inserted. If it has
        // more than one, the filter is inserted after each of them.
        foreach (var clause in node.SelectBodyClauses)
        {
            clauses.Add(clause);
            if (clause is SqlFromClause)
            {
                clauses.Add(whereCondition);
            }
        }

        return clauses.ToArray();
    }
}
