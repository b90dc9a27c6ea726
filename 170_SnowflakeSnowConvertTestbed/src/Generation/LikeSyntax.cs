namespace Snowflake.SnowConvert.Testbed.Generation;

using Snowflake.SnowConvert.Databases.Abstractions;

/// <summary>
/// Which dialect's <c>LIKE</c> semantics apply when a <c>LIKE</c> ON link is evaluated
/// against generated cells. With <c>BracketClasses</c> set, square-bracket character
/// classes are part of the pattern syntax; otherwise they are not.
/// </summary>
internal sealed record LikeSyntax(bool BracketClasses)
{
    /// <summary>Square-bracket class semantics. Used for SQL Server, Sybase ASE and Sybase IQ.</summary>
    public static LikeSyntax TransactSql { get; } = new(BracketClasses: true);

    /// <summary>Standard/ANSI semantics without square-bracket classes. Used for every
    /// other dialect.</summary>
    public static LikeSyntax Standard { get; } = new(BracketClasses: false);

    /// <summary>Resolves the syntax for a converted run's <b>source</b> dialect.
    /// <see langword="null"/> (no dialect pin) resolves to <see cref="Standard"/>.</summary>
    public static LikeSyntax For(SourceDialect? dialect) => dialect switch
    {
        SourceDialect.SqlServer or SourceDialect.Sybase => TransactSql,
        _ => Standard,
    };
}
