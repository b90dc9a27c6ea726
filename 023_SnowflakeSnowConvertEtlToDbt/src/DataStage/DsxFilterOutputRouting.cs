namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// For edges leaving a Filter or Transformer stage with several output links, copies the edge's
/// SOURCELINK metadata into its SOURCEGROUP metadata so each edge is addressed by its own link.
/// Edges from any other stage, or without a SOURCELINK value, are left unchanged.
/// </summary>
internal static class DsxFilterOutputRouting
{
    public static void PublishRoutedOutputLinks(DagPipeline<Transformation> dag)
    {
        foreach (var edge in dag.Edges)
        {
            // Single-output stages keep their default grouping so their edges still resolve to the
            // bare stage model.
            if (!EmitsRoutedOutputModels(edge.From.Element))
                continue;

            // An empty SOURCELINK is ignored so no edge is grouped under a blank link name.
            if (edge.TryGetMetadata("SOURCELINK", out var sourceLink) && !string.IsNullOrEmpty(sourceLink))
            {
                edge.AddMetadata("SOURCEGROUP", sourceLink);
            }
        }
    }

    /// <summary>
    /// True for a Filter or Transformer stage that routes to several output links.
    /// </summary>
    private static bool EmitsRoutedOutputModels(Transformation element)
        => element switch
        {
            DsxFilterTransformation filter => filter.RoutesToSeveralLinks,
            DsxTransformerTransformation transformer => transformer.RoutesToSeveralLinks,
            _ => false
        };
}
