/*
 * Default schema for generated ETL objects, a keep-schema comment marker, and a regex matching
 * that marker with extra whitespace.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

internal static class EtlGeneratedSchema
{
    internal const string Name = "PUBLIC";
    internal const string KeepSchemaMarker = "/* scai:keep-schema */";
    internal const string KeepSchemaMarkerPattern = @"\s*/\*\s*scai:keep-schema\s*\*/";
}
