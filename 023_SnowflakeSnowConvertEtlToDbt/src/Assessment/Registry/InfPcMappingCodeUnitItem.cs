/*
 * Exposes a mapping file as an ETL code unit, with its relative file path serving as both FilePath
 * and ObjectId, and it can carry optional conversion records for the mapping and for its mapplets.
 */
using Miberia.Snow.Assessment.Providers;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// CodeUnitRegistry row for Informatica PowerCenter mapping XML files.
/// </summary>
public sealed record InfPcMappingCodeUnitItem(
	InfPcMappingMetadata Mapping,
	InfPcExecutableConversionRecord? Record = null,
	IReadOnlyDictionary<string, InfPcExecutableConversionRecord>? MappletRecords = null
) : ICodeUnitItem
{
	public CodeUnitKind Kind => CodeUnitKind.Etl;

	public string FilePath => Mapping.RelativeFilePath;

	public string ObjectId => Mapping.RelativeFilePath;

	public string ObjectType => "ETL";
}
