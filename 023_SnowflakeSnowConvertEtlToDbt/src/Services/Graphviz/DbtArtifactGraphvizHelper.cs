/*
 * Writes a DAG pipeline of DbtArtifactNode elements to a single {fileName}.dot file.
 * GenerateDotFormat appends, in order, the graph header, a fixed legend cluster, one styled
 * statement per node and one statement per edge. GetNodeStyle checks the node's SourceIr type
 * before its Kind, so the originating transformation takes precedence over the model kind.
 * Identifier and label escaping follows the same rules as GraphvizHelper.
 */
using System.IO;
using System.Text;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Graphviz;

/// <summary>
/// Generates Graphviz DOT representations for post-shrink (and post-consolidation) DAG
/// pipelines built over <see cref="DbtArtifactNode"/>. Unlike the default
/// <see cref="GraphvizHelper"/> (which visualizes the pre-shrink pipeline over
/// <see cref="Models.Transformation"/>), this helper classifies nodes by their
/// <see cref="DbtArtifactNode.Kind"/> + <see cref="DbtArtifactNode.SourceIr"/> so source files,
/// target models and intermediate dbt models are visually distinct.
/// </summary>
internal static class DbtArtifactGraphvizHelper
{
    /// <summary>
    /// Creates the output folder if needed and overwrites any existing {fileName}.dot.
    /// </summary>
    public static void SaveDagVisualization(
        DagPipeline<DbtArtifactNode> dag,
        string outputDirectory,
        string fileName)
    {
        var dotContent = GenerateDotFormat(dag, fileName);

        Directory.CreateDirectory(outputDirectory);
        File.WriteAllText(Path.Combine(outputDirectory, $"{fileName}.dot"), dotContent);
    }

    private static string GenerateDotFormat(DagPipeline<DbtArtifactNode> dag, string graphName)
    {
        var dot = new StringBuilder();

        // The header matches GraphvizHelper.CreateDigraphBase: left-to-right layout, filled record
        // nodes and Arial text.
        dot.AppendLine($"digraph \"{SanitizeIdentifier(graphName)}\" {{");
        dot.AppendLine("  rankdir=LR;");
        dot.AppendLine("  node [shape=record, style=filled, fontname=\"Arial\"];");
        dot.AppendLine("  edge [fontname=\"Arial\", fontsize=10, penwidth=0.8];");
        dot.AppendLine();

        AppendLegend(dot);

        foreach (var node in dag.Nodes)
        {
            AppendNode(node, dot);
        }

        dot.AppendLine();

        foreach (var edge in dag.Edges)
        {
            AppendEdge(edge, dot);
        }

        dot.AppendLine("}");
        return dot.ToString();
    }

    /// <summary>
    /// The legend entries mirror the Kind cases of GetNodeStyle; nodes styled by the source-IR
    /// branch look the same as the Staging entry, and the white Unknown style has no entry.
    /// </summary>
    private static void AppendLegend(StringBuilder sb)
    {
        sb.AppendLine("  subgraph cluster_legend {");
        sb.AppendLine("    label=\"Legend\";");
        sb.AppendLine("    style=dashed;");
        sb.AppendLine("    color=gray;");
        sb.AppendLine("    rank=source;");
        sb.AppendLine();
        sb.AppendLine("    \"legend_staging\"      [label=\"Staging\",      fillcolor=\"lightyellow\", shape=circle,  style=\"filled\"];");
        sb.AppendLine("    \"legend_flatstaging\"  [label=\"FlatFile Stg\",  fillcolor=\"khaki\",       shape=circle,  style=\"filled\"];");
        sb.AppendLine("    \"legend_intermediate\" [label=\"Intermediate\", fillcolor=\"lightblue\",   shape=box,     style=\"filled\"];");
        sb.AppendLine("    \"legend_phantom\"      [label=\"Phantom\",      fillcolor=\"lavender\",    shape=box,     style=\"filled,dashed\"];");
        sb.AppendLine("    \"legend_mart\"         [label=\"Mart\",         fillcolor=\"lightgreen\",  shape=Mcircle, style=\"filled\"];");
        sb.AppendLine();
        sb.AppendLine("    {rank=same; \"legend_staging\"; \"legend_flatstaging\"; \"legend_intermediate\"; \"legend_phantom\"; \"legend_mart\";}");
        sb.AppendLine("  }");
        sb.AppendLine();
    }

