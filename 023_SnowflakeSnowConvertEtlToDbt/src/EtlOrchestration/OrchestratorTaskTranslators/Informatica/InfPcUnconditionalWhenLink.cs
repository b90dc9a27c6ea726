using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

/// <summary>
/// Decides whether the links leading to a task emit a guard-free
/// <c>UnconditionalWhen</c> condition.
/// </summary>
public static class InfPcUnconditionalWhenLink
{
    /// <summary>
    /// A single shared translator instance is used for all calls.
    /// </summary>
    private static readonly InformaticaExpressionTranslator ExpressionTranslator = new();

    /// <summary>
    /// Returns true if the pipeline is missing, or if walking backwards from
    /// <paramref name="task"/> over its incoming links finds a link condition
    /// that translates to an <c>UnconditionalWhen</c>. Status comparisons and
    /// variable-only conditions are not counted as unconditional. Cyclic
    /// pipelines are handled via a visited set.
    /// </summary>
    public static bool PathEmitsUnconditionalWhen(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Without a pipeline, link structure cannot be checked, so the path is assumed
        // unconditional.
        var pipeline = context.OrchestratorPipeline;
        if (pipeline is null)
        {
            return true;
        }

        // Unwrap disabled decisions: the pipeline stores the wrapper.
        var decisionDdlNamesByTask = pipeline.Nodes
            .Select(node => node.Element)
            .Select(element => element is IDisabledOrchestratorTask disabled ? disabled.Inner : element)
            .OfType<InfPcDecisionTask>()
            .ToDictionary(
                decision => decision.Name,
                decision => decision.DdlIdentifierName.ToUpperInvariant(),
                StringComparer.OrdinalIgnoreCase);

        // Breadth-first walk backwards over incoming links, starting at the task itself.
        var unvisitedMessages = new Queue<string>();
        var visitedMessages = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        unvisitedMessages.Enqueue(task.Name);

        while (unvisitedMessages.Count > 0)
        {
            var messageTaskName = unvisitedMessages.Dequeue();
            // Skips names already seen, so cycles and diamond shapes end the walk.
            if (!visitedMessages.Add(messageTaskName))
            {
                continue;
            }

            DagEdge<IOrchestratorTask>? firstUnconditionalEdge = null;
            string? firstUnconditionalExpression = null;

            foreach (var incomingEdge in pipeline.Edges.Where(
                edge => string.Equals(edge.To.Id, messageTaskName, StringComparison.OrdinalIgnoreCase)))
            {
                // Every predecessor is queued, even disabled ones or ones without conditions, so
                // the walk continues past them.
                unvisitedMessages.Enqueue(incomingEdge.From.Id);

                // Only the first enabled incoming link with a non-empty
                // condition is evaluated for this task.
                if (firstUnconditionalEdge is null
                    && incomingEdge.From.Element is not IDisabledOrchestratorTask
                    && incomingEdge.TryGetMetadata("LinkCondition", out var linkCondition)
                    && !string.IsNullOrWhiteSpace(linkCondition))
                {
                    firstUnconditionalEdge = incomingEdge;
                    firstUnconditionalExpression = linkCondition.Trim();
                }
            }

            // The first task on the walk whose first qualifying link is unconditional ends the
            // search with true. Every other incoming link of that task is ignored.
            if (firstUnconditionalEdge is not null
                && firstUnconditionalExpression is not null
                && EmitsUnconditionalWhen(
                    firstUnconditionalExpression,
                    firstUnconditionalEdge,
                    decisionDdlNamesByTask,
                    context))
            {
                return true;
            }
        }

        // Reached when no visited task has an unconditional first link, including when the task
        // has no incoming edges.
        return false;
    }

    private static bool EmitsUnconditionalWhen(
        string linkCondition,
        DagEdge<IOrchestratorTask> edge,
        IReadOnlyDictionary<string, string> decisionDdlNames,
        IOrchestratorTaskTranslationContext context)
    {
        // Text that cannot be parsed is treated as unconditional, the same as untranslatable text.
        var parsedExpression = new InfExprParser().ParseExpr(linkCondition, CancellationToken.None);
        if (parsedExpression is null)
        {
            return true;
        }

        if (InfPcStatusCondition.TryMatchComparison(parsedExpression, out _, out _, out _))
        {
            return false;
        }

        if (InfPcLinkConditionGuardBuilder.IsVariableOnlyCondition(parsedExpression))
        {
            return false;
        }

        // For a mixed status and variable condition, the link is unconditional
        // only when its status part is not a status comparison.
        if (InfPcLinkConditionGuardBuilder.TrySplitMixedStatusAndVariable(parsedExpression, out var statusPart, out var variablePart))
        {
            // For example, a status comparison ANDed with a variable gives false here, while a
            // non-status left part gives true.
            return !InfPcStatusCondition.TryMatchComparison(statusPart, out _, out _, out _);
        }

        var target = edge.To.Element;
        var resolvableFunctionNames = InformaticaFunctionMappings.FunctionMappings;

        // The positional arguments must follow the TranslationContext constructor order. Issues
        // are discarded by returning the compound unchanged.
        var translatorContext = new InformaticaExpressionTranslator.TranslationContext(
            null,
            resolvableFunctionNames,
            null,
            new EtlIssueReporter((compound, _, _) => compound),
            null,
            null,
            null,
            true,
            taskName => ResolveDecisionDdlName(taskName, edge, decisionDdlNames),
            null,
            null,
            context.OrchestratorName,
            (target as InfPcOrchestratorTask)?.FolderName,
            false,
            null,
            null,
            null,
            null,
            null);

        try
        {
            // A null translation means no condition is left, which is what counts as
            // unconditional.
            return ExpressionTranslator.Translate(parsedExpression, translatorContext) is null;
        }
        catch (UnsupportedTaskPropertyException)
        {
            // A condition the translator cannot convert is treated as unconditional.
            return true;
        }
        catch (InvalidOperationException)
        {
            return true;
        }
    }

    /// <summary>
    /// Resolves only the link's own source decision. References to any other task yield null.
    /// </summary>
    private static string? ResolveDecisionDdlName(
        string decisionTaskName,
        DagEdge<IOrchestratorTask> edge,
        IReadOnlyDictionary<string, string> decisionDdlNames)
    {
        // Only the edge's source task is resolved to its decision DDL name.
        if (!string.Equals(edge.From.Id, decisionTaskName, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return decisionDdlNames.TryGetValue(decisionTaskName, out var ddlName) ? ddlName : null;
    }
}
