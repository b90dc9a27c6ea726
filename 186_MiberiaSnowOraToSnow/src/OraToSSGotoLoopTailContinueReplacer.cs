using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces a <c>GOTO &lt;loopLabel&gt;</c> that is marked as a loop-tail back-edge with <c>CONTINUE</c>.
/// Other GOTOs are handled by <see cref="OraToSSGotoReplacer"/>.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSGotoLoopTailContinueReplacer : OraToSSSingleReplaceAstDelegate<SqlGoto, SqlStat, OraToSnowContext>
{
    /// <summary>
    /// Applies only to GOTOs that an earlier analysis marked as jumping back to the tail of their
    /// loop.
    /// </summary>
    protected override bool CustomIsApplicable(SqlGoto node, OraToSnowContext context)
        => OraDecorations.GetGotoLoopTailContinue(node, context.ItemInstance);

    /// <summary>
    /// Jumping to the loop tail continues with the next iteration, which CONTINUE does directly.
    /// </summary>
    protected override SqlStat NewNode(SqlGoto node, OraToSnowContext ctx)
        => Sql.FlowInterruptionStatement(FlowInterruptionAction.Continue);
}
