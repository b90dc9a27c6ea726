using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Intermediate query, optionally renamed by an override.
/// </summary>
public interface IIntermediateQueryForDbt : ISqlQueryForDbt{
    /// <summary>
    /// The custom name generated via overrideMetadata.overrideLocationIntermediateReferenceMapping.
    /// </summary>
    string? OverrideName { get; }
}
