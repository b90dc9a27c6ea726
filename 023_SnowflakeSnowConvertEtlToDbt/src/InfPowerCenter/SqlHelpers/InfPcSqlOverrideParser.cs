using System.Linq;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using SnowFlake.Common.Script.Ast;
using Parsers_Coco_Buffers = Zenletia.Parsers.Coco.Buffers;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

/// <summary>
/// Try-parses an Informatica Source Qualifier <c>Sql Override</c> as TSQL for round-trip canonicalization. Never throws — callers preserve the raw override on failure.
/// </summary>
public static class InfPcSqlOverrideParser
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public enum Kind
    {
        ParsedSelect,
        /// <summary>Wrapped as a derived table and re-parsed (SELECT * FROM …).</summary>
        UnparsedPreserve,
        Failed,
    }

    public sealed class Result
    {
        public Result(Kind kind, SqlSelect? select)
        {
            ParseKind = kind;
            Select = select;
        }

        public Kind ParseKind { get; }
        public SqlSelect? Select { get; }
    }

    public static Result Parse(string? sqlOverride)
    {
        // Null, empty or whitespace-only overrides are reported as Failed without attempting a
        // parse.
        if (string.IsNullOrWhiteSpace(sqlOverride))
            return new Result(Kind.Failed, null);

        // Trailing semicolons are stripped so the text can be embedded as a derived table in the
        // fallback wrap; `SELECT 1;;` becomes `SELECT 1`.
        var trimmed = sqlOverride.Trim().TrimEnd(';');

        // Try parsing the override as-is. Valid SELECTs parse here
        // and are returned as real SqlSelect ASTs.
        var asIs = TryParseStatement(trimmed);
        // Anything that parses but is not a SELECT (or does not parse) falls through to the
        // wrapped attempt.
        if (asIs is SqlSelect select)
            return new Result(Kind.ParsedSelect, select);

        // Otherwise wrap the override as `SELECT * FROM (<override>) override_preserve` so the parser treats it as a SELECT with FROM.
        var wrapped = $"SELECT *\nFROM (\n{trimmed}\n) override_preserve";
        // The wrapper's own SELECT is returned, so callers see `override_preserve` as the only
        // FROM source, not the override's tables.
        var wrappedStatement = TryParseStatement(wrapped);
        if (wrappedStatement is SqlSelect wrappedSelect)
            return new Result(Kind.UnparsedPreserve, wrappedSelect);

        return new Result(Kind.Failed, null);
    }

    /// <summary>
    /// Builds a bare `SELECT *` with no FROM, for callers to attach a source afterwards.
    /// </summary>
    public static SqlSelect StarSelectWithoutFrom() => Sql.Select(
        Sql.SelectBody(null,
            new SqlExpr[] { Sql.SingleNameExpr((SqlIdent)"*") },
            null),
        null, null, null, default);

    public static string PrintSelect(SqlSelect select)
        => DbtSqlFormatter.PrintAstFragment(select);

    /// <summary>
    /// Qualify each FROM reference that has a single name part with the supplied database and schema; the table name is sanitized.
    /// </summary>
    public static SqlSelect QualifyUnqualifiedFromTables(SqlSelect select, string database, string schema)
    {
        var searcher = new ReplaceSearcher();
        searcher.Spec = RSpec<ReplaceState>.New((SqlTableOrQueryFactor factor) =>
        {
            // Empty name parts are dropped before counting, so only references with exactly one
            // non-empty part are qualified; already qualified names and subqueries are left as
            // they are.
            var names = factor.TableOrQuery.Names.Where(name => !string.IsNullOrEmpty(name)).ToList();

            if (names.Count != 1)
                return factor;

            var qualifiedName = Sql.DotName(
                Sql.DotName(
                    Sql.SimpleName(database),
                    Sql.SimpleName(schema)),
                Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(names[0], true)));

            // The replacement drops the alias argument passed as null, so any qualification is
            // applied through a copied factor rather than mutating the original.
            return factor.Copy(qualifiedName, null);
        });

        ICompound target = select;
        searcher.Execute(ref target);

        // If the searcher replaced the root with a non-SELECT, the original select is returned
        // instead.
        return target is SqlSelect s ? s : select;
    }

    /// <summary>
    /// Parse a bare SQL string using <see cref="SqlParser"/>.
    /// Returns the parsed statement, unwrapped from a <see cref="SqlStatementWithTermination"/> if a trailing ';' was produced. Returns null on any parse error — never throws.
    /// </summary>
    private static ICompound? TryParseStatement(string sql)
    {
        try
        {
            var parser = new SqlParser(
                parsingErrorCustomizer: null,
                enumValues: null);
            var buffer = new Parsers_Coco_Buffers.StringBuffer(sql, 0, sql.Length);
            var statement = parser.ParseStat(buffer, CancellationToken.None);

            return statement is SqlStatementWithTermination terminated
                ? terminated.Statement
                : statement;
        }
        catch
        {
            return null;
        }
    }
}
