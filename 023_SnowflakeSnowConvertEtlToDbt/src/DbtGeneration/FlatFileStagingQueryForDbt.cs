/*
 * Declares a staging-query record that adds no members of its own and passes all four values
 * unchanged to StagingQueryForDbt.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// As a distinct record type, its instances never compare equal to a base StagingQueryForDbt
/// holding the same values, since record equality checks the runtime type.
/// </summary>
public record FlatFileStagingQueryForDbt(
    ICompound SqlQueryAst,
    string TransformationName,
    Transformation Transformation,
    DbtArtifactMetadata Metadata)
    : StagingQueryForDbt(SqlQueryAst, TransformationName, Transformation, Metadata);
