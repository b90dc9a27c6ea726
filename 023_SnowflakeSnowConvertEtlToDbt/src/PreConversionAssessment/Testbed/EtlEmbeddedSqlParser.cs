using System.Collections.Concurrent;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Parses an ETL component's embedded SQL through the converter's own processor and collects
/// the statement's profile. Parse trees are cached per SQL text, and profiles per parse tree,
/// so consumers share one pass per SQL.
/// </summary>
public sealed class EtlEmbeddedSqlParser : IEtlEmbeddedSqlParser
{
    /// <summary>
    /// Filename fed to the parser for the embedded SQL.
    /// </summary>
    private const string EmbeddedSqlFileName = "etl_embedded_reference.sql";

    private readonly IEtlSqlProcessor sqlProcessor;

    /// <summary>
    /// Dialect applied to the embedded SQL before parsing its structure.
    /// </summary>
    private readonly IEtlEmbeddedSqlDialect? dialect;

    public EtlEmbeddedSqlParser(IEtlSqlProcessor sqlProcessor, IEtlEmbeddedSqlDialect? dialect = null)
    {
        this.sqlProcessor = sqlProcessor;
        this.dialect = dialect;
    }

    /// <summary>
    /// Parsing the same SQL more than once records the same source locations again, so the
    /// dependency analysis duplicates its dependencies, one per duplicate location. Parsing is
    /// deterministic (and nothing here mutates the tree built from it), so the same text returns
    /// the same tree.
    /// </summary>
    private readonly ConcurrentDictionary<string, AstSource> parsedStatements = new();

    public AstSource? Parse(string sqlText)
    {
        if (string.IsNullOrWhiteSpace(sqlText))
        {
            return null;
        }

        return Memoized(sqlText);
    }

    /// <summary>
    /// Unlike Parse, the text is first run through the dialect when one is given, so the cache key
    /// is the prepared text and the raw and prepared forms of one SQL can hold separate trees.
    /// </summary>
    public AstSource? ParseStructure(string sqlText)
    {
        if (string.IsNullOrWhiteSpace(sqlText))
        {
            return null;
        }

        // A null from Prepare falls back to the raw text, so a dialect that declines a statement
        // still gets it parsed.
        return Memoized(dialect?.Prepare(sqlText) ?? sqlText);
    }

    /// <summary>
    /// Profiles memoized per parse tree. The tree is immutable after parsing, so a referentially
    /// equal tree always collects the same profile, and the joined-filter consumers share one
    /// per-SQL collection pass.
    /// </summary>
    private readonly ConcurrentDictionary<AstSource, StatementProfile> profiles
        = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Number of distinct trees profiled so far; a second ProfileOf on a cached tree leaves it
    /// unchanged.
    /// </summary>
    internal int ProfileCount => profiles.Count;

    public StatementProfile ProfileOf(AstSource parsed)
    {
        // Keyed by reference, not by value, so only the exact tree returned from the parse cache
        // hits; a tree built elsewhere from the same SQL is collected again.
        return profiles.GetOrAdd(parsed, static source => StatementProfile.Collect(source.Root));
    }


    private AstSource? Memoized(string sqlText)
    {
        // Without a processor nothing is parsed and nothing is cached, so both Parse and
        // ParseStructure return null for every input.
        if (sqlProcessor is null)
        {
            return null;
        }

        // GetOrAdd may run the factory more than once under contention, but only one tree is
        // stored and returned, so every caller sees the same instance and the profile cache keyed
        // on it stays single.
        return parsedStatements.GetOrAdd(
            sqlText,
            static (text, processor) => processor.ParseSqlQueryWithoutSemantics(text, EmbeddedSqlFileName),
            sqlProcessor);
    }
}
