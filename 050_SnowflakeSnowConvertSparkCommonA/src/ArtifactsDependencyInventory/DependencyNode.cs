/*
 * Graph vertex that keeps its direct parents and children as reference-deduplicated lists. It
 * walks them iteratively to collect all ancestors or all descendants.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public class DependencyNode
{
    internal string Name { get; }
    internal List<DependencyNode> Parents { get; } = [];
    /// <summary>
    /// Children can only be changed through AddChildDependency; DependencyGraph reads them only
    /// through GetAllChildDependencies.
    /// </summary>
    List<DependencyNode> Children { get; } = [];

    public DependencyNode(string name)
    {
        Name = name;
    }

    public void AddChildDependency(DependencyNode childNode)
    {
        // List.Contains uses the type's default equality, which here is reference identity because
        // Equals is not overridden, so adding the same node twice is a no-op.
        if (!Children.Contains(childNode))
        {
            Children.Add(childNode);
        }
    }

    public void AddParent(DependencyNode parentNode)
    {
        if (!Parents.Contains(parentNode))
        {
            Parents.Add(parentNode);
        }
    }

    /// <summary>
    /// Depth-first walk over parent links, using an explicit stack. The result set doubles as the
    /// visited set, so a node reached along several paths is expanded only once. The node itself is
    /// included only if a cycle leads back to it.
    /// </summary>
    public HashSet<DependencyNode> GetAllParents()
    {
        var allParents = new HashSet<DependencyNode>();
        var queue = new Stack<DependencyNode>(Parents); 
        while (queue.Count > 0)
        {
            var currentNode = queue.Pop();
            
            if (allParents.Add(currentNode)) 
            {
                foreach (var grandparent in currentNode.Parents)
                {
                    queue.Push(grandparent);
                }
            }
        }
        return allParents;
    }

    /// <summary>
    /// Same traversal as GetAllParents, but over children, returning every node reachable downward.
    /// An empty Children list gives an empty set.
    /// </summary>
    public HashSet<DependencyNode> GetAllChildDependencies()
    {
        var allDependencies = new HashSet<DependencyNode>();
        var stack = new Stack<DependencyNode>(Children); 
        while (stack.Count > 0)
        {
            var currentNode = stack.Pop();
            if (allDependencies.Add(currentNode))
            {
                foreach (var dep in currentNode.Children)
                {
                    stack.Push(dep);
                }
            }
        }
        return allDependencies;
    }
    public override string ToString() => Name;
}
