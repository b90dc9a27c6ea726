namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>Draw from one analyzed PATTERN layout.</summary>
internal sealed class StringLayoutDraw(StringLayoutBuilder builder) : ValueDraw
{
    internal override object Draw(Random rng) => builder.Build(rng);
}
