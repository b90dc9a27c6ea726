namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>Draw into a declared enum member set; members are parsed once.</summary>
internal sealed class EnumDomainDraw(object?[] parsedDomain) : ValueDraw
{
    /// <summary>
    /// An empty domain throws, since Next(0) returns 0 and indexes an empty array.
    /// </summary>
    internal override object Draw(Random rng) => parsedDomain[rng.Next(parsedDomain.Length)];
}
