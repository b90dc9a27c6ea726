using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Base class for Statements with termination, i.e., anything that ends with ';'
/// </summary>
public abstract class SqlWithTerminationReplacer<TDelegator> : SingleReplaceAstDelegate<TDelegator, TDelegator, ToSnowContext>
    where TDelegator : class, ICompound, IStatement
{
    /// <summary>
    /// May be null because the import allows a default; code units are then not registered.
    /// </summary>
    private readonly ISqlCodeUnitStateHandler? codeUnitStateHandler;
    protected readonly IEwiInformationService EwiInformationService;

    /// <inheritdoc/>
    [ImportingConstructor]
    protected SqlWithTerminationReplacer([Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler? codeUnitStateHandler
    , [Import(AllowDefault = false)] IEwiInformationService ewiInformationService)
    {
        this.codeUnitStateHandler = codeUnitStateHandler;
        EwiInformationService = ewiInformationService;
    }

    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <inheritdoc/>
    protected override void BeforeChildren(TDelegator node, ToSnowContext ctx)
    {
        // skip the children processing for code units that should be removed or commented out
        var statement = GetStatement(node);
        // Children of removed or commented statements are not visited, so inner rules do not
        // transform code that will not survive.
        if (statement.GetShouldNodeBeRemoved(ctx.ItemInstance) ||
            statement.GetIssueCodeForComment(ctx.ItemInstance) is not null)
          ctx.Visitor.SkipChildren(false);

        // else analyze the node as usual
    }

    protected abstract ICompound GetStatement(TDelegator node);

    /// <inheritdoc/>
    protected override TDelegator NewNode(TDelegator node, ToSnowContext ctx)
    {
        var statement = GetStatement(node);
        // Statements with no comment issue only get their status recorded; returning the node keeps
        // it unchanged.
        if (!statement.GetIssueCodeForComment(ctx.ItemInstance).HasValue)
        {
            MarkTransformationStatus(node, ctx);
            return node;
        }

        var issue = statement.GetIssueCodeForComment(ctx.ItemInstance)!.Value;
        var parameters = statement.GetIssueCodeForCommentParams(ctx.ItemInstance);

        EwiProcessor.AddEwiDecoration(node, ctx, issue, default(CommentPos), parameters);

        // Only issues that are neither warnings nor errors comment out the statement; warnings and
        // errors keep the code and just attach the issue.
        if (!EwiInformationService.IsWarning(issue) && !EwiInformationService.IsError(issue))
        {
            MarkTransformationStatus(node, ctx);
            //If its not a warning just ewi it and comment out the statement
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        }

        // The wrapper is registered as the code unit when it is one, otherwise the inner
        // statement, so each unit is recorded once.
        if (codeUnitStateHandler is not null && node is ISqlCodeUnit)
        {
            codeUnitStateHandler.AddCodeUnit(node, ctx);
            codeUnitStateHandler.UpdateCodeUnitContextFlags(node, node, ctx);
        }
        else if (codeUnitStateHandler is not null && statement is ISqlCodeUnit)
        {
            codeUnitStateHandler.AddCodeUnit(statement, ctx);
            codeUnitStateHandler.UpdateCodeUnitContextFlags(statement, statement, ctx);
        }

        return node;
    }

    private void MarkTransformationStatus(TDelegator node, ToSnowContext ctx)
    {
        // Embedded-status contexts record a stub, meaning the statement is counted as only partly
        // converted.
        AssessmentStatus status = ctx is not null && ((IEwiProcessorContext)ctx).ShouldMarkWithEmbeddedStatus
            ? AssessmentStatus.Stubbed
            : AssessmentStatus.Migrated;

        ctx.OriginalNode.MarkTransformation(ctx, status);
    }
}
