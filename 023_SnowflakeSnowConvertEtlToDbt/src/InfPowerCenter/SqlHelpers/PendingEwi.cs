/*
 * Record struct pairing an issue name with its argument array.
 */
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

public readonly record struct PendingEwi(IssueName Name, object[] Args);
