namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// The directive mapping for a claim, one per rows level: All is when the claim is stated for
/// every row, Some when it is stated for some rows.
/// </summary>
internal sealed record ContractFactRule(
    ContractFactMapping All,
    ContractFactMapping Some,
    string PendingReason);
