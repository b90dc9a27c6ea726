using System;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Represents a DBT source definition. Sources are written to sources.yml and referenced
/// from models via {{ source('group', 'name') }}. The optional database, schema, and
/// identifier parameters control the mapping to a Snowflake database/schema/table and the
/// dbt-native <c>identifier</c> field.
/// </summary>
public class DbtSourceEntry : IDbtArtifact, ITranslationResult
{
    /// <summary>
    /// The group defaults to "raw"; blank names throw, but the group is not checked.
    /// </summary>
    public DbtSourceEntry(string name, string group = "raw", string? database = null, string? schema = null, string? identifier = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(name);
        Name = name;
        Group = group;
        Database = database;
        Schema = schema;
        Identifier = identifier;
    }

    /// <summary>
    /// When set, overrides the 'name' field in the dbt source with the actual table name.
    /// </summary>
    public string? Identifier { get; }

    // Can have other values, but not supported by this product:
    public string Group { get; }
    public string? Database { get; }
    public string? Schema { get; }
    public string Name { get; }

    /// <summary>
    /// The source name doubles as its transformation name; no transformation object is attached.
    /// </summary>
    public string TransformationName => this.Name;
    public Transformation? Transformation => null;
    public DbtArtifactMetadata Metadata => new();

    public string? SourceElementOutput => null;
}
