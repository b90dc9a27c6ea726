/*
 * Carries an object's ingestion state, rule id, optional landing and mode, defaulting to Snapshot.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public sealed record RelationalObjectIngestionClassification(
    RelationalObjectIngestionState State,
    string RuleId,
    RelationalLandingIdentity? Landing,
    RelationalObjectIngestionMode Mode = RelationalObjectIngestionMode.Snapshot);
