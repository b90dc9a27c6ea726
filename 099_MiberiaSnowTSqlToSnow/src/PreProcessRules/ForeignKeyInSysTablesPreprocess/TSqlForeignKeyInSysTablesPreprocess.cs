/*
 * Accepts SELECT bodies that TSqlForeignKeyObjectIdIdentity.IsForeignKeysQuery recognises and
 * raises QueryWithSysForeignKeyLevel through the EnterQuery and ExitQuery hooks. The conditional
 * and function rules in this folder read that counter. An accepted single-table query also has its
 * WHERE clause marked as the sole foreign-key filter.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.ForeignKeyInSysTablesPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForeignKeyInSysTablesPreprocess : TSqlSysTableSelectBodyPreprocessBase
{
    protected override bool IsApplicableNodeType(SqlSelectBody node, TSqlPreProcessContext ctx) =>
        TSqlForeignKeyObjectIdIdentity.IsForeignKeysQuery(node);

    protected override void Visit(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // The base visit runs first, so its own decoration is in place before the extra WHERE
        // marking below.
        base.Visit(node, ctx);
        // The extra mark needs exactly one FROM source and a WHERE clause; with a join, or with no
        // WHERE clause, nothing more is set.
        if (IsApplicableNodeType(node, ctx) && node.FromClause.Tables.Count == 1 &&
            node.WhereClause is { } whereClause)
        {
            TSqlDecorations.SetSoleForeignKeysSourceWhere(whereClause, ctx.ItemInstance);
        }
    }

    protected override void EnterQuery(TSqlPreProcessContext ctx) =>
        ctx.QueryWithSysForeignKeyLevel++;

    protected override void ExitQuery(TSqlPreProcessContext ctx) =>
        ctx.QueryWithSysForeignKeyLevel--;

    protected override void SetDecoration(ICompound node, IDecorable instance) =>
        TSqlDecorations.SetSysTableForeignKeys(node, instance);
}
