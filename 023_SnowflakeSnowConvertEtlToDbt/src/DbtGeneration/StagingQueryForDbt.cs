using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// A SQL Query like what we'd write in a `.sql` file for a model or staging table. This
/// is a much more general "finalized" query in dbt.
/// </summary>
/// <param name="SqlQueryAst">The SQL query's AST.</param>
/// <param name="Metadata">Metadata for producing a `schema.yml` for the transformation.</param>
public record StagingQueryForDbt(
    ICompound SqlQueryAst,
    string TransformationName,
    Transformation Transformation,
    DbtArtifactMetadata Metadata
    ) : IStagingQueryForDbt, IVariablePlaceholderQuery
{
    /// <summary>
    /// Settable after construction; left null unless the caller assigns them.
    /// </summary>
    public string? SourceElementOutput { get; set; }
    public string? RawContentsOverride { get; set; }
    public Dictionary<string, string>? VariablePlaceholderReplacements { get; set; }

    /// <summary>
    /// The copy keeps every other property, including RawContentsOverride and SourceElementOutput,
    /// replacing only the AST and the placeholder map.
    /// </summary>
    public IVariablePlaceholderQuery WithPlaceholders(ICompound sqlQueryAst, Dictionary<string, string>? variablePlaceholderReplacements) => this with {
        SqlQueryAst = sqlQueryAst,
        VariablePlaceholderReplacements = variablePlaceholderReplacements
    };

    /// <summary>
    /// Name of the `.sql` file that corresponds to this query.
    /// </summary>
    public string Name => TransformationName;
}
