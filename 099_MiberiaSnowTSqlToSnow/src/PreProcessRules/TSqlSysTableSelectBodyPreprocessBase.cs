/*
 * Base for rules that track system-table select bodies: an applicable body gets EnterQuery and
 * ExitQuery around its children, and any other body gets the nested-query hooks instead.
 * Subclasses can therefore keep nesting state in the context. Visit decorates the body's named
 * columns, then either its WHERE clause or, when there is none, the body itself.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

public abstract class TSqlSysTableSelectBodyPreprocessBase : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
{
    protected override void BeforeChildren(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node, ctx))
        {
            // For a non-applicable body the base BeforeChildren is not called, mirroring
            // AfterChildren, so enter and exit hooks stay paired.
            EnterNestedQuery(ctx);
            return;
        }
        EnterQuery(ctx);
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node, ctx))
        {
            ExitNestedQuery(ctx);
            return;
        }
        ExitQuery(ctx);
        base.AfterChildren(node, ctx);
    }

    protected override void Visit(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node, ctx))
        {
            return;
        }

        foreach (var column in node.Columns.Where(column => column is ISqlName))
        {
            SetDecoration(column, ctx.ItemInstance);
        }

        if (node.WhereClause != null)
        {
            SetDecoration(node.WhereClause, ctx.ItemInstance);
            // When a WHERE clause exists, the body itself is left undecorated.
            return;
        }

        SetDecoration(node, ctx.ItemInstance);
    }

    protected abstract bool IsApplicableNodeType(SqlSelectBody node, TSqlPreProcessContext ctx);
    protected abstract void EnterQuery(TSqlPreProcessContext ctx);
    protected abstract void ExitQuery(TSqlPreProcessContext ctx);
    protected abstract void SetDecoration(ICompound node, IDecorable instance);

    protected virtual void EnterNestedQuery(TSqlPreProcessContext ctx)
    {
    }

    protected virtual void ExitNestedQuery(TSqlPreProcessContext ctx)
    {
    }
}
