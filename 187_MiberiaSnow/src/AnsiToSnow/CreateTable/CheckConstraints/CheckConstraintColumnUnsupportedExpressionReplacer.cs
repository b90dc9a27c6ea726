using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable.CheckConstraints;
using Constants = Miberia.Snow.Constants.Statics;

/// <summary>
/// Replacer for CHECK constraints defined at column level that contain
/// expressions not supported in Snowflake (e.g., COLUMN_VALUE).
/// </summary>
[Export(Constants.TSqlToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.OraToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.T12ToSqlSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.SyToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Db2ToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.PgToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.GpToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.VtToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class CheckConstraintColumnUnsupportedExpressionReplacer : SingleReplaceAstDelegate<SqlCheckColumnConstraint, SqlCheckColumnConstraint, ToSnowContext>
{
    /// <summary>
    /// Applies only when the constraint holds an expression flagged as unsupported for this item.
    /// </summary>
    protected override bool IsApplicable(SqlCheckColumnConstraint node, ToSnowContext ctx) =>
        Decorations.IsUnsupportedCheckConstraint(node, ctx.ItemInstance);

    protected override void BeforeChildren(SqlCheckColumnConstraint node, ToSnowContext ctx)
    {
        // Base behavior runs first; only after that are the children skipped.
        base.BeforeChildren(node, ctx);
        // Skip remaining children to avoid discovering and reporting the same
        // unsupported expression (e.g., COLUMN_VALUE) twice — once on the
        // CHECK constraint and once on the child expression node.
        ctx.Visitor.SkipChildren();
    }

    /// <summary>
    /// The node is always returned unchanged; this replacer only adds a warning and telemetry.
    /// </summary>
    protected override SqlCheckColumnConstraint NewNode(SqlCheckColumnConstraint node, ToSnowContext ctx)
    {
        var reasons = Decorations.GetUnsupportedCheckConstraintReasons(node, ctx.ItemInstance);
        // With no reasons found, no warning and no telemetry are recorded.
        if (reasons is null or { Count: 0 })
            return node;

        // All reasons go into one warning, e.g. two labels give "A, B".
        var reason = string.Join(", ", reasons);
        EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName._00135, CommentPos.Above, reason);

        foreach (var label in reasons)
        {
            // Labels with no telemetry key are still in the warning but are not counted.
            var key = CheckConstraintUnsupportedExpressionHelper.MapLabelToTelemetryKey(label);
            if (key != null)
                SourceCalculator.Add(key);
        }

        return node;
    }
}
