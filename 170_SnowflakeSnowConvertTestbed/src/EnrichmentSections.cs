/*
 * String keys for the two enrichment sections: column enrichments and contract facts.
 */
namespace Snowflake.SnowConvert.Testbed;

internal static class EnrichmentSections
{
    internal const string ColumnEnrichments = "column_enrichments";
    internal const string ContractFacts = "contract_facts";
}
