namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Represents a code unit that cannot be exercised against the proxy for a specific reason.
/// </summary>
/// <param name="Name">UnitTestName of the unit.</param>
/// <param name="Reason">Bucket header reason (a <see cref="NotTestableReasons"/> constant).</param>
public sealed record NotTestableUnit(string Name, string Reason);
