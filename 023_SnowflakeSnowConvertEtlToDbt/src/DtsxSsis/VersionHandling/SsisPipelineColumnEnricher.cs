using System.Xml.Linq;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Post-processing enricher that populates pipeline column metadata, connection refIds,
/// and lineage/metadata column ID references that the version-8 SSIS parser
/// requires but older packages often omit.
/// </summary>
internal static class SsisPipelineColumnEnricher
{
    /// <summary>
    /// Enriches all pipeline element <see cref="XDocument"/> attributes that the version-8 parser
    /// depends on, working exclusively at the XML level via LINQ-to-XML.
    /// </summary>
    /// <param name="document">The SSIS package XML document to enrich in place.</param>
    /// <param name="result">Upgrade result accumulator for tracking modifications.</param>
    /// <param name="logger">Optional logger for diagnostic output.</param>
    internal static void Enrich(
        XDocument document,
        SsisVersionUpgradeResult result,
        ILogger? logger
    )
    {
        var root = document.Root;
        if (root == null)
        {
            return;
        }

        int totalEnriched = 0;

        // Names are matched by local name, ignoring case, so namespace prefixes and casing
        // differences in older packages do not stop a match.
        var pipelines = root.Descendants()
            .Where(e => e.Name.LocalName.Equals("pipeline", StringComparison.OrdinalIgnoreCase));

        foreach (var pipeline in pipelines)
        {
            var components = pipeline.Descendants()
                .Where(e => e.Name.LocalName.Equals("component", StringComparison.OrdinalIgnoreCase))
                .ToList();

            // RefIds are generated first so that BuildLookupMaps can index newly named external
            // metadata columns; the order matters.
            GenerateMissingRefIds(components, ref totalEnriched);

            // The lookups are scoped to one pipeline, so numeric ids are only resolved within the
            // same pipeline.
            var (outputColumnById, extMetaColumnById) = BuildLookupMaps(components);

            EnrichInputColumns(pipeline, outputColumnById, extMetaColumnById, ref totalEnriched);

            // This runs after EnrichInputColumns, which still needs the numeric output-column ids
            // to resolve lineage.
            ConvertOutputColumnLineageIds(pipeline, ref totalEnriched);
        }

        if (totalEnriched > 0)
        {
            logger?.LogInformation(
                "SSIS Version Upgrade: Enriched {Count} pipeline column attributes (cachedName, cachedDataType, lineageId, externalMetadataColumnId, connection refIds)",
                totalEnriched
            );

            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.Other,
                Description = $"Enriched {totalEnriched} pipeline column attributes for version-8 parser compatibility",
                OriginalValue = "Numeric IDs, missing cached properties",
                NewValue = "RefId strings, cachedName, cachedDataType populated",
            });
        }
    }

    /// <summary>
    /// Generates missing <c>refId</c> attributes on component
    /// <c>&lt;connection&gt;</c> and <c>&lt;externalMetadataColumn&gt;</c> descendants.
    /// </summary>
    /// <param name="components">Component elements of a single pipeline.</param>
    /// <param name="totalEnriched">Running enrichment counter.</param>
    private static void GenerateMissingRefIds(
        List<XElement> components,
        ref int totalEnriched
    )
    {
        foreach (var component in components)
        {
            var componentRefId = component.Attribute("refId")?.Value;
            if (string.IsNullOrEmpty(componentRefId))
            {
                // Without a component refId there is no prefix, so its connections and external
                // columns are left unchanged.
                continue;
            }

            GenerateConnectionRefIds(component, componentRefId, ref totalEnriched);
            GenerateExternalMetadataColumnRefIds(component, ref totalEnriched);
        }
    }

    /// <summary>
    /// Adds a <c>refId</c> to each <c>&lt;connection&gt;</c> descendant of the given
    /// component that has a <c>name</c> but no <c>refId</c>.
    /// </summary>
    /// <param name="component">Parent SSIS pipeline component element.</param>
    /// <param name="componentRefId">The component's own refId, used as prefix for the connection refId.</param>
    /// <param name="totalEnriched">Running enrichment counter.</param>
    private static void GenerateConnectionRefIds(
        XElement component,
        string componentRefId,
        ref int totalEnriched
    )
    {
        foreach (var conn in component.Descendants()
            .Where(e => e.Name.LocalName.Equals("connection", StringComparison.OrdinalIgnoreCase)))
        {
            var name = conn.Attribute("name")?.Value;
            if (!string.IsNullOrEmpty(name) && conn.Attribute("refId") == null)
            {
                // For example, component refId "Package\DFT\Src" and connection name "Conn" give
                // "Package\DFT\Src.Connections[Conn]".
                conn.SetAttributeValue("refId", $"{componentRefId}.Connections[{name}]");
                totalEnriched++;
            }
        }
    }

    /// <summary>
    /// Adds a <c>refId</c> to each <c>&lt;externalMetadataColumn&gt;</c> below an input or output
    /// of the given component that has a <c>name</c> but no <c>refId</c>. The input or output supplies the
    /// refId prefix (&lt;refId&gt;.ExternalColumns[&lt;name&gt;]).
    /// </summary>
    /// <param name="component">Parent SSIS pipeline component element.</param>
    /// <param name="totalEnriched">Running enrichment counter.</param>
    private static void GenerateExternalMetadataColumnRefIds(
        XElement component,
        ref int totalEnriched
    )
    {
        var ioElements = component.Descendants()
            .Where(e =>
                e.Name.LocalName.Equals("input", StringComparison.OrdinalIgnoreCase) ||
                e.Name.LocalName.Equals("output", StringComparison.OrdinalIgnoreCase));

        foreach (var ioElem in ioElements)
        {
            var ioRefId = ioElem.Attribute("refId")?.Value;
            if (string.IsNullOrEmpty(ioRefId))
            {
                continue;
            }

            foreach (var extMeta in ioElem.Descendants()
                .Where(e => e.Name.LocalName.Equals("externalMetadataColumn", StringComparison.OrdinalIgnoreCase)))
            {
                var extName = extMeta.Attribute("name")?.Value;
                if (!string.IsNullOrEmpty(extName) && extMeta.Attribute("refId") == null)
                {
                    // For example, input refId "X.Inputs[In]" and column name "Col" give
                    // "X.Inputs[In].ExternalColumns[Col]".
                    extMeta.SetAttributeValue("refId", $"{ioRefId}.ExternalColumns[{extName}]");
                    totalEnriched++;
                }
            }
        }
    }

    /// <summary>
    /// Walks all <c>&lt;component&gt;</c> elements in a pipeline to build numeric-ID-to-refId
    /// maps for both <c>&lt;outputColumn&gt;</c> and <c>&lt;externalMetadataColumn&gt;</c>
    /// descendants. These maps are consumed by <see cref="EnrichInputColumns"/>.
    /// </summary>
    /// <param name="components">Component elements of a single pipeline.</param>
    /// <returns>
    /// A tuple of (outputColumnLookup, extMetaColumnLookup) where each maps a numeric id
    /// to its corresponding refId.
    /// </returns>
    private static (
        Dictionary<string, (string RefId, string Name, string DataType)> OutputColumnLookup,
        Dictionary<string, string> ExternalMetadataColumnLookup) BuildLookupMaps(
        List<XElement> components
    )
    {
        var outputColumnById = new Dictionary<string, (string RefId, string Name, string DataType)>();
        var extMetaColumnById = new Dictionary<string, string>();

        foreach (var component in components)
        {
            foreach (var outCol in component.Descendants()
                .Where(e => e.Name.LocalName.Equals("outputColumn", StringComparison.OrdinalIgnoreCase)))
            {
                var id = outCol.Attribute("id")?.Value;
                var refId = outCol.Attribute("refId")?.Value;
                var name = outCol.Attribute("name")?.Value ?? string.Empty;
                var dataType = outCol.Attribute("dataType")?.Value ?? string.Empty;
                // Columns lacking either id or refId are left out. If an id repeats within the
                // pipeline, the last one seen wins.
                if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(refId))
                {
                    outputColumnById[id] = (refId, name, dataType);
                }
            }

            foreach (var extCol in component.Descendants()
                .Where(e => e.Name.LocalName.Equals("externalMetadataColumn", StringComparison.OrdinalIgnoreCase)))
            {
                var id = extCol.Attribute("id")?.Value;
                var refId = extCol.Attribute("refId")?.Value;
                if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(refId))
                {
                    extMetaColumnById[id] = refId;
                }
            }
        }

        return (outputColumnById, extMetaColumnById);
    }

    /// <summary>
    /// Enriches all <c>&lt;inputColumn&gt;</c> descendants of a pipeline by populating
    /// <c>cachedName</c>, <c>cachedDataType</c>, and resolving numeric IDs to refIds
    /// using the provided lookup maps.
    /// </summary>
    /// <param name="pipeline">The pipeline element to search.</param>
    /// <param name="outputColumnById">Map from outputColumn numeric id to (refId, name, dataType).</param>
    /// <param name="extMetaColumnById">Map from externalMetadataColumn numeric id to refId.</param>
    /// <param name="totalEnriched">Running enrichment counter.</param>
    private static void EnrichInputColumns(
        XElement pipeline,
        Dictionary<string, (string RefId, string Name, string DataType)> outputColumnById,
        Dictionary<string, string> extMetaColumnById,
        ref int totalEnriched
    )
    {
        foreach (var inCol in pipeline.Descendants()
            .Where(e => e.Name.LocalName.Equals("inputColumn", StringComparison.OrdinalIgnoreCase)))
        {
            var lineageId = inCol.Attribute("lineageId")?.Value;
            // A lineageId that is already a refId, or has no matching entry, fails the lookup and
            // is left unchanged, so running this again is harmless.
            if (!string.IsNullOrEmpty(lineageId) && outputColumnById.TryGetValue(lineageId, out var source))
            {
                // Cached values already present are kept; only missing ones are filled in.
                if (inCol.Attribute("cachedName") == null)
                {
                    inCol.SetAttributeValue("cachedName", source.Name);
                    totalEnriched++;
                }
                if (inCol.Attribute("cachedDataType") == null)
                {
                    inCol.SetAttributeValue("cachedDataType", source.DataType);
                    totalEnriched++;
                }
                inCol.SetAttributeValue("lineageId", source.RefId);
                totalEnriched++;
            }

            var extMetaId = inCol.Attribute("externalMetadataColumnId")?.Value;
            if (!string.IsNullOrEmpty(extMetaId) && extMetaColumnById.TryGetValue(extMetaId, out var refId))
            {
                inCol.SetAttributeValue("externalMetadataColumnId", refId);
                totalEnriched++;
            }
        }
    }

    /// <summary>
    /// Converts any <c>&lt;outputColumn&gt;</c> descendants whose <c>lineageId</c> still holds a
    /// bare numeric reference equal to the element's own <c>id</c>, replacing it with the
    /// element's <c>refId</c>.
    /// </summary>
    /// <param name="pipeline">The pipeline element to search.</param>
    /// <param name="totalEnriched">Running enrichment counter.</param>
    private static void ConvertOutputColumnLineageIds(
        XElement pipeline,
        ref int totalEnriched
    )
    {
        foreach (var outCol in pipeline.Descendants()
            .Where(e => e.Name.LocalName.Equals("outputColumn", StringComparison.OrdinalIgnoreCase)))
        {
            var lineageId = outCol.Attribute("lineageId")?.Value;
            var internalId = outCol.Attribute("id")?.Value;
            var refId = outCol.Attribute("refId")?.Value;
            if (!string.IsNullOrEmpty(lineageId) && !string.IsNullOrEmpty(internalId) &&
                !string.IsNullOrEmpty(refId) && lineageId == internalId)
            {
                outCol.SetAttributeValue("lineageId", refId);
                totalEnriched++;
            }
        }
    }
}
