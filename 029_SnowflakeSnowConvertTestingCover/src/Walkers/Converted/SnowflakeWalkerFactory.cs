using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

/// <summary>
/// Factory for <see cref="InventoryWalker"/> configured for Snowflake parsing.
/// </summary>
public sealed class SnowflakeWalkerFactory : IDialectWalkerFactory
{
    public SourceDialect Dialect => SourceDialect.Snowflake;

    public ISourceWalker CreateWalker()
    {
        // Embedded SQL normalization is on because this parser can return decoded procedure bodies
        // with offset maps. The converted view is credited by match key (the statements a run
        // executed), so its leaves carry theirs.
        return new InventoryWalker(new SnowflakeSourceParser(), emitMatchKeys: true);
    }
}