    /// <summary>
    /// The label is ModelName, plus a second line when SourceElementOutput is set. For example,
    /// "int_orders" with "Output 0" gives int_orders\n[group: Output 0]. Each node sets its own
    /// style so that phantom nodes can be dashed.
    /// </summary>
    private static void AppendNode(DagNode<DbtArtifactNode> node, StringBuilder sb)
    {
        var element = node.Element;
        var nodeId = SanitizeIdentifier(node.UniqueKey);
        var (shape, color, style, typeLabel) = GetNodeStyle(element);
        var nodeLabel = EscapeDotLabel(element.ModelName);

        if (!string.IsNullOrEmpty(element.SourceElementOutput))
        {
            nodeLabel += $"\\n[group: {EscapeDotLabel(element.SourceElementOutput)}]";
        }

        sb.AppendLine($"  \"{nodeId}\" [");
        sb.AppendLine($"    label=\"{nodeLabel}\",");
        sb.AppendLine($"    shape=\"{shape}\",");
        sb.AppendLine($"    fillcolor=\"{color}\",");
        sb.AppendLine($"    style=\"{style}\"");
        sb.AppendLine("  ];");
    }

    /// <summary>
    /// Uses edge.Label directly; a null or empty label writes the edge without an attribute list.
    /// </summary>
    private static void AppendEdge(DagEdge<DbtArtifactNode> edge, StringBuilder sb)
    {
        var fromId = SanitizeIdentifier(edge.From.UniqueKey);
        var toId = SanitizeIdentifier(edge.To.UniqueKey);
        var label = edge.Label ?? string.Empty;

        sb.Append($"  \"{fromId}\" -> \"{toId}\"");
        if (!string.IsNullOrEmpty(label))
        {
            sb.Append($" [label=\"{EscapeDotLabel(label)}\"]");
        }
        sb.AppendLine(";");
    }

    /// <summary>
    /// Checks run in order: a TargetTransformation source is always a mart, the listed source
    /// transformation types are always yellow circles, and only then does Kind decide. For example,
    /// a Staging-kind node whose SourceIr is a TargetTransformation is drawn as a green Mcircle,
    /// and an unlisted Kind gets a white box.
    /// </summary>
    private static (string shape, string color, string style, string typeLabel) GetNodeStyle(DbtArtifactNode element)
    {
        if (element.SourceIr is TargetTransformation)
        {
            return ("Mcircle", "lightgreen", "filled", "Mart");
        }

        if (element.SourceIr is Source or SsisSourceTransformation or SsisExcelSourceTransformation or FlatFileSourceTransformation)
        {
            return ("circle", "lightyellow", "filled", "Source");
        }

        return element.Kind switch
        {
            ReferencedModelKind.Staging => ("circle", "lightyellow", "filled", "Staging"),
            ReferencedModelKind.FlatFileStaging => ("circle", "khaki", "filled", "FlatFileStaging"),
            ReferencedModelKind.Intermediate => ("box", "lightblue", "filled", "Intermediate"),
            ReferencedModelKind.PhantomIntermediate => ("box", "lavender", "filled,dashed", "PhantomIntermediate"),
            _ => ("box", "white", "filled", "Unknown")
        };
    }

    /// <summary>
    /// Same identifier rules as GraphvizHelper: quotes are escaped, whitespace characters become
    /// underscores, and an empty key becomes "unknown".
    /// </summary>
    private static string SanitizeIdentifier(string identifier) =>
        string.IsNullOrEmpty(identifier) ? "unknown" :
        identifier.Replace("\"", "\\\"")
                .Replace("\n", "_")
                .Replace("\r", "_")
                .Replace("\t", "_")
                .Replace(" ", "_");

    /// <summary>
    /// Accepts null, returning an empty string; \r\n is replaced before the single characters so
    /// each line break becomes one \n.
    /// </summary>
    private static string EscapeDotLabel(string? label) =>
        string.IsNullOrEmpty(label) ? string.Empty :
        label.Replace("\"", "\\\"")
            .Replace("\r\n", "\\n")
            .Replace("\n", "\\n")
            .Replace("\r", "\\n");
}
