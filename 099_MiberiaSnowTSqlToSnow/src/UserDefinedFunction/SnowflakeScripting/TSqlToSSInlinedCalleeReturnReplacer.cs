using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Lowers a <c>RETURN expr</c> inside an inlined scalar-UDF callee into the callee-scoped return built by
/// <see cref="TSqlInlinedCalleeCall"/> for the active <see cref="TSqlInlinedCalleeExit"/> frame. A bare
/// <c>RETURN</c> (no value), or any <c>RETURN</c> outside an inlined-callee frame, is left to its default
/// lowering.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSInlinedCalleeReturnReplacer : TSqlSingleReplaceAstDelegate<SqlReturnStatement, SqlStat, TSqlToSnowContext, TSqlInlinedCalleeReturnTarget>
{
    /// <summary>
    /// Outranks generic delegates so the inline-callee <c>RETURN</c> is not shadowed by anything else
    /// that might also claim the node.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Applies only to a <c>RETURN expr</c> while an inlined-callee exit frame is active. A bare
    /// <c>RETURN</c> is left to its default lowering.
    /// </summary>
    protected override bool IsApplicable(SqlReturnStatement node, TSqlToSnowContext context, out TSqlInlinedCalleeReturnTarget localCtx)
    {
        localCtx = default;
        // Both a live exit frame and a valued RETURN are needed; a RETURN outside a callee keeps
        // its default lowering.
        if (context.InlinedCalleeExit is TSqlInlinedCalleeExit exit
            && node.ReturnValue is { HasValue: true, Value: SqlExpr })
        {
            // The frame is carried to NewNode so the return is bound to the callee being inlined
            // at match time.
            localCtx = new TSqlInlinedCalleeReturnTarget(exit);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Emits the callee-scoped <c>RETURN value</c> lowering for the recorded exit frame.
    /// </summary>
    protected override SqlStat NewNode(SqlReturnStatement node, TSqlToSnowContext ctx, ref TSqlInlinedCalleeReturnTarget localCtx)
    {
        // The pattern check repeats the one in IsApplicable; if it fails, the node is handed back
        // unchanged rather than dropped.
        return node.ReturnValue.Value is SqlExpr value
            ? TSqlInlinedCalleeCall.BuildReturn(value, localCtx.Exit)
            : node;
    }
}
