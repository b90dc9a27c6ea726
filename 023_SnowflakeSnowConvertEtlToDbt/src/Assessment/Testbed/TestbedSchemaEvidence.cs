using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>One observation of how a table's schema was established, together with the origin of
/// that observation.</summary>
public sealed record TestbedSchemaEvidence(TestbedTable Table, TestbedSchemaOrigin Origin);
