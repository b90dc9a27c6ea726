using Tomlyn;
using Tomlyn.Model;
using Tomlyn.Parsing;
using Tomlyn.Serialization;
using Tomlyn.Syntax;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Thin wrapper around Tomlyn so callers in this assembly stay consistent.
/// </summary>
public static class TomlDocuments
{
    /// <summary>
    /// The shared metadata store keeps TOML metadata on the model objects so it can be reused when
    /// serializing.
    /// </summary>
    private static readonly TomlSerializerOptions Options = new()
    {
        MetadataStore = new TomlMetadataStore(),
    };

    /// <summary>Parses TOML text into a syntax tree.</summary>
    public static DocumentSyntax Parse(string text, string? sourcePath = null)
        => SyntaxParser.Parse(text, sourcePath ?? string.Empty, true);

    /// <summary>Deserializes TOML text into a model table.</summary>
    public static TomlTable ToModel(string text)
        => TomlSerializer.Deserialize<TomlTable>(text, Options) ?? new TomlTable();

    /// <summary>Converts a syntax tree to its model table.</summary>
    public static TomlTable ToModel(this DocumentSyntax document)
        => ToModel(document.ToString());

    /// <summary>Serializes a model table back to TOML text.</summary>
    public static string FromModel(TomlTable table)
        => TomlSerializer.Serialize(table, Options);
}
