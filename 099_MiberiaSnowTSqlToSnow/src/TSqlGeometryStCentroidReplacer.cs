/*
 * Replaces a geometry STCentroid call with the expression built by TSqlGeometryCentroid. It
 * applies only when three checks hold: the untranslated call is a geometry centroid call, the
 * visited node still yields a receiver, and the parent is a consumer that TSqlGeometryCentroid
 * accepts.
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
/// Replaces SQL Server geometry STCentroid calls.
/// </summary>
[Export(
    "TSql->Snow",
    typeof(IExtensibleAstDelegate))]
public class TSqlGeometryStCentroidReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <inheritdoc />
    protected override object[] GetSelectionKeys()
    {
        return ["STCENTROID", "[STCENTROID]"];
    }

    /// <inheritdoc />
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var originalNode = context.OriginalNode as SqlFunctionExpr ?? node;
        return TSqlGeometryCentroid.IsGeometryCentroidCall(originalNode, context)
            && TSqlGeometryCentroid.TryGetCentroidReceiver(node, out _)
            && TSqlGeometryCentroid.IsConvertedConsumer(context.Parent);
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (!TSqlGeometryCentroid.TryGetCentroidReceiver(node, out var receiver))
        {
            return node;
        }

        // The status goes on the source node, so the Transformation marking is attached to the
        // call as written rather than to its rebuilt copy.
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            original.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        return TSqlGeometryCentroid.BuildCentroid(receiver);
    }
}
