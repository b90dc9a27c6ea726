/*
 * Collects one mapping's facts: origin folder, mapping name, file path, the mapplets it uses and
 * its transformation parts. Mapplets are stored as "folder.mapplet", both halves formatted by
 * GetFormattedFullNameForDdl, and duplicates are dropped ignoring case. Transformation parts keep
 * insertion order, and the first part with a given name is kept.
 */
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class InfPcMappingMetadata
{
    private readonly HashSet<string> mappletParts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    private readonly List<InfPcMappingTransformationPart> transformationParts = new();
    /// <summary>
    /// Used only to detect duplicate names; the list keeps the order.
    /// </summary>
    private readonly HashSet<string> transformationPartNames = new(StringComparer.OrdinalIgnoreCase);

    public InfPcMappingMetadata(string originFolder, string mappingName, string relativeFilePath)
    {
        OriginFolder = originFolder;
        MappingName = mappingName;
        RelativeFilePath = relativeFilePath;
    }

    public string OriginFolder { get; }

    public string MappingName { get; }

    public string RelativeFilePath { get; }

    public string SourceName => InfPcNameUtilities.BuildMappingSourceName(OriginFolder, MappingName);

    public IReadOnlyCollection<string> MappletParts => mappletParts;

    public IReadOnlyList<InfPcMappingTransformationPart> TransformationParts => transformationParts;

    internal void AddMappletPart(string mappletName, string folderName)
    {
        mappletParts.Add(InfPcNameUtilities.GetFormattedFullNameForDdl(folderName) + "." + InfPcNameUtilities.GetFormattedFullNameForDdl(mappletName));
    }

    internal void AddTransformationPart(string name, string partType)
    {
        // Blank names or types are dropped before they can claim a name slot.
        if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(partType))
        {
            return;
        }

        // Example: adding ("Exp_1", "Expression") and then ("EXP_1", "Filter") keeps only the
        // first, because names compare ignoring case.
        if (!transformationPartNames.Add(name))
        {
            return;
        }

        transformationParts.Add(new InfPcMappingTransformationPart(name, partType));
    }
}
