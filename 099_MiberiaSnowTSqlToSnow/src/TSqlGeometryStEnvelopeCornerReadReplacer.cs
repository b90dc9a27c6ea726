/*
 * Leaves a geometry STEnvelope call unchanged when it feeds a corner coordinate read, and records
 * a Transformation status on the original call. The corner read replacer builds its bound
 * functions from the envelope's receiver rather than from this call, so the envelope only needs to
 * be kept intact here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Keeps geometry STEnvelope when its immediate corner accessors are converted.
/// </summary>
[Export(
    "TSql->Snow",
    typeof(IExtensibleAstDelegate))]
public class TSqlGeometryStEnvelopeCornerReadReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <inheritdoc />
    protected override object[] GetSelectionKeys()
    {
        return ["STENVELOPE", "[STENVELOPE]"];
    }

    /// <inheritdoc />
    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TSqlToSnowContext context)
    {
        var originalNode = context.OriginalNode as SqlFunctionExpr ?? node;
        // The GEOMETRY type test uses the original call, while the visited node must still have
        // the STEnvelope shape and sit directly under an STPointN corner read.
        return TSqlGeometryEnvelopeCorner.IsGeometryEnvelopeCall(originalNode, context)
            && TSqlGeometryEnvelopeCorner.TryGetEnvelopeReceiver(node, out _)
            && TSqlGeometryEnvelopeCorner.IsEnvelopeOfCornerRead(context);
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            original.SetMigrationStatus(
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation);
        }

        return node;
    }
}
