/*
 * A dbt artifact that supplies its file path segments and its content text.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

public interface IDbtModel : IDbtArtifact
{
    string[] GetModelPathParts();

    string GetModelContent();
}
