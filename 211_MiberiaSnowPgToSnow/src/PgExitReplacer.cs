/*
 * Rewrites EXIT statements for the GP, Nz, Pg and RS conversions into PostgreSQL statement nodes.
 * An EXIT with a WHEN clause becomes an IF whose body is a plain EXIT with the same label, so EXIT
 * lbl WHEN x > 0 turns into IF x > 0 wrapping EXIT lbl. An EXIT without WHEN is wrapped as it is.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgExitReplacer : SingleReplaceAstDelegate<SqlFlowInterruptionStatement, PgStat, PgToSnowContext>
{
    private static readonly PgEmit Pg = PgEmit.Instance;

    protected override bool IsApplicable(SqlFlowInterruptionStatement node, PgToSnowContext context)
    {
        // The two kinds belong to different enum types, so they are compared as integers.
        return (int)node.Action.Kind == (int)FlowInterruptionAction.Exit;
    }

    protected override PgStat NewNode(SqlFlowInterruptionStatement node, PgToSnowContext ctx)
    {
        // Only the WHEN case builds a new statement; otherwise the original node is wrapped
        // unchanged.
        var flowInterruptionStatement = node.When.HasValue ? TransformWhenToIf(node) : node;
        return Pg.Stat(flowInterruptionStatement);
    }

    private SqlStat TransformWhenToIf(SqlFlowInterruptionStatement exitStatement)
    {
        var condition = exitStatement.Condition;
        // The label is read with .Value, so this path expects the EXIT to carry a label. The
        // rebuilt EXIT has no condition of its own.
        var originalBlock = Sql.FlowInterruptionStatement(FlowInterruptionAction.Exit, exitStatement.LabelName.Value);
        // The condition read from Condition comes from the same EXIT that had When present, and it
        // becomes the IF test around the single wrapped EXIT.
        return Sf.IfStatement(condition.Value,
            Sequence.Create(new List<ISqlStatement> { Pg.Stat(originalBlock, true) }));
    }
}
