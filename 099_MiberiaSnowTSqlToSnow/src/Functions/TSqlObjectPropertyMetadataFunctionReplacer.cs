/*
 * Rewrites an OBJECTPROPERTY call into a metadata query when its property is mapped and its object
 * can be named statically, and marks the source call as a transformation. The object comes either
 * from the first argument directly or, for a variable argument, from a name decorated on that
 * variable. IsApplicable and NewNode run the same TryBuild on the same source call.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Rewrites one fully-determined T-SQL <c>OBJECTPROPERTY</c> expression
/// to its metadata query.
/// </summary>
[Export(
    "TSql->Snow",
    typeof(IExtensibleAstDelegate))]
[Export(
    "Sy->Snow",
    typeof(IExtensibleAstDelegate))]
public class TSqlObjectPropertyMetadataFunctionReplacer
    : TSqlSingleReplaceAstDelegate<
        SqlFunctionExpr,
        SqlExpr,
        TSqlToSnowContext>
{
    public override PriorityLevel SCPriority =>
        PriorityLevel.Specific;

    protected override object SelectionKey =>
        "OBJECTPROPERTY";

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TSqlToSnowContext context) =>
        TryBuild(Source(node, context), context, out _);

    protected override SqlExpr NewNode(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx)
    {
        // TryBuild runs again here, and if it fails the call is returned untouched.
        if (!TryBuild(Source(node, ctx), ctx, out var metadata))
        {
            return node;
        }

        ((ISqlNodeWithSignature) ctx.OriginalNode)
            .SetMigrationStatus(
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation);
        // TryBuild returns true only when metadata is non-null, which the null-forgiving operator
        // relies on.
        return metadata!;
    }

    /// <summary>
    /// Arguments are read from the source call while it is still an OBJECTPROPERTY call, and from
    /// the current node otherwise.
    /// </summary>
    private static SqlFunctionExpr Source(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx) =>
        ctx.OriginalNode is SqlFunctionExpr original &&
        original.CompareFunctionName(
            "OBJECTPROPERTY",
            StringComparison.OrdinalIgnoreCase)
            ? original
            : node;

    private static bool TryBuild(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        out SqlExpr? metadata)
    {
        metadata = null;
        var arguments = node.ArgumentList?.Arguments;
        // A missing list, a count other than two, or a non-literal property such as a variable all
        // make the build fail.
        if (arguments == null || arguments.Count != 2 ||
            FunctionArgumentUtils.GetExpression(arguments[1]) is not
                ISqlLiteral property)
        {
            return false;
        }

        var propertyName = property.GetLiteral(LiteralFormat.Unquoted);
        if (!TSqlObjectPropertyMetadataSql.Maps(propertyName) ||
            !TryReadObjectName(
                FunctionArgumentUtils.GetExpression(arguments[0]),
                ctx,
                out var schemaName,
                out var objectName))
        {
            return false;
        }

        metadata = TSqlObjectPropertyMetadataSql.Build(
            propertyName,
            schemaName,
            objectName);
        return metadata != null;
    }

    private static bool TryReadObjectName(
        SqlExpr? argument,
        TSqlToSnowContext ctx,
        out string? schemaName,
        out string objectName)
    {
        // The argument is first read through TryReadFromObjectId, which supplies the schema and
        // object names on success.
        if (TSqlObjectPropertyObjectName.TryReadFromObjectId(
            argument,
            out schemaName,
            out objectName))
        {
            return true;
        }

        // The out values are reset because the failed first attempt may have assigned them.
        schemaName = null;
        objectName = string.Empty;
        // Only a TSqlAtNameExpr argument has a fallback; any other argument fails.
        if (argument is not TSqlAtNameExpr local)
        {
            return false;
        }

        var writtenName =
            TSqlDecorations.GetObjectPropertyVariableObjectName(
                local,
                ctx.ItemInstance);
        // The decorated written name must be non-empty and must split into schema and object parts
        // through TrySplitWrittenName.
        return !string.IsNullOrEmpty(writtenName) &&
            TSqlObjectPropertyObjectName.TrySplitWrittenName(
                writtenName!,
                out schemaName,
                out objectName);
    }
}
