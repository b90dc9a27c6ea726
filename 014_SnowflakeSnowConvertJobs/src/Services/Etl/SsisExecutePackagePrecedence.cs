using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Gives each Execute Package task its position in the SSIS package's control-flow order.
/// </summary>
/// <remarks>
/// An Execute Package task says which package it runs, not when that package runs relative to
/// the other ones. That order is held in the <c>DTS:PrecedenceConstraint</c> elements of the
/// outer package, so that is what is read here.
///
/// A constraint that cannot be followed makes the order refused rather than guessed, because a
/// chain that is missing or reversed still migrates and is still wrong once it runs.
/// </remarks>
internal sealed class SsisExecutePackagePrecedence
{
    private const string ExecutableElement = "Executable";
    private const string EventHandlerElement = "EventHandler";
    private const string PrecedenceConstraintElement = "PrecedenceConstraint";
    private const string ConnectionManagerElement = "ConnectionManager";
    private const string ExecutePackageTaskElement = "ExecutePackageTask";
    private const string ExecutePackageTaskType = "Microsoft.ExecutePackageTask";
    private const string LegacyExecutePackageTaskTypePrefix = "SSIS.ExecutePackageTask";

    /// <summary>The precedence value Integration Services writes for 'on success'.</summary>
    private const string SuccessValue = "0";

    private readonly IReadOnlyDictionary<string, Package?> packages;

    private SsisExecutePackagePrecedence(IReadOnlyDictionary<string, Package?> packages)
    {
        this.packages = packages;
    }

    /// <summary>An empty order, which leads everything to be treated as having none.</summary>
    public static readonly SsisExecutePackagePrecedence None =
        new(new Dictionary<string, Package?>());

    public static SsisExecutePackagePrecedence Read(
        IEnumerable<KeyValuePair<string, string>> dtsxByFileName,
        SsisPackageNaming naming)
    {
        var packages = new Dictionary<string, Package?>(StringComparer.OrdinalIgnoreCase);

        foreach (var (fileName, content) in dtsxByFileName)
        {
            var key = naming.Key(Path.GetFileName(fileName));
            // A file name the naming gives no key for is skipped, and so it is never reported by
            // IsPackage.
            if (key.Length == 0)
            {
                continue;
            }

            // Two packages with the same name cannot be told apart afterwards, so neither is.
            packages[key] = packages.ContainsKey(key) ? null : Package.Parse(content, naming);
        }

        return new SsisExecutePackagePrecedence(packages);
    }

    /// <summary>Whether a <c>.dtsx</c> for this package was part of the export at all.</summary>
    public bool IsPackage(string packageKey)
    {
        return packages.ContainsKey(packageKey);
    }

    /// <summary>
    /// The order the children of a package run in, as the directly-preceding children for each
    /// one, or <see cref="SsisChildOrder.Unknown"/> when that order cannot be told.
    /// </summary>
    public SsisChildOrder Order(string packageKey, IReadOnlyList<string> childKeys)
    {
        // A package that was never exported, failed to parse, or shared its name with another
        // export ends up here.
        if (!packages.TryGetValue(packageKey, out var package) || package is null)
        {
            return SsisChildOrder.Unknown;
        }

        var tasks = new List<Node>();
        foreach (var childKey in childKeys)
        {
            var matches = package.Nodes.Where(
                node => string.Equals(node.ChildPackageKey, childKey, StringComparison.OrdinalIgnoreCase)
            ).ToList();
            // Zero matches means a child key the package has no resolvable task for. Two or more
            // means one child is run from several places. Either way one order cannot be told.
            if (matches.Count != 1)
            {
                // An Execute Package task with no resolvable package target, or two for one
                // target, is a shape this has no order to give.
                return SsisChildOrder.Unknown;
            }

            tasks.Add(matches[0]);
        }

        if (tasks.Count < 2)
        {
            // Nothing to order, so nothing was read from the package either.
            return SsisChildOrder.Known(tasks.Select(_ => (IReadOnlyList<int>)Array.Empty<int>()).ToList());
        }

        // Execute Package tasks may sit in different containers of the outer package and still
        // be ordered through constraints between those containers, so it is the common ancestor
        // of all of them whose constraints are read.
        var root = CommonAncestor(tasks);
        if (root is null)
        {
            return SsisChildOrder.Unknown;
        }

        var scope = new Scope(package, root);
        var refusal = scope.Refusal(tasks);
        if (refusal is not null)
        {
            return SsisChildOrder.Refused($"In package '{packageKey}', {refusal}");
        }

        var before = new List<IReadOnlyList<int>>();
        for (var index = 0; index < tasks.Count; index++)
        {
            // The indexes are positions in childKeys, so each entry of the result lines up with
            // the child key passed in at the same index.
            var between = Enumerable.Range(0, tasks.Count)
                .Where(other => other != index && scope.Follows(tasks[other], tasks[index]))
                .ToList();
            // Keeps only the direct predecessors by dropping any earlier task that some other
            // earlier task already follows. With A before B before C, C's earlier tasks are A and
            // B; A is dropped because B follows A, so C's list is just B.
            before.Add(between.Where(other => !between.Any(
                third => third != other && scope.Follows(tasks[other], tasks[third]))).ToList());
        }

        return SsisChildOrder.Known(before);
    }

