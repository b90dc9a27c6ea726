/*
 * Builds name-keyed lookup tables once, at construction, for the transformations, sources and
 * targets visible to one pipeline container and its folder. Container transformations are indexed
 * first under a full name prefixed with the container name. Folder transformations only fill names
 * the container did not define, while a separate table keeps every folder transformation under its
 * bare name. Names repeated inside the container are recorded, and empty names are skipped
 * throughout. The tables are exposed read-only afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class PowrmartDefinitionIndex : IPowrmartDefinitionIndex
{
    public PowrmartDefinitionIndex(
        IInfPcPipelineContainer pipelineContainer,
        InfPcFolder folder)
    {
        // These dictionaries use the default case-sensitive string comparer, so lookups must match
        // the stored name's case exactly.
        var transformations = new Dictionary<string, (InfPcTransformation Definition, string FullName)>();
        var duplicateTransformationNames = new List<string>();
        var folderTransformations = new Dictionary<string, (InfPcTransformation Definition, string FullName)>();
        var sources = new Dictionary<string, InfPcSourceElement>();
        var targets = new Dictionary<string, InfPcTarget>();
        var pipelineContainerName = pipelineContainer.GetName();

        foreach (var transformation in pipelineContainer.GetTransformations())
        {
            var transformationName = transformation.Name.Value.AsString();
            if (string.IsNullOrEmpty(transformationName))
            {
                continue;
            }

            // TryAdd keeps the first container transformation of a given name. A later one is not
            // indexed, but its name is listed once among the duplicates. For example, three
            // transformations named X give one entry for X and one duplicate entry.
            if (!transformations.TryAdd(
                    transformationName,
                    (transformation, pipelineContainerName + "." + transformationName))
                && !duplicateTransformationNames.Contains(transformationName))
            {
                duplicateTransformationNames.Add(transformationName);
            }
        }

        foreach (var transformation in folder.Transformations)
        {
            var transformationName = transformation.Name.Value.AsString();
            if (string.IsNullOrEmpty(transformationName))
            {
                continue;
            }

            // Here a later folder entry of the same name overwrites an earlier one, and the full
            // name is the bare name without a container prefix. TryAdd into the combined table
            // leaves container definitions in place.
            folderTransformations[transformationName] = (transformation, transformationName);
            transformations.TryAdd(transformationName, (transformation, transformationName));
        }

        // Sources and targets come only from the folder, and for a repeated name the last element
        // wins.
        foreach (var source in folder.Sources)
        {
            var sourceName = source.Name.Value.AsString();
            if (!string.IsNullOrEmpty(sourceName))
            {
                sources[sourceName] = source;
            }
        }

        foreach (var target in folder.Targets)
        {
            var targetName = target.Name.Value.AsString();
            if (!string.IsNullOrEmpty(targetName))
            {
                targets[targetName] = target;
            }
        }

        Transformations = transformations;
        DuplicateTransformationNames = duplicateTransformationNames;
        FolderTransformations = folderTransformations;
        Sources = sources;
        Targets = targets;
    }

    public IReadOnlyDictionary<string, (InfPcTransformation Definition, string FullName)> Transformations { get; }

    public IReadOnlyList<string> DuplicateTransformationNames { get; }

    public IReadOnlyDictionary<string, (InfPcTransformation Definition, string FullName)> FolderTransformations { get; }

    public IReadOnlyDictionary<string, InfPcSourceElement> Sources { get; }

    public IReadOnlyDictionary<string, InfPcTarget> Targets { get; }
}
