namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Maps an SSIS fuzzy-transform carry-column operation: copies the value of
/// <see cref="SourceColumnName"/> (input side for fuzzy-lookup, reference side for
/// fuzzy-grouping) into the output column named <see cref="AliasName"/>.
/// </summary>
public record CarryColumnMapping(string SourceColumnName, string AliasName);
