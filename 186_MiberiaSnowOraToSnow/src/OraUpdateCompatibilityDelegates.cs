/*
 * Three exported Ora->Snow AST delegates handle UPDATE statements. The first two replace the WHERE
 * option of a top-level UPDATE with a new predicate. One takes that predicate from a
 * cursor-locator bind once a target alias is found. The other builds it from a primary-key rewrite
 * plan as equalities against numbered host parameters, joined with AND. The third leaves the
 * statement unchanged but attaches an issue decoration when the update target is a lateral
 * subquery or a table function over a cast or subquery.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraRowIdCursorLocatorUpdateReplacer : OraTopLevelQueryReplaceAstDelegate<SqlUpdateStatement, SqlUpdateStatement>
{
    public override PriorityLevel SCPriority => (PriorityLevel)100;

    protected override bool IsApplicable(SqlUpdateStatement node, OraToSnowContext context)
    {
        // No original node is passed here, so only data found on the node itself makes this
        // delegate apply, while ReplaceTopLevel also passes ctx.OriginalNode.
        return OraRowIdCursorLocatorBind.ReadAlias(node, originalNode: null, context.ItemInstance) is not null;
    }

    protected override bool ReplaceTopLevel(SqlUpdateStatement node, OraToSnowContext ctx, out SqlUpdateStatement result)
    {
        // Presetting result to the input means every false return leaves the statement as it was.
        result = node;

        string? targetAlias = OraRowIdCursorLocatorBind.ReadAlias(
            node,
            ctx.OriginalNode as SqlUpdateStatement,
            ctx.ItemInstance);
        if (targetAlias is null)
        {
            return false;
        }

        // The alias only gates the rewrite; CreatePredicate takes no arguments, so the predicate
        // does not depend on it.
        SqlExpr? predicate = OraRowIdCursorLocatorBind.CreatePredicate();

        // Only SqlUpdateWhereOption entries are swapped and the other options keep their order; an
        // UPDATE without a WHERE option comes back with its options unchanged, and no WHERE is
        // added.
        var updateOptions = node.UpdateOptions
            .Select(option => option is SqlUpdateWhereOption ? Sql.UpdateWhereOption(Sql.WhereClause(predicate)) : option)
            .ToList();

        result = node.Copy(
            updateOptions: Sequence.Create(updateOptions),
            trackerTokenSource: ctx);

        return true;
    }
}

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraRowIdToPrimaryKeyUpdateReplacer : OraTopLevelQueryReplaceAstDelegate<SqlUpdateStatement, SqlUpdateStatement>
{
    public override PriorityLevel SCPriority => (PriorityLevel)100;

    protected override bool IsApplicable(SqlUpdateStatement node, OraToSnowContext context)
    {
        return OraRowIdPrimaryKeyRewritePlan.Read(node, context.ItemInstance) is not null;
    }

    protected override bool ReplaceTopLevel(SqlUpdateStatement node, OraToSnowContext ctx, out SqlUpdateStatement result)
    {
        result = node;

        // The plan is read from the current node first and from the original node in the context
        // only when that finds nothing.
        OraRowIdPrimaryKeyRewritePlan? plan = OraRowIdPrimaryKeyRewritePlan.Read(node, ctx.ItemInstance)
            ?? OraRowIdPrimaryKeyRewritePlan.Read(ctx.OriginalNode as SqlUpdateStatement, ctx.ItemInstance);
        if (plan is null)
        {
            return false;
        }

        SqlExpr? predicate = null;

        // For key columns A, B and C this yields ((A = p0) AND (B = p1)) AND (C = p2), where each
        // pN is the host parameter named by GetBindVariableName(N).
        for (int index = 0; index < plan.KeyColumns.Count; index++)
        {
            string keyColumn = plan.KeyColumns[index];
            string bindVariableName = OraRowIdPrimaryKeyRewritePlan.GetBindVariableName(index);

            var condition = Sql.Eql(
                Sql.SingleNameExpr((SqlIdent)keyColumn),
                Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)bindVariableName)));

            predicate = predicate is null
                ? condition
                : Sql.And(predicate, condition);
        }

        // An empty KeyColumns list leaves the predicate null, so the statement is left
        // unrewritten.
        if (predicate is null)
        {
            return false;
        }

        var updateOptions = node.UpdateOptions
            .Select(option => option is SqlUpdateWhereOption ? Sql.UpdateWhereOption(Sql.WhereClause(predicate)) : option)
            .ToList();

        result = node.Copy(
            updateOptions: Sequence.Create(updateOptions),
            trackerTokenSource: ctx);

        return true;
    }
}

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraUnsupportedUpdateTargetReplacer : OraSingleReplaceAstDelegate<SqlUpdateStatement, SqlUpdateStatement, OraToSnowContext>
{
    protected override bool IsApplicable(SqlUpdateStatement node, OraToSnowContext ctx)
    {
        // Only the first element of TargetTable is checked; any later target tables never trigger
        // the decoration.
        return node.TargetTable.First switch
        {
            OraLateralSubquery => true,
            SqlTableFunctionFactor factor => IsCastOrSubqueryTableFactor(factor),
            _ => false
        };
    }

    protected override SqlUpdateStatement NewNode(SqlUpdateStatement node, OraToSnowContext ctx)
    {
        // Both cases attach the same issue code, and the node itself is returned, so only the
        // decoration changes.
        switch (node.TargetTable.First)
        {
            case OraLateralSubquery source:
                EwiProcessor.AddEwiDecoration(
                    source,
                    ctx,
                    (Miberia.Snow.Issues.IssueName)1090);
                break;
            case SqlTableFunctionFactor source:
                EwiProcessor.AddEwiDecoration(
                    source,
                    ctx,
                    (Miberia.Snow.Issues.IssueName)1090);
                break;
        }

        return node;
    }

    private static bool IsCastOrSubqueryTableFactor(SqlTableFunctionFactor factor)
    {
        // A single table argument that is a cast qualifies; otherwise any subquery among the
        // argument expressions does.
        if (factor.TableArguments.GetExpr() is SqlCastSpecification)
        {
            return true;
        }

        return factor.TableArguments.Expr.Any(static e => e is SqlSubQuery);
    }
}
