/*
 * Writes DAG pipelines as Graphviz DOT files in three views: a plain graph, a graph grouped into
 * execution-level clusters, and a comparison graph that colors each edge of a new DAG by how it
 * matches the edges of an original DAG. Each Save method builds the text in a StringBuilder. It
 * starts with CreateDigraphBase, then runs the node and edge appenders, closes the brace, and
 * passes the result to SaveDotFile. DOT identifiers come from UniqueKey through
 * SanitizeIdentifier, and visible labels come from Id, Label or edge metadata through
 * EscapeDotLabel, so node and edge lines must sanitize the same key the same way. EdgeComparer
 * defines the edge equality used by the comparison's hash set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Graphviz;

/// <summary>
/// Two edges are equal when their endpoint node Ids, their Label and their metadata all match.
/// Metadata matches when both sides are null, or when the counts are equal and every key of x is
/// found in y with an equal value, which makes the key sets identical.
/// </summary>
internal class EdgeComparer<T> : IEqualityComparer<DagEdge<T>>
{
    public bool Equals(DagEdge<T>? x, DagEdge<T>? y)
    {
        if (ReferenceEquals(x, y)) return true;
        if (x is null || y is null) return false;
        // Endpoints are compared by Id, not UniqueKey, so distinct nodes that share an Id count as
        // the same endpoint.
        if (x.From.Id != y.From.Id || x.To.Id != y.To.Id) return false;
        if (x.Label != y.Label) return false;

        // Compare metadata dictionaries
        var xMeta = x.GetMetadata();
        var yMeta = y.GetMetadata();

        if (xMeta is null && yMeta is null) return true;
        if (xMeta is null || yMeta is null) return false;
        if (xMeta.Count != yMeta.Count) return false;

        foreach (var kvp in xMeta)
        {
            // A missing key and a differing value both end the comparison; for example,
            // {TARGETFIELD: A} against {TARGETFIELD: B} is unequal.
            if (!yMeta.TryGetValue(kvp.Key, out var yValue) || kvp.Value != yValue)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Hashes the same fields that Equals compares, so edges that are equal land in the same
    /// hash-set bucket.
    /// </summary>
    public int GetHashCode(DagEdge<T> obj)
    {
        var hash = HashCode.Combine(obj.From.Id, obj.To.Id, obj.Label);
        
        // Include metadata in hash code
        var metadata = obj.GetMetadata();
        if (metadata is not null)
        {
            // Entries are folded in key order, so two dictionaries with the same pairs in
            // different enumeration order hash alike; null and empty metadata both leave the hash
            // unchanged.
            foreach (var kvp in metadata.OrderBy(x => x.Key))
            {
                hash = HashCode.Combine(hash, kvp.Key, kvp.Value);
            }
        }
        
        return hash;
    }

}

internal static class GraphvizHelper
{
    public const string GraphvizFolderName = "graphviz";
    
    /// <summary>
    /// Writes {fileName}_comparison.dot, with graph name {fileName}_Comparison, containing the new
    /// DAG styled against the original.
    /// </summary>
    public static void SaveDagComparison<T>(
        DagPipeline<T> originalDag,
        DagPipeline<T> newDag,
        string outputDirectory,
        string fileName)
    {
        var dotContent = GenerateComparisonDotFormat(originalDag, newDag, $"{fileName}_Comparison");
        SaveDotFile(outputDirectory, $"{fileName}_comparison.dot", dotContent);
    }
    
    /// <summary>
    /// Saves DAG visualization as a DOT file for Graphviz rendering
    /// </summary>
    public static void SaveDagVisualization<T>(
        DagPipeline<T> dag, 
        string outputDirectory, 
        string fileName,
        ExecutionOrderResult<T>? executionResult = null)
    {        
        string dotContent = string.Empty;
        
        dotContent = GenerateDotFormat(dag, fileName);
        SaveDotFile(outputDirectory, $"{fileName}.dot", dotContent);

        // The levels file is written only when an execution result is passed; for example,
        // fileName "Pkg" yields Pkg.dot and also Pkg_levels.dot.
        if (executionResult is not null)
        {
            string dotContentWithLevels = GenerateDotFormatWithLevels(dag, executionResult, $"{fileName}_WithLevels");
            SaveDotFile(outputDirectory, $"{fileName}_levels.dot", dotContentWithLevels);
        }
    }

    private static void SaveDotFile(string outputDirectory, string fileName, string content)
    {
        // Creates the folder if it is missing, and WriteAllText replaces any existing file of that
        // name.
        Directory.CreateDirectory(outputDirectory);
        File.WriteAllText(Path.Combine(outputDirectory, fileName), content);
    }
    
    private static string GenerateDotFormat<T>(DagPipeline<T> dag, string graphName = "DAG")
    {
        var dotBuilder = new StringBuilder();
        
        CreateDigraphBase(graphName, dotBuilder);
        AddNodesToGraph(dag.Nodes, dotBuilder);
        // Edge labels here come from TARGETFIELD metadata; an edge with no metadata or no such key
        // is labeled NOT_AVAILABLE, so every edge in this view gets a label.
        AppendEdgesDotFormat(dag.Edges, dotBuilder, edge => edge.GetMetadata()?.GetValueOrDefault("TARGETFIELD") ?? "NOT_AVAILABLE");
        
        dotBuilder.AppendLine("}");
        return dotBuilder.ToString();
    }
    

    
    private static string GenerateDotFormatWithLevels<T>(DagPipeline<T> dag, ExecutionOrderResult<T> executionResult, string graphName = "DAG_WithLevels")
    {
        var dotBuilder = new StringBuilder();
        
        CreateDigraphBase(graphName, dotBuilder);
        

        // Each execution level becomes a Graphviz cluster subgraph, a name starting with "cluster"
        // that Graphviz boxes; the name uses zero-based i and the shown label uses i+1, so level 0
        // reads "Execution Level 1".
        for (int i = 0; i < executionResult.ExecutionLevels.Count; i++)
        {
            var level = executionResult.ExecutionLevels[i];
            dotBuilder.AppendLine($"  subgraph cluster_level_{i} {{");
            dotBuilder.AppendLine($"    label=\"Execution Level {i+1}\";");
            dotBuilder.AppendLine("    style=dashed;");
            dotBuilder.AppendLine("    color=gray;");
            dotBuilder.AppendLine();
            
            // Maps each level element back to its DAG node by the default equality of T and takes
            // the first match; elements with no node are dropped, and Cast only strips the
            // nullable type after the filter.
            var levelNodes = level
                .Select(element => dag.Nodes.FirstOrDefault(n => EqualityComparer<T>.Default.Equals(n.Element, element)))
                .Where(node => node is not null)
                .Cast<DagNode<T>>();
                
            AddNodesToGraph(levelNodes, dotBuilder, "    ");

            dotBuilder.AppendLine("  }");
            dotBuilder.AppendLine();
        }
        
        // This view labels edges with edge.Label rather than metadata, and an empty label adds no
        // attribute.
        AppendEdgesDotFormat(dag.Edges, dotBuilder, edge => string.IsNullOrEmpty(edge.Label) ? string.Empty : edge.Label);

        dotBuilder.AppendLine("}");
        return dotBuilder.ToString();
    }
    
    /// <summary>
    /// Generates DOT format content with original DAG, new edges, and new nodes
    /// </summary>
    private static string GenerateComparisonDotFormat<T>(DagPipeline<T> originalDag, DagPipeline<T> newDag, 
        string graphName = "DAG_Comparison")
    {
        var dotBuilder = new StringBuilder();
        
        CreateDigraphBase(graphName, dotBuilder);
        
        // Collect original nodes and edges for comparison
        var originalNodes = originalDag.Nodes;
        // Using EdgeComparer here makes Contains in GetEdgeStyle match on endpoints, label and
        // metadata together.
        var originalEdges = originalDag.Edges.ToHashSet(new EdgeComparer<T>());
        
        // Add legend
        AddLegend(dotBuilder);
        
        // Add comparison nodes
        AddComparisonNodes(newDag.Nodes, originalNodes, dotBuilder);
        
        // Add comparison edges
        AddComparisonEdges(newDag.Edges, originalEdges, dotBuilder);
        
        dotBuilder.AppendLine("}");
        return dotBuilder.ToString();
    }

    /// <summary>
    /// Opens the digraph with a left-to-right layout and default node and edge attributes; per-node
    /// shape and fillcolor later override the record default, and the caller must append the
    /// closing brace.
    /// </summary>
    private static void CreateDigraphBase(string graphName, StringBuilder dotBuilder)
    {
        dotBuilder.AppendLine($"digraph \"{SanitizeIdentifier(graphName)}\" {{");
        dotBuilder.AppendLine("  rankdir=LR;");
        dotBuilder.AppendLine("  node [shape=record, style=filled, fontname=\"Arial\"];");
        dotBuilder.AppendLine("  edge [fontname=\"Arial\", fontsize=10, penwidth=0.8];");
        dotBuilder.AppendLine();
    }
    
    /// <summary>
    /// Declares one node per DagNode, keyed by UniqueKey and labeled with Id, so nodes that share
    /// an Id but have different keys show as separate shapes with the same text. The indent
    /// parameter lets nodes inside a cluster nest one level deeper.
    /// </summary>
    private static void AddNodesToGraph<T>(IEnumerable<DagNode<T>> nodes, StringBuilder dotBuilder, string indent = "  ")
    {
        foreach (var node in nodes)
        {
            var nodeId = SanitizeIdentifier(node.UniqueKey);
            var nodeLabel = EscapeDotLabel(node.Id);
            var nodeType = GetNodeShape(node);
            var nodeColor = GetNodeColor(node);
            
            dotBuilder.AppendLine($"{indent}\"{nodeId}\" [");
            dotBuilder.AppendLine($"{indent}  label=\"{nodeLabel}\",");
            dotBuilder.AppendLine($"{indent}  shape=\"{nodeType}\",");
            dotBuilder.AppendLine($"{indent}  fillcolor=\"{nodeColor}\"");
            dotBuilder.AppendLine($"{indent}];");
        }
        dotBuilder.AppendLine();        
    }

    /// <summary>
    /// Legend node names start with "legend_". The legend edges point at legend_edge_original and
    /// legend_edge_new, which Graphviz creates implicitly because they have no node statements.
    /// </summary>
    private static void AddLegend(StringBuilder dotBuilder)
    {
        dotBuilder.AppendLine("  // Legend positioned at top left");
        dotBuilder.AppendLine("  subgraph cluster_legend {");
        dotBuilder.AppendLine("    label=\"Legend\";");
        dotBuilder.AppendLine("    style=dashed;");
        dotBuilder.AppendLine("    color=gray;");
        dotBuilder.AppendLine("    rank=source;");
        dotBuilder.AppendLine("    ");
        dotBuilder.AppendLine("    // Node shapes and colors");
        dotBuilder.AppendLine("    \"legend_source\" [label=\"Source\", fillcolor=\"lightyellow\", shape=circle];");
        dotBuilder.AppendLine("    \"legend_target\" [label=\"Target\", fillcolor=\"lightgreen\", shape=Mcircle];");
        dotBuilder.AppendLine("    \"legend_transformation\" [label=\"Transformation\", fillcolor=\"lightblue\", shape=box];");
        dotBuilder.AppendLine("    ");
        dotBuilder.AppendLine("    ");
        dotBuilder.AppendLine("    // Sample edges to show styles");
        dotBuilder.AppendLine("    \"legend_source\" -> \"legend_edge_original\" [color=black, style=solid, label=\"original\"];");
        dotBuilder.AppendLine("    \"legend_transformation\" -> \"legend_edge_new\" [color=green, style=bold, label=\"new\"];");
        dotBuilder.AppendLine("    ");
        dotBuilder.AppendLine("    // Arrange legend items in a compact layout");
        dotBuilder.AppendLine("    {rank=same; \"legend_source\"; \"legend_target\"; \"legend_transformation\";}");
        dotBuilder.AppendLine("    {rank=same; \"legend_edge_original\"; \"legend_edge_new\";}");
        dotBuilder.AppendLine("  }");
        dotBuilder.AppendLine();
    }

    /// <summary>
    /// Emits every node of the new DAG, styled only by its type, so nodes found only in the
    /// original DAG do not appear.
    /// </summary>
    private static void AddComparisonNodes<T>(IEnumerable<DagNode<T>> newNodes, List<DagNode<T>> originalNodes, StringBuilder dotBuilder)
    {
        foreach (var node in newNodes)
        {
            var nodeId = SanitizeIdentifier(node.UniqueKey);
            var nodeLabel = EscapeDotLabel(node.Id);
            var nodeType = GetNodeShape(node);
            var nodeColor = GetNodeColor(node);
            
            dotBuilder.AppendLine($"  \"{nodeId}\" [");
            dotBuilder.AppendLine($"    label=\"{nodeLabel}\",");
            dotBuilder.AppendLine($"    shape=\"{nodeType}\",");
            dotBuilder.AppendLine($"    fillcolor=\"{nodeColor}\"");
            dotBuilder.AppendLine("  ];");
        }
        dotBuilder.AppendLine();
    }
    /// <summary>
    /// Draws only the new DAG's edges, colored by GetEdgeStyle; the TARGETFIELD label is left out
    /// when absent rather than shown as NOT_AVAILABLE.
    /// </summary>
    private static void AddComparisonEdges<T>(IEnumerable<DagEdge<T>> newEdges, HashSet<DagEdge<T>> originalEdges, StringBuilder dotBuilder)
    {
        foreach (var edge in newEdges)
        {
            var fromId = SanitizeIdentifier(edge.From.UniqueKey);
            var toId = SanitizeIdentifier(edge.To.UniqueKey);
            var label = GetEdgeLabel(edge);
            var (color, style) = GetEdgeStyle(edge, originalEdges);
            
            dotBuilder.Append($"  \"{fromId}\" -> \"{toId}\"");
            dotBuilder.Append($" [color=\"{color}\", style=\"{style}\"");
            
            if (!string.IsNullOrEmpty(label))
                dotBuilder.Append($", label=\"{EscapeDotLabel(label)}\"");
            
            dotBuilder.AppendLine("];");
        }
    }

    private static string GetEdgeLabel<T>(DagEdge<T> edge)
    {
        // With null metadata, ?. yields null and "== true" fails, so the method returns an empty
        // string instead of indexing.
        return edge.GetMetadata()?.ContainsKey("TARGETFIELD") == true ? 
            edge.GetMetadata()["TARGETFIELD"] : string.Empty;
    }

    /// <summary>
    /// Sorts each edge into three classes. Example: original A-&gt;B with TARGETFIELD=col1 and new
    /// A-&gt;B with TARGETFIELD=col2 fails Contains but shares From and To Ids, so it is drawn
    /// orange and dashed; a new C-&gt;D with no original counterpart is drawn green and bold.
    /// </summary>
    private static (string color, string style) GetEdgeStyle<T>(DagEdge<T> newEdge, HashSet<DagEdge<T>> originalEdges)
    {
        if (originalEdges.Contains(newEdge))
        {
            // Original edge - black and normal
            return ("black", "solid");
        }
        
        // Check if this is an updated version of an existing connection
        var sameConnection = originalEdges.FirstOrDefault(e => 
            e.From.Id == newEdge.From.Id && e.To.Id == newEdge.To.Id);
        
        if (sameConnection is not null)
        {
            // Updated connection - different color/style
            return ("orange", "dashed");
        }
        
        // Brand new edge
        return ("green", "bold");
    }

    /// <summary>
    /// Shared edge writer; the caller supplies the label rule, and a null or empty label produces a
    /// bare edge statement.
    /// </summary>
    private static void AppendEdgesDotFormat<T>(
        IEnumerable<DagEdge<T>> edges, 
        StringBuilder dotBuilder, 
        Func<DagEdge<T>, string> getEdgeLabel)
    {
        foreach (var edge in edges)
        {
            var fromId = SanitizeIdentifier(edge.From.UniqueKey);
            var toId = SanitizeIdentifier(edge.To.UniqueKey);

            var edgeLabel = getEdgeLabel(edge);
            dotBuilder.Append($"  \"{fromId}\" -> \"{toId}\"");
            
            if (!string.IsNullOrEmpty(edgeLabel))
                dotBuilder.Append($" [label=\"{EscapeDotLabel(edgeLabel)}\"]");
            
            dotBuilder.AppendLine(";");
        }
    }
    
    /// <summary>
    /// Matches node.Type exactly; any other value, including null, falls to box. The colors below
    /// and AddLegend follow the same three cases.
    /// </summary>
    private static string GetNodeShape<T>(DagNode<T> node) => node.Type switch
    {
        "Source Definition" => "circle",
        "Target Definition" => "Mcircle",
        _ => "box"
    };

    private static string GetNodeColor<T>(DagNode<T> node) => node.Type switch
    {
        "Source Definition" => "lightyellow",
        "Target Definition" => "lightgreen",
        _ => "lightblue"
    };

    /// <summary>
    /// Prepares text for use inside a quoted DOT ID: quotes are escaped and newline, carriage
    /// return, tab and space become underscores, so "My Node" becomes "My_Node". A null or empty
    /// key becomes "unknown".
    /// </summary>
    private static string SanitizeIdentifier(string identifier) =>
        string.IsNullOrEmpty(identifier) ? "unknown" : 
        identifier.Replace("\"", "\\\"")
                .Replace("\n", "_")
                .Replace("\r", "_")
                .Replace("\t", "_")
                .Replace(" ", "_");

    /// <summary>
    /// Turns line breaks into DOT's \n escape so a label stays on one line of the file. \r\n is
    /// replaced first so "a\r\nb" becomes a\nb with one escape, not two.
    /// </summary>
    private static string EscapeDotLabel(string label) =>
        string.IsNullOrEmpty(label) ? string.Empty :
        label.Replace("\"", "\\\"")
            .Replace("\r\n", "\\n")
            .Replace("\n", "\\n")
            .Replace("\r", "\\n");
}