    private static Node? CommonAncestor(IReadOnlyList<Node> nodes)
    {
        // Ancestors starts at the node itself and goes outward, so after the filtering the first
        // remaining entry is the nearest ancestor the tasks share.
        var ancestors = nodes[0].Ancestors().ToList();
        foreach (var node in nodes.Skip(1))
        {
            var theirs = node.Ancestors().ToHashSet();
            ancestors = ancestors.Where(theirs.Contains).ToList();
        }

        // This is null when the tasks share no ancestor, which can happen when the package root
        // had no refId and so the tree has several tops.
        return ancestors.FirstOrDefault();
    }

    /// <summary>
    /// The reading of one package's control flow: its executables as positions in it, and the
    /// constraints between those positions.
    /// </summary>
    private sealed class Package
    {
        private Package(List<Node> nodes, List<Constraint> constraints)
        {
            Nodes = nodes;
            Constraints = constraints;
        }

        public List<Node> Nodes { get; }
        public List<Constraint> Constraints { get; }

        /// <summary>Null when the document is not a package a reference could point at.</summary>
        public static Package? Parse(string document, SsisPackageNaming naming)
        {
            XDocument parsed;
            try
            {
                parsed = XDocument.Parse(document);
            }
            catch (XmlException)
            {
                return null;
            }

            var root = parsed.Root;
            if (root is null)
            {
                return null;
            }

            var managers = parsed.Descendants().Where(element => element.Name.LocalName == ConnectionManagerElement).ToList();
            var nodes = new List<Node>();
            // If a refId repeats, constraints resolve to the first executable with it, because
            // TryAdd keeps the first one.
            var byRefId = new Dictionary<string, Node>(StringComparer.Ordinal);
            var constraintElements = new List<XElement>();

            Node? parent = null;
            var refId = Attribute(root, "refId");
            if (refId is not null)
            {
                parent = new Node(refId, null, null);
                nodes.Add(parent);
                byRefId.TryAdd(refId, parent);
            }

            Visit(root, parent, nodes, byRefId, constraintElements, managers, naming);

            var constraints = new List<Constraint>();
            foreach (var element in constraintElements)
            {
                var fromRefId = Attribute(element, "From");
                var toRefId = Attribute(element, "To");
                // One unresolvable constraint anywhere in the document rejects the whole package,
                // not just that constraint.
                if (fromRefId is null || !byRefId.TryGetValue(fromRefId, out var from) ||
                    toRefId is null || !byRefId.TryGetValue(toRefId, out var to))
                {
                    // Pointed at an element that is not in the document, which is not a package
                    // the order this reads could hold for.
                    return null;
                }

                // A constraint without a Value attribute is read as on success.
                var value = (Attribute(element, "Value") ?? SuccessValue).Trim();
                constraints.Add(new(
                    from,
                    to,
                    OnSuccessOnly: value == SuccessValue && string.IsNullOrWhiteSpace(Attribute(element, "Expression")),
                    LogicalAnd: !string.Equals(Attribute(element, "LogicalAnd"), "False", StringComparison.OrdinalIgnoreCase)
                ));
            }

            return new Package(nodes, constraints);
        }

        private static void Visit(
            XElement element,
            Node? parent,
            List<Node> nodes,
            Dictionary<string, Node> byRefId,
            List<XElement> constraintElements,
            List<XElement> managers,
            SsisPackageNaming naming)
        {
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                if (name == PrecedenceConstraintElement)
                {
                    constraintElements.Add(child);
                    continue;
                }

                // Event handlers become nodes too, so constraints inside them resolve and they sit
                // in the ancestry like containers.
                if (name is ExecutableElement or EventHandlerElement && Attribute(child, "refId") is { } refId)
                {
                    var node = new Node(refId, parent, IsExecutePackage(child) ? ChildPackageKey(child, managers, naming) : null);
                    nodes.Add(node);
                    byRefId.TryAdd(refId, node);
                    Visit(child, node, nodes, byRefId, constraintElements, managers, naming);
                    continue;
                }

                // Any other element, and an executable without a refId, is read through, so a
                // constraint nested anywhere in the tree is still found.
                Visit(child, parent, nodes, byRefId, constraintElements, managers, naming);
            }
        }

