/*
 * Holds the outcome of translating one ETL element into Snowflake SQL: a CTE, a final statement or
 * both, plus optional issue records, a temp table statement and name, pre- and post-hook
 * statements, a temp-table flag and extra orchestration units. Static factories build the common
 * shapes, each leaving its unused members null or false.
 */
namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations
{
    using Miberia.AnsiSql.AST;
    using Snowflake.SnowConvert.EtlToDbt.Models;
    using SnowflakeScripting.Context;

    /// <summary>
    /// Optional lists default to null rather than empty, so consumers must null-check Ewis, hook
    /// lists and ExtraUnits before enumerating them.
    /// </summary>
    public record SnowflakeTranslationResult(
        SqlCommonTableExpression Cte,
        ISqlStatement FinalStatement,
        bool ShouldFallbackToDbt = false,
        IReadOnlyList<SnowflakeTranslationEwi> Ewis = null,
        ISqlStatement TempTableStatement = null,
        string TempTableName = null,
        IReadOnlyList<ISqlStatement> PreHookStatements = null,
        IReadOnlyList<ISqlStatement> PostHookStatements = null,
        bool ForceTempTable = false,
        IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> ExtraUnits = null)
    {
        public static SnowflakeTranslationResult FallbackToDbt()
        {
            // Both Cte and FinalStatement are null here; the fallback flag is the only signal this
            // result carries.
            return new SnowflakeTranslationResult(Cte: null, FinalStatement: null, ShouldFallbackToDbt: true);
        }

        public static SnowflakeTranslationResult FromCte(SqlCommonTableExpression cte)
        {
            return new SnowflakeTranslationResult(cte, FinalStatement: null);
        }

        public static SnowflakeTranslationResult FromFinalStatement(ISqlStatement statement)
        {
            return new SnowflakeTranslationResult(Cte: null, statement);
        }

        public static SnowflakeTranslationResult FromCteAndStatement(SqlCommonTableExpression cte, ISqlStatement statement)
        {
            return new SnowflakeTranslationResult(cte, statement);
        }

        public static SnowflakeTranslationResult FromCteWithEwis(
            SqlCommonTableExpression cte,
            IReadOnlyList<SnowflakeTranslationEwi> ewis)
        {
            return new SnowflakeTranslationResult(cte, FinalStatement: null, Ewis: ewis);
        }

        public static SnowflakeTranslationResult FromTempTableStatement(ISqlStatement tempTable, string tempTableName)
        {
            // This is the only factory that validates input: a null statement throws
            // ArgumentNullException before any result is built.
            ArgumentNullException.ThrowIfNull(tempTable);
            // A null, empty or whitespace-only name throws, so a temp-table result always has a
            // usable name.
            ArgumentException.ThrowIfNullOrWhiteSpace(tempTableName);
            return new SnowflakeTranslationResult(Cte: null, FinalStatement: null, TempTableStatement: tempTable, TempTableName: tempTableName);
        }

        public static SnowflakeTranslationResult FromPreHookStatements(IReadOnlyList<ISqlStatement> preHooks)
        {
            return new SnowflakeTranslationResult(Cte: null, FinalStatement: null, PreHookStatements: preHooks);
        }

        public static SnowflakeTranslationResult FromPostHookStatements(IReadOnlyList<ISqlStatement> postHooks)
        {
            // Passing PreHookStatements as null matches its default, so the result carries only
            // the post-hook list.
            return new SnowflakeTranslationResult(
                Cte: null,
                FinalStatement: null,
                PreHookStatements: null,
                PostHookStatements: postHooks);
        }
    }
}
