using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Links the SSIS Execute Package tasks a conversion kept standalone (SSC-EWI-SSIS0005) to the converted packages they call.
///
/// A converted package is the task whose key is the package name. Linking makes each called package task wait for the
/// calling task (or for the package called before it), rewrites the tasks that followed the caller to wait for the leaves
/// of the called packages, and removes the calls from the caller. When a child already waits for what it should, the wait
/// is not written twice.
///
/// A call that cannot be linked consistently (an ambiguous name, a package executed by more than one task, a task not
/// written on its own lines, a wait that would cycle the graph, CONFIG that cannot move into the tasks reading it) is left
/// standalone and reported, so the script still says what remains to adapt by hand.
/// </summary>
internal sealed class SsisExecutePackageGraphLinker
{
    internal const string AsyncExecutePackageMarker = "SSC-EWI-SSIS0005";
    private const string ExternalPackageMarker = "SSC-EWI-SSIS0008";

    private static readonly Regex EwiCodeRegex = new(@"SSC-EWI-[A-Z]+\d+", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private static readonly Regex ExecuteTaskRegex = new(
        @"EXECUTE\s+TASK\s+(?<name>(?:""(?:[^""]|"""")+""|[A-Za-z0-9_$]+)(?:\s*\.\s*(?:""(?:[^""]|"""")+""|[A-Za-z0-9_$]+))*)(?:\s*/\*\s*scai:keep-schema\s*\*/)?\s*;",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private readonly SsisPackageNaming _naming;
    private readonly SsisTaskGraphParser _parser;
    private readonly SsisTaskBodyEditor _bodyEditor = new();

    public SsisExecutePackageGraphLinker(SsisPackageNaming naming)
    {
        _naming = naming;
        _parser = new SsisTaskGraphParser(naming);
    }

    /// <summary>
    /// Links the calls of one project's converted packages.
    /// </summary>
    /// <remarks>
    /// <paramref name="sqlByPath"/> maps each converted file to its content; <paramref name="executeTargetToRoot"/> maps the
    /// key of an executed package to the key of its converted task. <paramref name="emittedPaths"/> are the files written by
    /// this conversion: a task of another file that is not linked here may not keep waiting for one of their tasks.
    /// <paramref name="precedence"/> orders the packages one task executes.
    /// </remarks>
    public Result<SsisExecutePackageLinks> Link(
        IReadOnlyDictionary<string, string> sqlByPath,
        IReadOnlyDictionary<string, string> executeTargetToRoot,
        IReadOnlySet<string>? emittedPaths = null,
        SsisExecutePackagePrecedence? precedence = null)
    {
        ArgumentNullException.ThrowIfNull(sqlByPath);
        ArgumentNullException.ThrowIfNull(executeTargetToRoot);

        // A parse failure is an error only when some file carries the Execute Package marker or
        // files were emitted. Otherwise nothing could need linking, and the input comes back
        // unchanged with no reports.
        var parsingCanFail = sqlByPath.Values.Any(text => text.Contains(AsyncExecutePackageMarker, StringComparison.Ordinal))
            || emittedPaths is { Count: > 0 };
        var parsed = new List<SsisTaskGraphFile>();
        // Files are parsed in ordinal path order, so task order, plan order and the first of
        // several reports are the same on every run.
        foreach (var (path, text) in sqlByPath.OrderBy(pair => pair.Key, StringComparer.Ordinal))
        {
            if (!_parser.Parse(path, text).TryRead(out var file, out var parseError))
            {
                return parsingCanFail
                    ? Result<SsisExecutePackageLinks>.Failure(parseError)
                    : Result<SsisExecutePackageLinks>.Success(new SsisExecutePackageLinks(sqlByPath, Array.Empty<SsisUnlinkedExecutePackage>()));
            }

            parsed.Add(file);
        }

        var graph = new TaskGraph();
        foreach (var file in parsed)
        {
            foreach (var task in file.Tasks)
            {
                graph.Add(task, file.Path);
            }
        }

        var unlinked = new List<SsisUnlinkedExecutePackage>();
        var linkedChildren = new List<SsisTaskNode>();
        // Every plan is built from the graph before any edit is made. Each plan is then written in
        // its own edit, so a refused plan is rolled back without undoing plans already committed.
        foreach (var plan in Plan(graph, executeTargetToRoot, precedence ?? SsisExecutePackagePrecedence.None, unlinked))
        {
            graph.BeginEdit();
            // Attach can change CONFIG, bodies and waits before it finds a reason to refuse.
            // RollBackEdit must undo all of those, not only the waits.
            var error = Attach(plan, graph);
            if (error != null)
            {
                graph.RollBackEdit();
                unlinked.Add(new SsisUnlinkedExecutePackage(plan.Parent.QualifiedName, error));
                continue;
            }

            graph.CommitEdit();
            // Only committed children count as linked. Children of rolled back plans stay subject
            // to the detached check below.
            linkedChildren.AddRange(plan.Children);
        }

        // This runs after every plan, so a task counts as detached only if no plan in this run
        // relinked it.
        if (FindDetachedChild(graph, emittedPaths ?? new HashSet<string>(), linkedChildren) is { } detached)
        {
            return Result<SsisExecutePackageLinks>.Failure(LinkError(detached));
        }

        // Files that were not changed keep their original text. Only dirty files are rendered
        // again.
        var changed = new Dictionary<string, string>(sqlByPath, StringComparer.Ordinal);
        foreach (var file in parsed.Where(file => file.Dirty))
        {
            changed[file.Path] = file.Render();
        }

        return Result<SsisExecutePackageLinks>.Success(new SsisExecutePackageLinks(changed, unlinked));
    }

    /// <summary>
    /// The error when a task outside the emitted files, not linked in this run, waits for a task of an emitted file; null
    /// when there is none.
    /// </summary>
    private static string? FindDetachedChild(
        TaskGraph graph,
        IReadOnlySet<string> emittedPaths,
        IEnumerable<SsisTaskNode> linkedChildren)
    {
        // Tasks are matched by identity, not by value, so two nodes with equal content in
        // different files are never taken for one another.
        var linked = linkedChildren.ToHashSet(ReferenceEqualityComparer.Instance);
        foreach (var child in graph.Tasks.Where(task => !emittedPaths.Contains(graph.PathOf(task)) && !linked.Contains(task)))
        {
            foreach (var predecessor in child.After)
            {
                // A predecessor key with no single task in the graph is ignored here.
                if (graph.Find(predecessor.Key) is { } parent && emittedPaths.Contains(graph.PathOf(parent)))
                {
                    return $"Task '{child.QualifiedName}' waits for task '{parent.QualifiedName}', which was converted again "
                         + "without the package of that task. Convert both packages together so the wait is linked again.";
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Builds the links of every parent that can be written, and reports the ones that cannot.
    /// </summary>
    private List<ParentPlan> Plan(
        TaskGraph graph,
        IReadOnlyDictionary<string, string> executeTargetToRoot,
        SsisExecutePackagePrecedence precedence,
        List<SsisUnlinkedExecutePackage> unlinked)
    {
        var candidates = new List<ParentPlan>();
        var callers = new Dictionary<SsisTaskNode, List<SsisTaskNode>>(ReferenceEqualityComparer.Instance);
        // Callers are collected for every task before any candidate is checked. This lets
        // CheckChild see every task that executes a child, including tasks that end up reported
        // instead of planned.
        foreach (var task in graph.Tasks)
        {
            // Non-editable tasks that call a converted package still register as callers. A child
            // executed by both one of them and an editable task is therefore refused in
            // CheckChild.
            if (UneditableCallToConvertedPackage(task, graph, executeTargetToRoot) is { } uneditable)
            {
                // The call talks about a converted package but its task is not written on its own lines, so it cannot be
                // turned into the wait: report it instead of leaving the unlinked call without any other explanation.
                foreach (var child in uneditable.Children)
                {
                    AddCaller(callers, child, task);
                }

                unlinked.Add(new SsisUnlinkedExecutePackage(
                    task.QualifiedName,
                    $"Task '{task.QualifiedName}' calls package '{uneditable.PackageName}' without waiting, but it is not written as CREATE TASK, header, AS, body on their own lines, so the call cannot be replaced by a wait."));
                continue;
            }

            var executes = FindAsyncExecutes(task);
            if (executes.Count == 0)
            {
                continue;
            }

            var children = new List<SsisTaskNode>();
            var unresolved = new List<string>();

            string? issue = null;
            foreach (var execute in executes)
            {
                // A target with no mapping is looked up under its own key.
                var target = executeTargetToRoot.GetValueOrDefault(execute.TargetKey, execute.TargetKey);
                if (graph.IsAmbiguous(target))
                {
                    // The ??= keeps the first issue found. Later calls are still scanned so their
                    // children get registered as callers.
                    issue ??= $"Task name '{target}' is declared more than once, so Execute Package cannot be attached.";
                    continue;
                }

                if (graph.Find(target) is { } child)
                {
                    children.Add(child);
                    AddCaller(callers, child, task);
                    // The child is kept even when its call carries other markers, so it still
                    // counts as called by this task.
                    issue ??= UnresolvedIssueOnCall(task, execute);
                    continue;
                }

                // This is a target that names no converted task. On its own it is left alone
                // without a report, as the next check shows.
                unresolved.Add(execute.TargetKey);
            }

            // Tasks whose marked calls all reach unconverted targets are neither linked nor
            // reported.
            if (issue == null && children.Count == 0)
            {
                continue;
            }

            if (issue == null && unresolved.Count > 0)
            {
                issue = $"Task '{task.QualifiedName}' executes both a converted package and an unresolved target ({string.Join(", ", unresolved)}).";
            }

            if (issue == null && graph.IsAmbiguous(task.Key))
            {
                issue = $"Task name '{task.Key}' is declared more than once, so Execute Package cannot be attached.";
            }

            // One package executed twice would need two places in one graph, so the whole task is
            // refused.
            if (issue == null && children.Distinct().Count() != children.Count)
            {
                issue = $"Task '{task.QualifiedName}' executes the same package more than once.";
            }

            if (issue != null)
            {
                unlinked.Add(new SsisUnlinkedExecutePackage(task.QualifiedName, issue));
                continue;
            }

            var order = ChildOrder(task, children, graph, precedence);
            var predecessors = order.Predecessors;
            // A null order means the recorded precedence refused the children. Refusal carries the
            // reason.
            if (predecessors == null)
            {
                unlinked.Add(new SsisUnlinkedExecutePackage(task.QualifiedName, order.Refusal ?? string.Empty));
                continue;
            }

            candidates.Add(new ParentPlan(task, children, executes, predecessors));
        }

        // A candidate is left standalone when one of its children cannot wait under it, for instance because another task
        // also executes that child.
        var planned = new List<ParentPlan>();
        // Candidates are checked only after all callers are known, because a later task may also
        // execute the same child.
        foreach (var candidate in candidates)
        {
            var refused = candidate.Children
                .Select(child => CheckChild(candidate.Parent, child, candidate.Children, callers, graph))
                .FirstOrDefault(childError => childError != null);
            if (refused != null)
            {
                unlinked.Add(new SsisUnlinkedExecutePackage(candidate.Parent.QualifiedName, refused));
                continue;
            }

            planned.Add(candidate);
        }

        return planned;
    }

    /// <summary>
    /// The order of the children of one parent: the precedence recorded for the package when exactly one package task of
    /// the parent's file has one, otherwise each child waits for the one before it.
    /// </summary>
    private static SsisChildOrder ChildOrder(
        SsisTaskNode parent,
        IReadOnlyList<SsisTaskNode> children,
        TaskGraph graph,
        SsisExecutePackagePrecedence precedence)
    {
        // The default chain makes each child wait for the one before it. For three children the
        // result is [], [0], [1], so child 0 waits for the parent.
        var graphOrder = SsisChildOrder.Known(children
            .Select((_, index) => (IReadOnlyList<int>)(index == 0 ? Array.Empty<int>() : new[] { index - 1 }))
            .ToList());
        // With fewer than two children there is no order to choose.
        if (children.Count < 2)
        {
            return graphOrder;
        }

        var path = graph.PathOf(parent);
        var distributors = graph.Tasks
            .Where(task => graph.PathOf(task) == path && precedence.IsPackage(task.Key))
            .Select(task => task.Key)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        // Recorded precedence is used only when exactly one package key of the parent's file has
        // one. Zero keys or several keys fall back to the chain.
        if (distributors.Count != 1)
        {
            return graphOrder;
        }

        var programOrder = precedence.Order(
            distributors[0],
            children.Select(child => child.Key).ToList());
        // Precedence that neither orders nor refuses the children leaves the chain in place.
        if (programOrder.Refusal != null || programOrder.Predecessors != null)
        {
            return programOrder;
        }

        return graphOrder;
    }

    /// <summary>
    /// The issue for one call whose lines carry other markers than the Execute Package ones, which waiting for the child
    /// graph does not resolve; null when there are none.
    /// </summary>
    private static string? UnresolvedIssueOnCall(SsisTaskNode parent, ExecuteSite execute)
    {
        // FirstLine to LastLine is inclusive. FirstLine 4 and LastLine 5 scan lines 4 and 5, which
        // covers a marker written on the line before the call.
        var markers = Enumerable.Range(execute.FirstLine, execute.LastLine - execute.FirstLine + 1)
            .SelectMany(index => EwiCodeRegex.Matches(parent.BodyLines[index]).Select(match => match.Value))
            .Where(code => code != AsyncExecutePackageMarker && code != ExternalPackageMarker)
            .Distinct(StringComparer.Ordinal)
            .ToList();
        return markers.Count == 0 ? null : $"Task '{parent.QualifiedName}' marks its call to package task '{execute.TargetKey}' with {string.Join(", ", markers)}, "
                             + "which waiting for the child graph does not resolve, so the call is kept with its markers.";
    }

    private static void AddCaller(
        Dictionary<SsisTaskNode, List<SsisTaskNode>> callers,
        SsisTaskNode child,
        SsisTaskNode parent)
    {
        // Each parent is listed once per child, so Count > 1 in CheckChild means two distinct
        // callers.
        if (!callers.TryGetValue(child, out var parents))
        {
            parents = new List<SsisTaskNode>();
            callers[child] = parents;
        }

        if (!parents.Contains(parent))
        {
            parents.Add(parent);
        }
    }

    /// <summary>
    /// The call of a task that carries the Execute Package marker but is not written on its own lines: the name of the first
    /// package it executes that resolves to a converted node, and every such node.
    /// </summary>
    private (string PackageName, List<SsisTaskNode> Children)? UneditableCallToConvertedPackage(
        SsisTaskNode task,
        TaskGraph graph,
        IReadOnlyDictionary<string, string> executeTargetToRoot)
    {
        // Editable tasks are handled by FindAsyncExecutes. This covers only the non-editable ones
        // that carry the marker.
        if (task.Editable || !task.OriginalText.Contains(AsyncExecutePackageMarker, StringComparison.Ordinal))
        {
            return null;
        }

        string? packageName = null;
        var children = new List<SsisTaskNode>();
        foreach (Match execute in ExecuteTaskRegex.Matches(task.OriginalText))
        {
            // The name is turned into a key the same way as in FindAsyncExecutes, so both paths
            // resolve the same target.
            var key = _naming.TaskKey(execute.Groups["name"].Value);
            if (graph.Find(executeTargetToRoot.GetValueOrDefault(key, key)) is { } child)
            {
                packageName ??= execute.Groups["name"].Value;
                children.Add(child);
            }
        }

        return packageName == null ? null : (packageName, children);
    }

    /// <summary>
    /// The reason one child cannot wait under this parent; null when it can.
    /// </summary>
    private static string? CheckChild(
        SsisTaskNode parent,
        SsisTaskNode child,
        IReadOnlyList<SsisTaskNode> children,
        Dictionary<SsisTaskNode, List<SsisTaskNode>> callers,
        TaskGraph graph)
    {
        if (ReferenceEquals(child, parent))
        {
            return $"Task '{parent.QualifiedName}' executes itself.";
        }

        // Every child of a candidate was registered through AddCaller in Plan, so the key is
        // always present.
        var callerList = callers[child];
        if (callerList is { Count: > 1 })
        {
            return $"Package task '{child.QualifiedName}' is executed by both '{callerList[0].QualifiedName}' and '{callerList[1].QualifiedName}'; "
                 + "a Snowflake task graph can attach it under one of them only.";
        }

        var attached = IsAttached(parent, child, children, graph);
        // A child that already waits for something is accepted only when those waits are the ones
        // linking would write.
        if (child.After.Count > 0 && !attached)
        {
            return $"Package task '{child.QualifiedName}' already belongs to a graph, so it cannot wait under '{parent.QualifiedName}'.";
        }

        // A non-editable parent can never be edited. A non-editable child is accepted only when it
        // already waits correctly and has no CONFIG to move, because nothing in it would change.
        if (!parent.Editable || (!child.Editable && (!attached || child.HasConfig)))
        {
            var offender = parent.Editable ? child : parent;
            return $"Task '{offender.QualifiedName}' is not written as CREATE TASK, header, AS, body on their own lines, so it cannot be linked.";
        }

        // Tasks of one graph must share database and schema. A name without qualifiers is not
        // compared.
        return SharedGraphMismatch(parent.QualifiedName, child.QualifiedName);
    }

    /// <summary>
    /// Moves the CONFIG of a child into the tasks of its file reached from it that read it; the reason it cannot, or null.
    /// </summary>
    private static string? MoveConfigIntoTasks(SsisTaskNode parent, SsisTaskNode child, TaskGraph graph)
    {
        if (!child.HasConfig)
        {
            return null;
        }

        // The raw CONFIG text and where it was read from come back together, so RemoveConfig can
        // later drop exactly those header lines.
        if (!child.TryReadConfig(out var raw, out var configReads))
        {
            return $"Package task '{child.QualifiedName}' sets CONFIG with a literal that does not close, so its values cannot "
                 + $"move into its tasks when it waits under '{parent.QualifiedName}'.";
        }

        if (SsisTaskGraphConfig.Parse(raw, out var keys) is { } issue)
        {
            return $"The CONFIG of package task '{child.QualifiedName}' {issue}, so its values cannot move into its tasks "
                 + $"when it waits under '{parent.QualifiedName}'.";
        }

        var path = graph.PathOf(child);
        var readers = new List<SsisTaskNode>();
        // Only tasks reached from the child in its own file are rewritten. Readers in other files
        // are not looked at.
        foreach (var reader in graph.Reachable(child).Where(task => graph.PathOf(task) == path))
        {
            // Non-editable tasks are searched in their full text, because their body lines are not
            // split out.
            var lines = reader.Editable ? reader.BodyLines : new List<string> { reader.OriginalText };
            var reads = lines.SelectMany(SsisTaskGraphConfig.Reads).ToList();
            // A single read with a computed or missing key refuses the move, since its key could
            // be any CONFIG entry.
            if (reads.Any(read => read.Key == null || !read.Literal))
            {
                return $"Task '{reader.QualifiedName}' calls SYSTEM$GET_TASK_GRAPH_CONFIG without one literal key, so it cannot keep "
                     + $"reading the CONFIG of package task '{child.QualifiedName}' once that task waits under '{parent.QualifiedName}'.";
            }

            // Readers that use none of this CONFIG's keys are left as they are.
            if (!reads.Any(read => read.Key is { } key && keys.ContainsKey(key)))
            {
                continue;
            }

            if (!reader.Editable)
            {
                return $"Task '{reader.QualifiedName}' reads the CONFIG of package task '{child.QualifiedName}' but is not written as "
                     + $"CREATE TASK, header, AS, body on their own lines, so it cannot keep reading it once that task waits under '{parent.QualifiedName}'.";
            }

            readers.Add(reader);
        }

        // Bodies are inlined only after every reader has passed. This avoids a partial rewrite
        // before a refusal, although the edit would roll it back anyway.
        foreach (var reader in readers)
        {
            graph.SetBody(reader, reader.BodyLines.Select(line => SsisTaskGraphConfig.Inline(line, keys)).ToList());
        }

        // CONFIG is removed only after its values have moved into every reader that needs them.
        graph.RemoveConfig(child, configReads);
        return null;
    }

    /// <summary>
    /// Whether the child already waits only for the parent, or for tasks reached from its siblings in this call.
    /// </summary>
    private static bool IsAttached(SsisTaskNode parent, SsisTaskNode child, IReadOnlyList<SsisTaskNode> children, TaskGraph graph) =>
        child.After.Count > 0 &&
        child.After.All(reference => SameTask(reference, parent) ||
            (graph.Find(reference.Key) is { } task && children.Any(sibling =>
                !ReferenceEquals(sibling, child) && graph.Reaches(sibling, task))));

    /// <summary>
    /// Keys are compared ignoring case, the same way TaskGraph indexes them.
    /// </summary>
    private static bool SameTask(SsisTaskReference reference, SsisTaskNode task) =>
        string.Equals(reference.Key, task.Key, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The reason the plan cannot be written after all (another task follows the parent without being movable, a wait
    /// would cycle the graph, or CONFIG could not move into the tasks that read it), or null.
    /// </summary>
    private string? Attach(ParentPlan plan, TaskGraph graph)
    {
        var children = plan.Children.ToHashSet();

        // This is checked before any edit. Every task that followed the parent must be rewritten
        // to wait for the children's leaves, and non-editable ones cannot be.
        var inline = graph.Successors(plan.Parent).FirstOrDefault(task => !children.Contains(task) && !task.Editable);
        if (inline != null)
        {
            return $"Task '{inline.QualifiedName}' follows '{plan.Parent.QualifiedName}' but is not written as CREATE TASK, "
                 + "header, AS, body on their own lines, so it cannot be moved after the child package.";
        }

        for (var index = 0; index < plan.Children.Count; index++)
        {
            var child = plan.Children[index];
            if (MoveConfigIntoTasks(plan.Parent, child, graph) is { } configIssue)
            {
                return configIssue;
            }

            // A child with no predecessor index waits for the parent. Otherwise it waits for the
            // own leaves of the earlier children. With Predecessors[2] = [0, 1], child 2 waits for
            // the own leaves of children 0 and 1, without duplicates.
            var predecessors = plan.Predecessors[index].Count == 0
                ? new List<SsisTaskNode> { plan.Parent }
                : plan.Predecessors[index].SelectMany(before => OwnLeaves(plan.Children[before], children, graph)).Distinct().ToList();
            // Waits that already match are not written again, so the task is not marked dirty and
            // its text is kept.
            if (!SameTasks(child.After, predecessors))
            {
                if (!child.Editable)
                {
                    return $"Task '{child.QualifiedName}' is not written as CREATE TASK, header, AS, body on their own lines, "
                         + $"so it cannot be moved to wait under '{plan.Parent.QualifiedName}'.";
                }

                graph.SetAfter(child, predecessors.Select(Reference).ToList());
            }
        }

        // The cycle check runs after the new waits are set, because only then can a child reach
        // back to the parent. A cycle is undone by the caller's rollback.
        if (plan.Children.FirstOrDefault(child => graph.Reaches(child, plan.Parent)) is { } cycled)
        {
            return $"Waiting for '{cycled.QualifiedName}' from '{plan.Parent.QualifiedName}' would cycle the task graph.";
        }

        // Every task that waited for the parent now waits for the leaves of the children no other child waits for.
        var awaited = plan.Predecessors.SelectMany(before => before).ToHashSet();
        // Leaves are taken over everything reachable, so a child whose graph continues into other
        // tasks hands over the final tasks of that graph.
        var finalLeaves = plan.Children.Where((_, index) => !awaited.Contains(index)).SelectMany(graph.Leaves).Distinct().ToList();
        // Successors are rewritten before the calls are removed. Both count as part of the same
        // edit and roll back together.
        RewriteSuccessors(plan, children, finalLeaves, graph);

        RemoveExecutes(plan.Parent, plan.Executes, graph);
        return null;
    }

    /// <summary>
    /// The tasks reached from a child, without entering another child, that every successor of leads into a child.
    /// </summary>
    private static List<SsisTaskNode> OwnLeaves(SsisTaskNode child, HashSet<SsisTaskNode> children, TaskGraph graph) =>
        graph.Reachable(child, task => !children.Contains(task))
            .Where(task => graph.Successors(task).All(children.Contains))
            .ToList();

    /// <summary>
    /// Order and case do not matter. The same keys in any order count as the same waits.
    /// </summary>
    private static bool SameTasks(IReadOnlyList<SsisTaskReference> references, IReadOnlyList<SsisTaskNode> tasks) =>
        references.Select(reference => reference.Key).ToHashSet(StringComparer.OrdinalIgnoreCase)
            .SetEquals(tasks.Select(task => task.Key));

    private static void RewriteSuccessors(
        ParentPlan plan,
        HashSet<SsisTaskNode> children,
        IReadOnlyList<SsisTaskNode> finalLeaves,
        TaskGraph graph)
    {
        // The list is copied because SetAfter changes the successor lists that Successors returns.
        foreach (var task in graph.Successors(plan.Parent).Where(successor => !children.Contains(successor)).ToList())
        {
            // Only the reference to the parent is replaced by the leaves. Other waits are kept in
            // their place.
            graph.SetAfter(task,
                task.After.SelectMany(predecessor =>
                    string.Equals(predecessor.Key, plan.Parent.Key, StringComparison.OrdinalIgnoreCase)
                        ? finalLeaves.Select(Reference)
                        : new[] { predecessor }).DistinctBy(reference => reference.Key, StringComparer.OrdinalIgnoreCase).ToList());
        }
    }

    /// <summary>
    /// The Execute Package calls of a task's body that carry the marker on their own line or on the line before.
    /// </summary>
    private List<ExecuteSite> FindAsyncExecutes(SsisTaskNode parent)
    {
        var executes = new List<ExecuteSite>();
        var lines = parent.BodyLines;
        for (var index = 0; index < lines.Count; index++)
        {
            var match = ExecuteTaskRegex.Match(lines[index]);
            if (!match.Success)
            {
                continue;
            }

            // A marker on the call's line makes the site that line alone. A marker on the previous
            // non-empty line makes the site start there, so the marker comment is removed with the
            // call.
            var marked = lines[index].Contains(AsyncExecutePackageMarker, StringComparison.Ordinal);
            var firstLine = marked ? index : PreviousNonEmpty(lines, index);
            // Calls with no marker on either line stay in the body and are never linked.
            if (marked || (firstLine >= 0 && lines[firstLine].Contains(AsyncExecutePackageMarker, StringComparison.Ordinal)
                && !ExecuteTaskRegex.IsMatch(lines[firstLine])))
            {
                executes.Add(new ExecuteSite(_naming.TaskKey(match.Groups["name"].Value), firstLine, index));
            }
        }

        return executes;
    }

    private static int PreviousNonEmpty(IReadOnlyList<string> lines, int index)
    {
        for (var previous = index - 1; previous >= 0; previous--)
        {
            if (!string.IsNullOrWhiteSpace(lines[previous]))
            {
                return previous;
            }
        }

        // -1 when every earlier line is blank. The marker test then fails without indexing.
        return -1;
    }

    private void RemoveExecutes(SsisTaskNode parent, IReadOnlyList<ExecuteSite> executes, TaskGraph graph)
    {
        // The lines are gathered first and removed in one pass, so removing earlier sites does not
        // shift the indexes of later ones.
        var removed = new HashSet<int>();
        foreach (var execute in executes)
        {
            for (var line = execute.FirstLine; line <= execute.LastLine; line++)
            {
                removed.Add(line);
            }
        }

        graph.SetBody(parent, _bodyEditor.RemoveLines(parent.BodyLines, removed));
    }

    private static string? SharedGraphMismatch(string leftName, string rightName)
    {
        var left = Qualifiers(leftName);
        var right = Qualifiers(rightName);
        if (left.Database != null && right.Database != null
            && !string.Equals(left.Database, right.Database, StringComparison.OrdinalIgnoreCase))
        {
            return $"Task '{leftName}' and task '{rightName}' are in different databases, so they cannot share one task graph.";
        }

        if (left.Schema != null && right.Schema != null
            && !string.Equals(left.Schema, right.Schema, StringComparison.OrdinalIgnoreCase))
        {
            return $"Task '{leftName}' and task '{rightName}' are in different schemas, so they cannot share one task graph.";
        }

        return null;
    }

    private static (string? Database, string? Schema) Qualifiers(string qualified)
    {
        var segments = EtlDuplicateTaskGuard.IdentifierSegmentValues(qualified).ToList();
        // From the end, three or more segments give database, schema and name, and two segments
        // give schema and name. One segment gives no qualifiers.
        return segments.Count switch
        {
            >= 3 => (segments[^3], segments[^2]),
            2 => (null, segments[0]),
            _ => (null, null),
        };
    }

    private static SsisTaskReference Reference(SsisTaskNode task) => new(task.QualifiedName, task.Key);

    private static Error LinkError(string error) => SsisExecutePackageLinkError.Create(error);

    private readonly record struct ExecuteSite(string TargetKey, int FirstLine, int LastLine);

    private sealed record ParentPlan(
        SsisTaskNode Parent,
        List<SsisTaskNode> Children,
        List<ExecuteSite> Executes,
        IReadOnlyList<IReadOnlyList<int>> Predecessors);

    private sealed class TaskGraph
    {
        private readonly Dictionary<string, SsisTaskNode> _byKey = new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _ambiguousKeys = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<SsisTaskNode>> _successorsByKey = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<SsisTaskNode, string> _pathByTask = new(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// Null outside an edit. Touch then records nothing, and changes cannot be rolled back.
        /// </summary>
        private Dictionary<SsisTaskNode, SsisTaskNode.State>? _edit;

        public List<SsisTaskNode> Tasks { get; } = new();

        public void BeginEdit()
        {
            _edit = new Dictionary<SsisTaskNode, SsisTaskNode.State>(ReferenceEqualityComparer.Instance);
        }

        public void CommitEdit()
        {
            _edit = null;
        }

        public void RollBackEdit()
        {
            // Waits are restored through SetAfter first so the successor index is rebuilt. Restore
            // then puts back the rest of the captured state.
            var edits = _edit ?? new Dictionary<SsisTaskNode, SsisTaskNode.State>();
            _edit = null;
            foreach (var (task, state) in edits)
            {
                SetAfter(task, state.After.ToList());
                task.Restore(state);
            }
        }

        public void SetBody(SsisTaskNode task, List<string> lines)
        {
            Touch(task);
            task.BodyLines = lines;
            task.Dirty = true;
        }

        public void RemoveConfig(SsisTaskNode task, List<string> headerWithoutConfig)
        {
            Touch(task);
            task.RemoveConfig(headerWithoutConfig);
        }

        public void Add(SsisTaskNode task, string path)
        {
            // The first task with a key stays findable. Later duplicates only flag the key as
            // ambiguous, and Plan refuses to link through it.
            if (!_byKey.TryAdd(task.Key, task))
            {
                _ambiguousKeys.Add(task.Key);
            }

            // Duplicates are still kept in Tasks and in the path map, so they are parsed, rendered
            // and checked like any other task.
            _pathByTask[task] = path;
            Tasks.Add(task);
            foreach (var predecessor in task.After)
            {
                // The successor index is keyed by predecessor key. It may hold keys of tasks that
                // are not in the graph, and those keys are never reached from a task.
                SuccessorList(predecessor.Key).Add(task);
            }
        }

        public bool IsAmbiguous(string key) => _ambiguousKeys.Contains(key);

        public SsisTaskNode? Find(string key) => _byKey.GetValueOrDefault(key);

        public string PathOf(SsisTaskNode task) => _pathByTask[task];

        /// <summary>
        /// A fresh empty list is returned when a task has no successors, so callers cannot change
        /// the index through it.
        /// </summary>
        public IReadOnlyList<SsisTaskNode> Successors(SsisTaskNode task) =>
            _successorsByKey.GetValueOrDefault(task.Key) ?? new List<SsisTaskNode>();

        /// <summary>
        /// The old waits are unindexed before the new ones are indexed. Calling this with the
        /// current waits leaves the index unchanged.
        /// </summary>
        public void SetAfter(SsisTaskNode task, List<SsisTaskReference> after)
        {
            Touch(task);
            foreach (var predecessor in task.After)
            {
                SuccessorList(predecessor.Key).Remove(task);
            }

            task.After = after;
            task.Dirty = true;
            foreach (var predecessor in after)
            {
                SuccessorList(predecessor.Key).Add(task);
            }
        }

        public IReadOnlyList<SsisTaskNode> Leaves(SsisTaskNode root) =>
            Reachable(root).Where(task => Successors(task).Count == 0).ToList();

        public bool Reaches(SsisTaskNode from, SsisTaskNode target) => Reachable(from).Contains(target);

        public List<SsisTaskNode> Reachable(SsisTaskNode root) => Reachable(root, _ => true);

        public List<SsisTaskNode> Reachable(SsisTaskNode root, Func<SsisTaskNode, bool> enter)
        {
            // This is a breadth-first walk that includes the root. The enter filter applies only
            // to successors, never to the root.
            var reached = new List<SsisTaskNode> { root };
            var seen = new HashSet<SsisTaskNode>(ReferenceEqualityComparer.Instance) { root };
            for (var index = 0; index < reached.Count; index++)
            {
                foreach (var successor in Successors(reached[index]))
                {
                    if (enter(successor) && seen.Add(successor))
                    {
                        reached.Add(successor);
                    }
                }
            }

            return reached;
        }

        private void Touch(SsisTaskNode task)
        {
            // Only the first capture within an edit is kept, so rollback returns to the state
            // before the edit began.
            if (_edit != null && !_edit.ContainsKey(task))
            {
                _edit[task] = task.Capture();
            }
        }

        private List<SsisTaskNode> SuccessorList(string key)
        {
            if (!_successorsByKey.TryGetValue(key, out var successors))
            {
                successors = new List<SsisTaskNode>();
                _successorsByKey[key] = successors;
            }

            return successors;
        }
    }
}
