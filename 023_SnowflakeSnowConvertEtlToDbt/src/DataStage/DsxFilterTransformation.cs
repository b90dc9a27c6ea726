using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using ModelTransformation = Snowflake.SnowConvert.EtlToDbt.Models.Transformation;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// DataStage Filter stage. ResolveReference addresses one named output: an edge carrying a
/// SOURCELINK uses that link's model; otherwise the primary link's model is used. A Filter with
/// a single output keeps the stage's own name.
/// </summary>
public class DsxFilterTransformation : ModelTransformation
{
    /// <summary>True when more than one output link leaves this stage; every route then
    /// generates a model of its own and ResolveReference must name the right one.</summary>
    public bool RoutesToSeveralLinks => AdditionalRoutes.Count > 0 || !string.IsNullOrEmpty(RejectLinkName);

    /// <summary>
    /// Generated model name for one of this stage's output links. With several output links the
    /// link name is appended to the stage name; otherwise, or for an empty link name, the bare
    /// stage name is used.
    /// </summary>
    public string ModelNameForOutputLink(string? linkName)
        => RoutesToSeveralLinks && !string.IsNullOrEmpty(linkName)
            ? Name + "_" + linkName
            : Name;

    /// <summary>
    /// The multi-output edge finds the model built for its own link: the edge's SOURCELINK or,
    /// when the edge has none, the primary link's name. A single-output filter keeps the stage's
    /// own name.
    /// </summary>
    public override string ResolveReference(DagEdge<ModelTransformation> edge)
    {
        // A single-output filter builds one model, so every edge resolves to the stage name.
        if (!RoutesToSeveralLinks)
            return Name;

        // Edges lacking SOURCELINK are taken as the primary link; with several links, "F" and link
        // "Out2" give "F_Out2".
        return edge.TryGetMetadata("SOURCELINK", out var sourceLink)
            ? ModelNameForOutputLink(sourceLink)
            : ModelNameForOutputLink(PrimaryLinkName);
    }

    /// <summary>
    /// An empty predicate passes every row, since translation then yields no condition.
    /// </summary>
    public string WherePredicate { get; set; } = string.Empty;
    public string PrimaryLinkName { get; set; } = string.Empty;
    /// <summary>
    /// Any additional route or a reject link switches the stage into per-link model naming.
    /// </summary>
    public IReadOnlyList<DsxFilterRoute> AdditionalRoutes { get; set; } = Array.Empty<DsxFilterRoute>();
    /// <summary>
    /// The reject output link, named independently because it has no WHERE of its own.
    /// </summary>
    public string RejectLinkName { get; set; } = string.Empty;

    /// <summary>
    /// Declared-column typing and parameter names used for WHERE translation.
    /// Empty by default.
    /// </summary>
    public DsxFilterPredicateContext PredicateContext { get; set; } = new DsxFilterPredicateContext(
        new Dictionary<string, string>(System.StringComparer.Ordinal),
        System.Array.Empty<string>(),
        System.Array.Empty<string>());
}
