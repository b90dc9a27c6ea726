/*
 * Wraps one ETL variable definition as a translation result that carries no transformation and no
 * source output, and it reports the variable's name as both its result name and its transformation
 * name.
 */
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Immutable value object containing translation result data.
/// </summary>
/// <remarks>
/// Created initially for the dbt_build material.
/// </remarks>
public class SyntheticVariableResult : ITranslationResult
{
    public SyntheticVariableResult(EtlVariableDefinition variableDefinition)
    {
        VariableDefinition = variableDefinition;
    }

    public string Name => VariableDefinition.Name;

    public EtlVariableDefinition VariableDefinition { get; }

    public string TransformationName => VariableDefinition.Name;
    
    public Transformation? Transformation => null;

    /// <summary>
    /// A new empty metadata object is built on every read, so changes made to the returned instance
    /// are not kept on this result.
    /// </summary>
    public DbtArtifactMetadata Metadata => new();

    public string? SourceElementOutput => null;
}
