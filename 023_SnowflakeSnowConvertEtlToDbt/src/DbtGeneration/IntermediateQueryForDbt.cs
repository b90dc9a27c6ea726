/*
 * Carries one generated SQL query for a dbt model, along with the transformation, metadata and
 * naming it came from. The constructor fills the core fields. The raw-contents override, the Jinja
 * preamble and the placeholder map are set separately. WithPlaceholders produces a copy that holds
 * a rewritten AST and its placeholder map, and keeps every other value as it was.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public record IntermediateQueryForDbt : IIntermediateQueryForDbt, IVariablePlaceholderQuery
{
    public IntermediateQueryForDbt(ICompound SqlQueryAst, string TransformationName, Transformation Transformation,
        DbtArtifactMetadata Metadata, string? OverrideName = null, string? sourceElementOutput = null)
    {
        this.SqlQueryAst = SqlQueryAst;
        this.TransformationName = TransformationName;
        this.Transformation = Transformation;
        this.Metadata = Metadata;
        this.OverrideName = OverrideName;
        SourceElementOutput = sourceElementOutput;
    }

    /// <summary>
    /// Unlike the other constructor values, this one has a public setter, so it can change after
    /// the record is built.
    /// </summary>
    public string? SourceElementOutput
    {
        get; set;
    }

    public ICompound SqlQueryAst
    {
        get;
        init;
    }

    public string TransformationName
    {
        get;
        init;
    }

    public Transformation Transformation
    {
        get;
        init;
    }

    public DbtArtifactMetadata Metadata
    {
        get;
        init;
    }

    public string? OverrideName { get; init; }

    public string? RawContentsOverride { get; set; }

    public string? JinjaConfigPreamble { get; init; }

    /// <summary>
    /// Stays null until WithPlaceholders or the setter supplies it; it describes placeholders
    /// inside the current SqlQueryAst.
    /// </summary>
    public Dictionary<string, string>? VariablePlaceholderReplacements { get; set; }

    /// <inheritdoc />
    public IVariablePlaceholderQuery WithPlaceholders(
        ICompound sqlQueryAst,
        Dictionary<string, string> variablePlaceholderReplacements)
        => this with
        {
            SqlQueryAst = sqlQueryAst,
            VariablePlaceholderReplacements = variablePlaceholderReplacements
        };

    /// <summary>
    /// Falls back to TransformationName only when OverrideName is null; an empty override string is
    /// still returned.
    /// </summary>
    public string Name => OverrideName ?? TransformationName;
}
