using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common;

/// <summary>
/// Provides a default implementation for transformation helper operations.
/// </summary>
[Export]
[Export(typeof(IDefaultTransformationHelper))]
public class DefaultTransformationHelper : IDefaultTransformationHelper
{
    private readonly IEwiProcessor ewiProcessor;
    private readonly ISqlCodeUnitStateHandler? codeUnitReplacer;
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly RenamingDataObject? RenamingData;
    private readonly ILogger? logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="DefaultTransformationHelper"/> class.
    /// </summary>
    /// <param name="configurationProvider">Configuration provider used to check functional equivalence.</param>
    /// <param name="ewiProcessor">EWI processor used to add warning decorations.</param>
    /// <param name="codeUnitReplacer">Handler for code unit state transitions (optional).</param>
    /// <param name="renamingData">Renaming data object (optional).</param>
    /// <param name="logger">Logger instance for logging (optional).</param>
    [ImportingConstructor]
    public DefaultTransformationHelper(
        IAssessmentConfigurationProvider configurationProvider,
        IEwiProcessor ewiProcessor,
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler? codeUnitReplacer,
        [Import("RenamingData", AllowDefault = true)] RenamingDataObject? renamingData,
        [Import(AllowDefault = true)] ILogger? logger = null)
    {
        this.ewiProcessor = ewiProcessor;
        this.codeUnitReplacer = codeUnitReplacer;
        this.configurationProvider = configurationProvider;
        this.RenamingData = renamingData;
        this.logger = logger;
    }

    /// <summary>
    /// Determines whether the supplied node is functionally equivalent based on the current configuration.
    /// </summary>
    /// <param name="node">The compound AST node to evaluate.</param>
    /// <returns><c>true</c> if the node is functionally equivalent; otherwise, <c>false</c>.</returns>
    public bool NodeIsFunctionalEquivalent(Compound node)
    {
        var configuration = this.configurationProvider.Configuration;
        return configuration.IsNodeSupported(node, TargetLanguages.SQL);
    }

    /// <summary>
    /// A null or empty dialect uses the default configuration. If the dialect's configuration
    /// lookup throws InvalidOperationException, that is logged and the default is used instead, so
    /// the node is still checked.
    /// </summary>
    public bool NodeIsFunctionalEquivalent(Compound node, string? dialect)
    {
        if (string.IsNullOrEmpty(dialect))
        {
            return this.NodeIsFunctionalEquivalent(node);
        }

        try
        {
            var config = this.configurationProvider.GetConfigurationForDialect(dialect);
            return config.IsNodeSupported(node, TargetLanguages.SQL);
        }
        catch (InvalidOperationException ex)
        {
            this.logger?.LogWarning(ex,
                "Configuration for dialect '{Dialect}' not found, falling back to default configuration",
                dialect);
            return this.NodeIsFunctionalEquivalent(node);
        }
    }

    /// <summary>
    /// Replaces a node and optionally adds functional equivalence warnings and code-unit context updates.
    /// </summary>
    /// <param name="node">The AST node to potentially transform.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <returns>The (possibly transformed) AST node.</returns>
    public Compound ReplaceNode(Compound node, ToSnowContext ctx)
    {
        // The node is never replaced here. Only decorations and code-unit flags change, so the
        // same instance is returned.
        var result = node;

        if (!NodeIsFunctionalEquivalent(node, ctx.SourceLanguage) && !IsConvertedByRule(ctx))
        {
            string functionName;
            var issue = IssueName.MissingElementInTarget;

            if (node is SqlFunctionExpr functionNode)
            {
                // When the context carries the original function call, its name is preferred over
                // the converted node's, so the warning names the source function.
                functionName = (ctx.OriginalNode as SqlFunctionExpr ?? functionNode).GetNodeName();
                // Function calls get an issue chosen from the code-unit hierarchy and scope. Any
                // other node keeps MissingElementInTarget.
                issue = MissingObjectFunctionCallHelper.GetIssueName(
                    functionName, ctx.CodeUnitInformationHierarchy, ctx.ItemInstance, ctx.UseScopeHandler);
            }
            else
            {
                functionName = node.Services.GetCompoundName(node.TypeId);
            }

            // The migration status goes on the original node, not the converted one, and only when
            // that node carries a signature call.
            if (ctx.OriginalNode is ISqlNodeWithSignatureCall nodeWithSignature)
            {
                nodeWithSignature.SetMigrationStatus(
                    ctx.ItemInstance,
                    FunctionMigrationStatus.Pending);
            }
            // The warning encloses the node and names the function or compound type being
            // reported.
            this.ewiProcessor.AddEwiDecoration(
                result,
                ctx,
                issue,
                CommentPos.Above,
                functionName);
        }

        // Code units refresh their context flags whether or not a warning was added above. If no
        // handler was imported, this step is skipped.
        if (node is ISqlCodeUnit)
        {
            this.codeUnitReplacer?.UpdateCodeUnitContextFlags(node, result, ctx);
        }

        return result;
    }

    /// <summary>
    /// A node that a translation rule of higher priority already replaced is that rule's conversion, whatever
    /// node type the rule is declared over: the assessment marks the original node migrated on the rule's
    /// NodeReplaced, before this helper runs; a rule that keeps a node out on purpose (an out-of-scope unit's
    /// terminated statement, a removed node) marks it Ignored. A statement that did not parse is no conversion.
    /// </summary>
    internal static bool IsConvertedByRule(ToSnowContext ctx) =>
        ctx.OriginalNode is ICompound original && !original.IsError
        && !(original is global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination statement && statement.GetStat() is { IsError: true })
        && ctx.CurrentItem?.SourceBuilder is { } builder
        && builder.GetDecoration<Miberia.Assessment.AssessmentMode.Model.AssessmentStatus>(
            Miberia.Assessment.AssessmentMode.AssessmentStatusDecoration.DecorationKey).TryGetValue(original, out var status)
        && status is Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.Migrated
            or Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.EmbeddedMigrated
            or Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.Ignored;

    /// <summary>
    /// Handles node entry events to register code units and supply renaming data before the node is processed.
    /// </summary>
    /// <param name="node">The incoming AST node.</param>
    /// <param name="ctx">The current transformation context.</param>
    public void EnterNode(Compound node, ToSnowContext ctx)
    {
        // Check if the node is a code unit and update the context accordingly
        if (node is not ISqlCodeUnit)
        {
            return;
        }

        // Renaming data is put on the context before AddCodeUnit runs, so it is already in place
        // when the code unit is registered. Nodes that are not code units leave the context
        // untouched.
        ctx.RenamingDataObject = this.RenamingData;
        this.codeUnitReplacer?.AddCodeUnit(node, ctx);
    }
}
