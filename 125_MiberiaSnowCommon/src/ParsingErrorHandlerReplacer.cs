/*
 * Handles statements the parser could not build, and script-level elements it did not recognize,
 * by marking them with parsing-error issues instead of transforming them. EnterNode registers
 * top-level objects or embedded units with the matching code-unit state handler, records
 * unrecognized elements in the overall assessment, and stops the visitor from descending. NewNode
 * then returns the same node with a marker. Unrecognized elements get only the marker. Other error
 * nodes also have their code unit's context flags updated through the handler chosen by the same
 * test used in EnterNode.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common;

/// <summary>
/// Registered under sixteen conversion contract names, so every listed pipeline gets this error
/// handling.
/// </summary>
[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sf->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]

public class ParsingErrorHandlerReplacer : SingleReplaceAstDelegate<Compound, Compound, ToSnowContext>
{
    /// <summary>
    /// Every dependency comes from a MEF import with AllowDefault, so each one is left null when no
    /// matching export exists.
    /// </summary>
    private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;
    private readonly ISqlCodeUnitStateHandler embeddedCodeUnitStateHandler;
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IAssessmentOverallCalculator OverallCalculator;
    private readonly RenamingDataObject RenamingData;

    public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

    [ImportingConstructor]
    public ParsingErrorHandlerReplacer(
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
        [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedCodeUnitStateHandler,
        [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider,
        [Import(AllowDefault = true)] IAssessmentOverallCalculator overallCalculator,
        [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData)
    {
        this.codeUnitStateHandler = codeUnitStateHandler;
        this.embeddedCodeUnitStateHandler = embeddedCodeUnitStateHandler;
        this.configurationProvider = configurationProvider;
        OverallCalculator = overallCalculator;
        RenamingData = renamingData;
    }

    /// <summary>
    /// Read from the provider's current configuration on each use rather than cached.
    /// </summary>
    private ISqlCodeUnitValidator CodeUnitValidator => configurationProvider.Configuration.CodeUnitValidator;

    protected override bool IsApplicable(Compound node, ToSnowContext context)
    {
        // Error nodes always apply; a non-error node applies only when it is an unrecognized
        // script-level element.
        return node.IsError || IsUnrecognizedElement(node, context);
    }

    protected override void EnterNode(Compound node, ToSnowContext ctx)
    {
        if (node is ISqlTopLevelObject)
        {
            // Renaming data is placed on the context before the handler records the unit, for both
            // top-level and embedded units.
            ctx.RenamingDataObject = RenamingData;
            codeUnitStateHandler.AddCodeUnit(node, ctx);
        }
        else if (this.CodeUnitValidator.ShouldCountAsEmbedded(node, ctx))
        {
            ctx.RenamingDataObject = RenamingData;
            embeddedCodeUnitStateHandler.AddCodeUnit(node, ctx);
        }

        // Recording happens here, once per node, independently of which code-unit handler was used
        // above.
        if (IsUnrecognizedElement(node, ctx))
        {
            // Unrecognized elements are recorded in the overall assessment once, on entry.
            OverallCalculator.AddUnrecognizedElement(node, ctx);
        }

        // Children are never visited, so delegates for nested nodes do not run inside a statement
        // that failed to parse.
        ctx.Visitor.SkipChildren();
    }

    protected override Compound NewNode(Compound node, ToSnowContext ctx)
    {
        var fixedNode = node;
        if (IsUnrecognizedElement(node, ctx))
        {
            // Unrecognized elements are already counted in EnterNode and get no code unit update;
            // their marker goes on the error node the parser recorded (the statement itself, or the
            // one a script statement wraps), whose parse error holds the marker's arguments.
            AddParsingErrorEwi(node.IsError || node is not IScriptStatWithTermination wrapper ? node : wrapper.GetStat() as Compound ?? node, ctx);
            return fixedNode;
        }

        // For plain error nodes, the marker is added first and then flags are updated. The handler
        // is chosen by the same test as in EnterNode, and node and fixedNode are the same object
        // here.
        AddParsingErrorEwi(fixedNode, ctx);

        if (node is ISqlTopLevelObject)
        {
            codeUnitStateHandler.UpdateCodeUnitContextFlags(node, fixedNode, ctx);
        }
        else if (this.CodeUnitValidator.ShouldCountAsEmbedded(node, ctx))
        {
            embeddedCodeUnitStateHandler.UpdateCodeUnitContextFlags(node, fixedNode, ctx);
        }

        return fixedNode;
    }

    private void AddParsingErrorEwi(Compound node, ToSnowContext ctx)
    {
        // An error in a dynamic SQL branch gets its own issue without arguments. Every other error
        // gets ParsingError, with arguments taken from the helper.
        if (ParsingErrorInformationHelper.IsDynamicSqlBranchParseError(node, ctx))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.DynamicPathParsingError, position: CommentPos.Above);
        }
        else
        {
            var arguments = ParsingErrorInformationHelper.GetArgumentsForParsingError(node, ctx);
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ParsingError, position: CommentPos.Above, arguments);
        }
    }

    private bool IsUnrecognizedElement(Compound node, ToSnowContext ctx)
    {
        // True only for a direct child of a script unit that did not parse and is either an error
        // node itself or a terminated script statement whose inner statement is not a top-level
        // object. A non-error node is cast to reach that inner statement.
        if (ctx.Parent is IScriptUnit && node.DidNotParse() &&
            (node.IsError || ((IScriptStatWithTermination)node).GetStat() is not ISqlTopLevelObject))
        {
            return true;
        }

        return false;
    }
}
