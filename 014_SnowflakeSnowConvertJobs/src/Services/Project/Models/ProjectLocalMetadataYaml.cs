/*
 * Merges freshly serialized ProjectLocalMetadata YAML into existing YAML so that keys the model
 * does not know survive a rewrite. Both texts are parsed into mappings; a blank text or a
 * non-mapping root becomes an empty mapping. Existing keys keep their order: untyped ones keep
 * their old value, and typed ones take the new value. New typed keys are appended afterwards.
 */
using System.Reflection;
using YamlDotNet.RepresentationModel;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

internal static class ProjectLocalMetadataYaml
{
    /// <summary>
    /// Gathers the aliases of ProjectLocalMetadata's public properties; IsEmpty has no alias and is
    /// filtered out.
    /// </summary>
    private static readonly HashSet<string> TypedKeys = typeof(ProjectLocalMetadata)
        .GetProperties()
        .Select(property => property.GetCustomAttribute<YamlMemberAttribute>()?.Alias)
        .OfType<string>()
        .ToHashSet(StringComparer.Ordinal);

    public static YamlMappingNode Merge(string? existingYaml, string typedYaml)
    {
        var typed = ParseMapping(typedYaml);
        var merged = new YamlMappingNode();

        foreach (var (key, existingValue) in ParseMapping(existingYaml).Children)
        {
            if (!IsTypedKey(key))
            {
                merged.Add(key, existingValue);
                continue;
            }

            // A typed key missing from typedYaml is dropped, for example a property that is now
            // null and omitted.
            if (typed.Children.TryGetValue(key, out var typedValue))
            {
                merged.Add(key, typedValue);
            }
        }

        foreach (var (key, typedValue) in typed.Children)
        {
            if (!merged.Children.ContainsKey(key))
            {
                merged.Add(key, typedValue);
            }
        }

        return merged;
    }

    private static bool IsTypedKey(YamlNode key)
    {
        return key is YamlScalarNode { Value: { } value } && TypedKeys.Contains(value);
    }

    private static YamlMappingNode ParseMapping(string? yaml)
    {
        if (string.IsNullOrWhiteSpace(yaml))
        {
            return new YamlMappingNode();
        }

        using var reader = new StringReader(yaml);
        var stream = new YamlStream();
        stream.Load(reader);
        return stream.Documents.FirstOrDefault()?.RootNode as YamlMappingNode ?? new YamlMappingNode();
    }
}