        private static bool IsExecutePackage(XElement executable)
        {
            // Either ExecutableType or CreationName may carry the type. The older type names are
            // matched by prefix.
            return new[] { Attribute(executable, "ExecutableType"), Attribute(executable, "CreationName") }
                .Any(type => type is not null &&
                    (type.Equals(ExecutePackageTaskType, StringComparison.OrdinalIgnoreCase) ||
                     type.StartsWith(LegacyExecutePackageTaskTypePrefix, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// The package an Execute Package task runs, named the way the other .dtsx of the export
        /// are named.
        /// </summary>
        private static string? ChildPackageKey(
            XElement executable,
            List<XElement> managers,
            SsisPackageNaming naming)
        {
            var task = executable.Descendants().FirstOrDefault(element => element.Name.LocalName == ExecutePackageTaskElement);
            if (task is null)
            {
                return null;
            }

            // A project reference names the package directly. Otherwise the task names a
            // connection manager, which is matched by its DTSID or ObjectName, ignoring case.
            if (string.Equals(Children(task, "UseProjectReference").FirstOrDefault()?.Value.Trim(), "True", StringComparison.OrdinalIgnoreCase))
            {
                var packageName = Children(task, "PackageName").FirstOrDefault()?.Value.Trim();
                return string.IsNullOrEmpty(packageName) ? null : naming.Key(packageName);
            }

            var connection = Children(task, "Connection").FirstOrDefault()?.Value.Trim();
            if (string.IsNullOrEmpty(connection))
            {
                return null;
            }

            // Managers are gathered from the whole document, so a connection declared at any depth
            // can be matched.
            var manager = managers.FirstOrDefault(element =>
                string.Equals(Attribute(element, "DTSID"), connection, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(Attribute(element, "ObjectName"), connection, StringComparison.OrdinalIgnoreCase));
            if (manager is null || !SsisExecutePackageReferenceMap.TryPackageFileName(manager, out var fileName, out _))
            {
                return null;
            }

            return naming.Key(fileName);
        }
    }

    /// <summary>A position in a package's control flow.</summary>
    /// <param name="childPackageKey">
    /// The package an Execute Package task sitting here runs, or null for a position that runs
    /// anything else.
    /// </param>
    private sealed class Node
    {
        private readonly List<Node> children = new();

        public Node(string refId, Node? parent, string? childPackageKey)
        {
            RefId = refId;
            Parent = parent;
            ChildPackageKey = childPackageKey;
            // Registering with the parent here is what makes DescendantsAndSelf reach this node,
            // since the children list is never filled anywhere else.
            parent?.children.Add(this);
        }

        public string RefId { get; }
        public Node? Parent { get; }
        public string? ChildPackageKey { get; }

        public IEnumerable<Node> Ancestors()
        {
            for (var node = this; node is not null; node = node.Parent)
            {
                yield return node;
            }
        }

        public IEnumerable<Node> DescendantsAndSelf()
        {
            yield return this;
            foreach (var descendant in children.SelectMany(child => child.DescendantsAndSelf()))
            {
                yield return descendant;
            }
        }
    }

    /// <summary>The constraints inside the position being read, and what can be said of them.</summary>
    private sealed class Scope
    {
        private readonly Node root;
        private readonly List<Constraint> constraints;
        /// <summary>
        /// Nodes are compared by reference, so two positions with equal refIds still stay separate.
        /// The cache fills lazily, once per starting node, for the life of this scope.
        /// </summary>
        private readonly Dictionary<Node, HashSet<Node>> followersByNode = new(ReferenceEqualityComparer.Instance);

        public Scope(Package package, Node root)
        {
            this.root = root;
            // Only constraints with both ends strictly inside the root are kept. Constraints out
            // of or into the root itself, or out of positions above it, say nothing about order
            // among its contents.
            constraints = package.Constraints.Where(constraint => Inside(constraint.From) && Inside(constraint.To)).ToList();
        }

        /// <summary>
        /// Why the order cannot be told from the constraints leading to these tasks, or null when
        /// it can.
        /// </summary>
        /// <remarks>
        /// What is read is whether one task runs before another. A constraint that runs on
        /// failure, on completion or on an expression, or that joins any one of several constraints
        /// ('logical OR'), is a way one task goes and another does not, which is not any ordering
        /// of the two.
        /// </remarks>
        public string? Refusal(IReadOnlyList<Node> tasks)
        {
            // Only the constraints that lead to one of the tasks can refuse.
            foreach (var constraint in constraints.Where(constraint => Leads(constraint.To, tasks)))
            {
                // A constraint with an expression is refused here even when its value is success,
                // because OnSuccessOnly is false for it.
                if (!constraint.OnSuccessOnly)
                {
                    return $"the precedence constraint from '{constraint.From.RefId}' to '{constraint.To.RefId}' runs on failure, " +
                        "on completion or on an expression, which a Snowflake task AFTER cannot express, so the Execute Package tasks it leads to cannot be linked.";
                }

                // With LogicalAnd false, a target that has more than one incoming constraint
                // starts when any one of them is met. A single incoming constraint is the same
                // under AND or OR, so it is allowed through.
                if (!constraint.LogicalAnd && constraints.Count(other => other.To == constraint.To) > 1)
                {
                    return $"'{constraint.To.RefId}' runs when any one of its precedence constraints is met, " +
                        "which a Snowflake task AFTER cannot express, so the Execute Package tasks it leads to cannot be linked.";
                }
            }

            return null;
        }

        /// <summary>
        /// Whether a constraint into this position is a way into one of the tasks being ordered.
        /// </summary>
        /// <remarks>
        /// The position is sometimes a container holding the task rather than the task itself,
        /// when an Execute Package task is nested inside a container of its own.
        /// </remarks>
        private bool Leads(Node node, IReadOnlyList<Node> tasks)
        {
            // A constraint counts when it lands on a task, on a container holding a task, or on a
            // position a task runs after. This is how a failure branch further up a chain can
            // still refuse the order.
            return tasks.Any(task => task.Ancestors().Contains(node) || Follows(node, task));
        }

        public bool Follows(Node earlier, Node later)
        {
            return Followers(earlier).Contains(later);
        }

        /// <summary>Whether this sits inside the position being ordered, not above it or at it.</summary>
        private bool Inside(Node node)
        {
            // The root is excluded on purpose, because everything in scope sits inside it and a
            // constraint on it orders nothing between the tasks.
            return node != root && node.Ancestors().Contains(root);
        }

        /// <summary>
        /// Every position that can run after this one, whether a constraint names it or it sits
        /// inside a position that a constraint names.
        /// </summary>
        private HashSet<Node> Followers(Node node)
        {
            if (followersByNode.TryGetValue(node, out var cached))
            {
                return cached;
            }

            var followers = new HashSet<Node>(ReferenceEqualityComparer.Instance);
            var pending = new Queue<Node>();
            Release(node, pending);
            // This is a breadth-first walk. Each reached position brings in everything nested in
            // it, because a contained executable cannot start before its container does, and then
            // it releases its own outgoing constraints.
            while (pending.TryDequeue(out var examined))
            {
                foreach (var reached in examined.DescendantsAndSelf())
                {
                    // Add returning false stops a position from being released twice, which also
                    // ends the walk when the constraints form a cycle.
                    if (followers.Add(reached))
                    {
                        // A position that is no longer running releases what it held back, up to
                        // and not past the root.
                        Release(reached, pending);
                    }
                }
            }

            followersByNode[node] = followers;
            return followers;
        }

        /// <summary>
        /// The constraints out of a position and out of every position that contained it while
        /// it was still running, which a position still running holds back.
        /// </summary>
        private void Release(Node node, Queue<Node> pending)
        {
            // Climbs through the containers of the position but stops before the root. The root's
            // constraints were already left out of the scope, and a container's constraints count
            // only for what runs inside it.
            foreach (var holder in node.Ancestors().TakeWhile(ancestor => ancestor != root))
            {
                foreach (var constraint in constraints.Where(constraint => constraint.From == holder))
                {
                    pending.Enqueue(constraint.To);
                }
            }
        }
    }

    /// <summary>One precedence constraint, read down to what is needed to follow it.</summary>
    private sealed record Constraint(Node From, Node To, bool OnSuccessOnly, bool LogicalAnd);

    private static string? Attribute(XElement element, string localName)
    {
        return element.Attributes().FirstOrDefault(attribute => attribute.Name.LocalName == localName)?.Value;
    }

    private static IEnumerable<XElement> Children(XElement element, string localName)
    {
        return element.Elements().Where(child => child.Name.LocalName == localName);
    }
}
