using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Replaces the existence query that renders an OBJECT_ID comparison in an
/// inline scalar UDF body with a schema-membership test built from the hoist
/// recorded for it, or flags the call as not converted when none can be built.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlInlineUdfObjectIdExistsReplacer : TSqlSingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, TSqlEmbeddedInFunctionContext, TSqlInlineUdfObjectIdExistsContext>
{
    /// <summary>
    /// Gets the high priority of this delegate.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlExistsPredicate node, TSqlEmbeddedInFunctionContext ctx, out TSqlInlineUdfObjectIdExistsContext localCtx)
    {
        // The local context starts empty; Scope and Hoist are set only during the descent below.
        localCtx = default;
        return TSqlInlineUdfObjectIdExistence.HoldsSchemaOf(node, ctx);
    }

    protected override void BeforeChildren(
        SqlExistsPredicate node,
        TSqlEmbeddedInFunctionContext ctx,
        ref TSqlInlineUdfObjectIdExistsContext localCtx)
    {
        base.BeforeChildren(node, ctx, ref localCtx);
        // Scope lets AfterChildren remove exactly this query's entry.
        localCtx.Scope = node;

        // Registered at descent so the comparisons inside the query can find it.
        ctx.ObjectIdSchemaHoists[node] = null;
    }

    protected override void AfterChildren(
        SqlExistsPredicate node,
        TSqlEmbeddedInFunctionContext ctx,
        ref TSqlInlineUdfObjectIdExistsContext localCtx)
    {
        // The entry is removed whether or not a hoist was recorded, so the dictionary holds no
        // entry once this query is done.
        if (localCtx.Scope is { } scope && ctx.ObjectIdSchemaHoists.Remove(scope, out TSqlObjectIdSchemaHoist? hoist))
        {
            localCtx.Hoist = hoist;
        }

        localCtx.Scope = null;
        base.AfterChildren(node, ctx, ref localCtx);
    }

    protected override SqlExpr NewNode(
        SqlExistsPredicate node,
        TSqlEmbeddedInFunctionContext ctx,
        ref TSqlInlineUdfObjectIdExistsContext localCtx)
    {
        // With no hoist recorded for this query, the node is returned unchanged and no issue is
        // added here.
        if (localCtx.Hoist is not { } hoist)
        {
            return node;
        }

        // A membership test can only be built when the query is a plain SELECT.
        if (node.TableSubQuery.QueryExpression is SqlSelect plain
            && TSqlObjectIdExistenceSynthesizer.BuildSchemaMembership(
                hoist.SchemaExpression,
                hoist.SchemaColumn,
                plain,
                ctx) is { } direct)
        {
            // Even a successful rewrite is flagged, since a schema test replaces the object-id
            // check.
            EwiProcessor.AddEwiDecoration(
                direct,
                ctx,
                Miberia.Snow.Issues.IssueName.TransformObjectIdToSchemaImpact,
                Zenletia.Common.AST.CommentPos.Right);

            return direct;
        }

        // The query is kept but flagged as not converted when no membership test could be built.
        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            Miberia.Snow.Issues.IssueName.FunctionNotConvertedUnrecognized,
            Zenletia.Common.AST.CommentPos.Above,
            "OBJECT_ID");

        return node;
    }
}
