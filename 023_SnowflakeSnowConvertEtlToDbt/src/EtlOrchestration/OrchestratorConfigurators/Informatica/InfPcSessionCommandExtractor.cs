using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Extracts the pre/post-session commands declared by an
/// <see cref="InfPcSessionComponent"/>.
/// </summary>
/// <remarks>
/// Each command type block ("Pre-session command", "Post-session success command" and
/// "Post-session failure command") contributes a command. When a block is
/// not "reusable" the command text is specified inline in the component or its task;
/// otherwise the text is resolved from the referenced reusable command task.
/// Disabled (<c>IsNone = YES</c>) commands are ignored.
/// </remarks>
public static class InfPcSessionCommandExtractor
{
    private const string YesValue = "YES";

    private static readonly IReadOnlyDictionary<string, InfPcSessionCommandKind> CommandKindsByType =
        new Dictionary<string, InfPcSessionCommandKind>(StringComparer.OrdinalIgnoreCase)
        {
            ["Pre-session command"] = InfPcSessionCommandKind.PreSession,
            ["Post-session success command"] = InfPcSessionCommandKind.PostSessionSuccess,
            ["Post-session failure command"] = InfPcSessionCommandKind.PostSessionFailure
        };

    private static readonly char[] LineSeparators = ['\r', '\n'];

    /// <summary>
    /// Extracts the enabled commands of a session, preferring the instance components over
    /// the definition, sorted by the order in which they are executed.
    /// </summary>
    /// <param name="definitionComponents">Command components of the session definition.</param>
    /// <param name="instanceComponents">Command components of the session instance.</param>
    /// <param name="findReusableTask">Resolves a reusable Command task by name.</param>
    /// <returns>The enabled commands ordered by execution.</returns>
    public static IReadOnlyList<InfPcSessionCommand> Extract(
        IEnumerable<InfPcSessionComponent> definitionComponents,
        IEnumerable<InfPcSessionComponent> instanceComponents,
        Func<string, InfPcTask?> findReusableTask)
    {
        var instanceComponentList = SelectCommandComponents(instanceComponents).ToList();
        // Only recognised command types reach this set, so unrelated instance components never
        // hide definition commands.
        var overriddenKinds = instanceComponentList.Select(entry => entry.Kind).ToHashSet();

        // An instance entry replaces every definition entry of the same kind, even when the
        // instance entry is disabled. So disabling a command on the instance suppresses the
        // definition's command too. Sorting by kind puts pre-session first, then success, then
        // failure.
        var orderedComponents = SelectCommandComponents(definitionComponents)
            .Where(entry => !overriddenKinds.Contains(entry.Kind))
            .Concat(instanceComponentList)
            .OrderBy(entry => entry.Kind);

        var commands = new List<InfPcSessionCommand>();
        foreach (var (kind, component) in orderedComponents)
        {
            // A missing IsNone value counts as enabled.
            if (IsYes(component.IsNone.Value))
            {
                continue;
            }

            commands.Add(BuildCommand(kind, component, findReusableTask));
        }

        return commands;
    }

    private static IEnumerable<(InfPcSessionCommandKind Kind, InfPcSessionComponent Component)> SelectCommandComponents(
        IEnumerable<InfPcSessionComponent> components)
    {
        foreach (var component in components)
        {
            var type = component.Type.Value?.AsString();
            // Components with no type or an unrecognised type are skipped. Type matching ignores
            // case.
            if (type is not null && CommandKindsByType.TryGetValue(type, out var kind))
            {
                yield return (kind, component);
            }
        }
    }

    private static InfPcSessionCommand BuildCommand(
        InfPcSessionCommandKind kind,
        InfPcSessionComponent component,
        Func<string, InfPcTask?> findReusableTask)
    {
        var referencedTask = component.RefObjectName.Value?.AsString() ?? string.Empty;

        if (IsYes(component.Reusable))
        {
            IEnumerable<InfPcValuePair> valuePairs = Array.Empty<InfPcValuePair>();
            // An unresolved reusable task still yields a command, carrying the referenced name and
            // no lines.
            var reusableTask = findReusableTask(referencedTask);
            if (reusableTask is not null)
            {
                valuePairs = reusableTask.ValuePairs;
            }

            return new(kind, referencedTask, ExtractCommandLines(valuePairs));
        }

        var task = component.Task.Value;
        // A task without a name falls back to the referenced object name. That name may be empty.
        var taskName = task?.Name.Value?.AsString();
        if (string.IsNullOrEmpty(taskName))
        {
            taskName = referencedTask;
        }

        // The task's value pairs win whenever it has any. The component's own pairs are used only
        // when the task is absent or empty.
        IEnumerable<InfPcValuePair> commandValuePairs = component.ValuePairs;
        if (task is not null && task.ValuePairs.Any())
        {
            commandValuePairs = task.ValuePairs;
        }

        return new(kind, taskName, ExtractCommandLines(commandValuePairs));
    }

    private static IReadOnlyList<string> ExtractCommandLines(IEnumerable<InfPcValuePair> valuePairs)
    {
        // Lines come out ordered by ExecOrder, with document position breaking ties. Pairs whose
        // ExecOrder is missing or not an integer sort last. For example, orders "2", "1" and none
        // give the lines of the second pair, then the first, then the third.
        return valuePairs
            .Select((valuePair, docIndex) => (order: ParseExecOrder(valuePair), docIndex, valuePair))
            .OrderBy(entry => entry.order)
            .ThenBy(entry => entry.docIndex)
            .SelectMany(entry => WebUtility.HtmlDecode(entry.valuePair.Value.Value?.AsString() ?? string.Empty)
                .Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries))
            .Select(line => line.TrimEnd())
            .Where(line => line.Length > 0)
            .ToList();
    }

    private static int ParseExecOrder(InfPcValuePair valuePair)
    {
        return int.TryParse(valuePair.ExecOrder.Value?.Value?.AsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var execOrder)
            ? execOrder
            : int.MaxValue;
    }

    /// <summary>
    /// A null literal or value counts as "not YES".
    /// </summary>
    private static bool IsYes(InfPcLiteral? literal)
    {
        return string.Equals(literal?.Value?.AsString(), YesValue, StringComparison.OrdinalIgnoreCase);
    }
}
