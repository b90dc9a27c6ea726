/*
 * Rewrites an XML exist call into an expression built by the XML function handler. The call must
 * have a shredded receiver and must compare an attribute with a literal or a variable.
 * IsApplicable checks the call first, and NewNode then reads the decorations and the parsed path
 * from the original node. If that parse fails, the node is returned with an unsupported-method
 * warning. Otherwise the result is withdrawn from the missing objects, given a byte-order warning,
 * and the original is marked as transformed.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Converts an XML <c>exist</c> call on a shredded receiver that compares an attribute
/// with a literal or a variable.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionExprXmlShreddedAttributeExistReplacer :
    TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private readonly TSqlXmlFunctionHandler xmlFunctionHandler;
    private readonly TSqlXmlNodesShredEmitter shredEmitter;
    private readonly ITSqlProcedureVariableTransformationProvider variableTransformationProvider;

    [ImportingConstructor]
    public TSqlFunctionExprXmlShreddedAttributeExistReplacer(
        TSqlXmlFunctionHandler xmlFunctionHandler,
        TSqlXmlNodesShredEmitter shredEmitter,
        ITSqlProcedureVariableTransformationProvider variableTransformationProvider)
    {
        this.xmlFunctionHandler = xmlFunctionHandler;
        this.shredEmitter = shredEmitter;
        this.variableTransformationProvider = variableTransformationProvider;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Both the bare and the bracketed upper-case name are keys, giving "EXIST" and "[EXIST]".
    /// </summary>
    protected override object[] GetSelectionKeys() => ["exist".ToUpperInvariant(), $"[{"exist".ToUpperInvariant()}]"];

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // A default result means no shredded attribute comparison was recorded for this call.
        if (TSqlXmlShredDecorations.GetXmlShreddedAttributeComparison(node, context.ItemInstance) == default)
        {
            return false;
        }

        // A variable comparison applies only once the variable's reference is converted. A literal
        // comparison skips that check.
        return TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(node, context.ItemInstance, out _, out _)
               && TSqlXmlContextAttributeComparisonPath.TryParseFromCall(node, out var parsed)
               && (parsed.VariableName is null
                   || TSqlAtNameReferenceBuilder.IsConverted(TSqlEmit.Instance.AtNameExpr(parsed.VariableName), context));
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The original node is used because the decorations and the parsed path belong to it.
        var original = ctx.OriginalNode as SqlFunctionExpr;
        if (original?.Name is not TSqlQualifiedNameExpr name
            || !TSqlXmlContextAttributeComparisonPath.TryParseFromCall(original, out var parsed))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Snow.Issues.IssueName.XmlMethodNotSupported, args: "exist");
            return node;
        }

        var attribute = TSqlXmlShredDecorations.GetXmlShreddedAttributeComparison(original, ctx.ItemInstance);
        // The receiver comes from the left part of the qualified name. It is passed as a delegate,
        // so it is read only if the handler calls it.
        var converted = xmlFunctionHandler.TransformShreddedAttributeComparison(
            parsed,
            attribute,
            () => shredEmitter.GetReadReceiver(original, name.Left, ctx.ItemInstance),
            TSqlXmlFunctionHandler.BuildAttributeComparedValue(
                parsed.VariableName,
                parsed.LiteralValue,
                ctx,
                variableTransformationProvider));

        TSqlXmlMethodReceiver.WithdrawFromMissingObjects(converted, ctx);
        EwiProcessor.AddEwiDecoration(converted, ctx, Snow.Issues.IssueName.DontAnalyzeXmlByteOrder);
        // The migration status is recorded on the original node, not on the replacement.
        AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        return converted;
    }
}
