namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

// One source feeding an Etl component: the table it traces to and its alias.
public sealed record EtlMiningAssociatedSource(
    string Table,
    string Alias);
