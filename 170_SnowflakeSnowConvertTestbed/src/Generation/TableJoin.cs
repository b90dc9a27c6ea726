namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>One lookup link for fact propagation: a branch's PK field threads into (Table, LookupColumn).</summary>
internal sealed record TableJoin(string Table, string AnchorColumn, string LookupColumn);
