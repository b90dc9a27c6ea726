/*
 * Directed graph of named nodes, where an edge points from a dependent parent to the child it
 * depends on. Nodes are created on demand in AddRelationship and live in a name-keyed dictionary.
 * The query methods report transitive children, and direct versus indirect parents, as
 * comma-joined sorted name lists with counts.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public class DependencyGraph
{
    private readonly ISmaLogger? logger;
    private readonly Dictionary<string, DependencyNode> nodes;

    public DependencyGraph(ISmaLogger? logger = null)
    {
        this.logger = logger;
        nodes = new Dictionary<string, DependencyNode>();
    }

    public void AddRelationship(string parentName, string childName)
    {
        // Names are trimmed so that padded and unpadded spellings map to the same dictionary key.
        // The key itself is case-sensitive, yet the self check just below ignores case. As a
        // result, "A" to "a" is skipped as a self-dependency even though the two would be separate
        // nodes.
        parentName = parentName.Trim();
        childName = childName.Trim();

        if (parentName.Equals(childName, System.StringComparison.OrdinalIgnoreCase))
        {
            logger?.LogErrorInLevel(LogLevel.Output, $"Warning: Skipping self-dependency for node '{parentName}'.");
            return;
        }

        // Both nodes are created before the cycle check, so a rejected edge still leaves its
        // endpoints in the graph, where they can appear in the printed graph and in queries.
        DependencyNode parentNode = GetOrCreateNode(parentName);
        DependencyNode childNode = GetOrCreateNode(childName);



        // An edge is rejected if the parent is already reachable from the child, which keeps the
        // graph acyclic. For example, with A→B and B→C, adding C→A checks A's descendants {B, C},
        // finds C, and skips the edge.
        if (childNode.GetAllChildDependencies().Contains(parentNode))
        {
            logger?.LogErrorInLevel(LogLevel.Output, $"Warning: Skipping circular dependency from '{parentName}' to '{childName}'.");
            return;
        }

        parentNode.AddChildDependency(childNode);
        childNode.AddParent(parentNode);
    }

    public void PrintGraph()
    {
        logger?.LogInfoInLevel(LogLevel.Output, "---------------------Dependency Graph:-----------------------");
        foreach (var node in nodes.Values.OrderBy(n => n.Name))
        {
            var allChildDeps = node.GetAllChildDependencies();
            if (allChildDeps.Any()) 
            {
                logger?.LogInfoInLevel(LogLevel.Output, $"\n{node.Name} depends on (all levels):");
                foreach (var dep in allChildDeps.OrderBy(d => d.Name))
                {
                    logger?.LogInfoInLevel(LogLevel.Output, $"  -> {dep.Name}");
                }
            }

            if (node.Parents.Any())
            {
                logger?.LogInfoInLevel(LogLevel.Output, $"\n{node.Name} is a dependency for:");
                foreach (var parent in node.Parents.OrderBy(d => d.Name))
                {
                    logger?.LogInfoInLevel(LogLevel.Output, $"  <- {parent.Name}");
                }
            }

            if (!allChildDeps.Any() && !node.Parents.Any())
            {
                logger?.LogInfoInLevel(LogLevel.Output, $"\n{node.Name} has no dependencies or dependents.");
            }
        }
    }

    public void GetAllChildDependenciesForNode(string nodeName, out string indirectDependencies, out int totalIndirectDependencies)
    {
        if (nodes.TryGetValue(nodeName, out var parentNode))
        {
            // In the acyclic graph kept by AddRelationship a node is never its own descendant, so
            // the name filter is only a guard. The ordered query is enumerated twice, once for the
            // join and once for Count.
            var dependenciesNode = parentNode.GetAllChildDependencies()
                .Select(dep => dep.Name)
                .Where(dependency => dependency != nodeName)
                .OrderBy(name => name);

            indirectDependencies = string.Join(", ", dependenciesNode);
            totalIndirectDependencies = dependenciesNode.Count();
            return;
        }
        indirectDependencies = string.Empty;
        totalIndirectDependencies = 0;
    }

    public void GetAllParentsForNode(string nodeName, out string directParents, out string indirectParents,
                                     out int totalDirectParents, out int totalIndirectParents)
    {
        // Indirect parents are all ancestors minus the direct parents. For A→B→C, querying C gives
        // direct "B" and indirect "A". A node reachable both directly and through another path
        // counts only as direct.
        if (nodes.TryGetValue(nodeName, out var parentNode))
        {
            var directs = parentNode.Parents
                .Select(dep => dep.Name)
                .OrderBy(name => name);
            directParents = string.Join(", ", directs);
            var first = parentNode.GetAllParents()
                .Where(dep => !directs.Contains(dep.Name))
                .Select(dep => dep.Name)
                .OrderBy(name => name);

            indirectParents = string.Join(", ", first);
            totalDirectParents = directs.Count();
            totalIndirectParents = first.Count();
            return;
        }
        directParents = string.Empty;
        indirectParents = string.Empty;
        totalDirectParents = 0;
        totalIndirectParents = 0;
    }

    private DependencyNode GetOrCreateNode(string name)
    {
        if (!nodes.TryGetValue(name, out var node))
        {
            node = new DependencyNode(name);
            nodes[name] = node;
        }
        return node;
    }
}
