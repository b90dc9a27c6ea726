namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// One route of a DataStage Filter stage: the link (Filter output pin) that
/// carries this route and the <c>WHERE</c> predicate a row must satisfy to be
/// routed onto it.
/// </summary>
public sealed record DsxFilterRoute(string LinkName, string Predicate);
