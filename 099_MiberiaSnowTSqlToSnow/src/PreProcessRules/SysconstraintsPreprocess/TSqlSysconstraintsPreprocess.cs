/*
 * Handles SELECT bodies whose first FROM source is named sysconstraints or sys.sysconstraints. It
 * raises QueryWithSysconstraintsLevel before the body's children and lowers it after them, so the
 * conditional and function rules act only inside such queries. A visit marks the named columns and
 * either the WHERE clause or, when there is none, the whole body. With a single table source, each
 * object-id row filter comparison is also tagged with its constraint name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.SysconstraintsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSysconstraintsPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// Matched ignoring case, so SYS.SYSCONSTRAINTS qualifies but a name in another schema, such as
    /// dbo.sysconstraints, does not.
    /// </summary>
    static readonly HashSet<string> SysconstraintsNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "sysconstraints",
        "sys.sysconstraints"
    };

    protected override void BeforeChildren(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // The same applicability test guards both hooks, so every increment has a matching
        // decrement.
        if (!IsApplicableNodeType(node))
            return;

        // The counter is raised before the base call, so nested predicates and functions see a
        // positive level.
        ctx.QueryWithSysconstraintsLevel++;

        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node))
            return;

        ctx.QueryWithSysconstraintsLevel--;

        base.AfterChildren(node, ctx);
    }

    protected override void Visit(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node))
            return;

        foreach (var column in node.Columns.Where(column => column is ISqlName))
            TSqlDecorations.SetSysTableSysconstraints(column, ctx.ItemInstance);

        if (node.WhereClause is not null)
        {
            TSqlDecorations.SetSysTableSysconstraints(node.WhereClause, ctx.ItemInstance);
            // Constraint-name tags are added only when the FROM clause has a single table source.
            if (node.FromClause?.SingleTableSource != null)
                foreach (var (comparison, constraintName) in
                         TSqlSysconstraintsObjectIdTableMatch.RowFilterComparisons(node.WhereClause.Condition))
                    TSqlDecorations.SetSysconstraintsObjectIdConstraintName(comparison, constraintName,
                        ctx.ItemInstance);
        }
        else
            TSqlDecorations.SetSysTableSysconstraints(node, ctx.ItemInstance);
    }

    private bool IsApplicableNodeType(SqlSelectBody node)
    {
        if (node.FromClause is null ||
            node.FromClause.IsError ||
            node.FromClause.Tables.FirstOrDefault() is not SqlTableOrQueryFactor factor)
            return false;

        // A first source with no expression name yields null here and is rejected.
        return factor.TableOrQuery.GetExprName()?.Names.AsString() is { } tableName
               && SysconstraintsNames.Contains(tableName);
    }
}
