using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using SnowFlake.Common.Script.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translation tries its strategies in a fixed order: effectful script, record-bound SELECT as a
/// temp table, plain SELECT as a CTE, and finally the dbt fallback.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting",
    typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcSqlTransformToSnowflakeTranslator
    : BaseGenericInstanceScriptingTranslator<InfPcSqlTransformation>
{
    /// <summary>
    /// Alias for the per-row loop variable. Binds in effectful statements are rewritten to rec.name
    /// so they match the FOR loop built in BuildBoundDmlLoop.
    /// </summary>
    private const string RecAlias = "rec";
    /// <summary>
    /// Alias for the upstream relation in the LATERAL join. Binds in a bound SELECT are rewritten
    /// to sql_src.name to match it.
    /// </summary>
    private const string SrcAlias = "sql_src";

    private readonly IEtlSqlProcessor sqlProcessor;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// DI constructor. <paramref name="sqlProcessor"/> is the
    /// <see cref="IEtlSqlProcessor"/> used to convert the embedded SQL.
    /// </summary>
    [ImportingConstructor]
    public InfPcSqlTransformToSnowflakeTranslator(
        IEtlSqlProcessor sqlProcessor)
    {
        this.sqlProcessor = sqlProcessor;
    }

    /// <inheritdoc />
    public override SnowflakeTranslationResult Translate(
        InfPcSqlTransformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // Marked shapes skip every lowering attempt and go straight to the dbt fallback.
        if (StaysMarked(transformation))
        {
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        // This path runs first because a script that only returns rows makes it return false, so
        // SELECTs fall through to the query paths below. An empty statement list also falls
        // through.
        if (TryBuildSideEffectStatements(transformation, infPcContext,
                out var sideEffectStatements) && sideEffectStatements.Count > 0)
        {
            // Effectful statements are emitted directly; a pass-through CTE keeps
            // the relation available to downstream elements.
            sideEffectStatements[0] = infPcContext.AddIssueToElementForId<ISqlStatement>(
                sideEffectStatements[0],
                transformation.Id,
                IssueName.InfPcSqlTransformationExecuteScriptModeDetected,
                transformation.Name);
            // Downstream elements still expect a relation from this node, so the pass-through CTE
            // is emitted next to the statements.
            return new SnowflakeTranslationResult(
                Cte: BuildPassThroughCte(transformation, infPcContext),
                FinalStatement: null,
                PreHookStatements: sideEffectStatements);
        }

        // This path needs both a statement and a name; a partial result falls through to the CTE
        // attempt.
        if (TryBuildBoundSelectTempTable(transformation, infPcContext,
                out var tempTable, out var tempName) &&
            tempTable is not null && !string.IsNullOrEmpty(tempName))
        {
            return SnowflakeTranslationResult.FromTempTableStatement(
                infPcContext.AddIssueToElementForId<ISqlStatement>(
                    tempTable,
                    transformation.Id,
                    IssueName.InfPcSqlTransformationExecuteScriptModeDetected,
                    transformation.Name),
                tempName);
        }

        // A SELECT without binds lowers directly to a CTE.
        if (TryBuildResultCte(transformation, infPcContext, out var resultCte) && resultCte is not null)
        {
            return SnowflakeTranslationResult.FromCte(
                infPcContext.AddIssueToElementForId<SqlCommonTableExpression>(
                    resultCte,
                    transformation.Id,
                    IssueName.InfPcSqlTransformationExecuteScriptModeDetected,
                    transformation.Name));
        }

        // Reached when the first non-commit statement neither converts to a single row-returning
        // query nor qualifies as a side-effect script.
        return SnowflakeTranslationResult.FallbackToDbt();
    }

    /// <summary>
    /// Lowers an effectful script body into <see cref="ISqlStatement"/>s, one per
    /// converted statement. Without binds the converted statements are returned
    /// as they are; with binds each statement is rewritten against the record
    /// alias and the whole set runs inside a row loop over the upstream relation,
    /// executed through EXECUTE IMMEDIATE.
    /// </summary>
    /// <remarks>
    /// Commit-only statements are skipped. Returns false when a statement fails to
    /// convert, converts to nothing, returns rows or is a commit.
    /// </remarks>
    private bool TryBuildSideEffectStatements(
        InfPcSqlTransformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        out List<ISqlStatement> statements)
    {
        // The list is assigned before any early return, so callers may read it even when the
        // method returns false.
        statements = new List<ISqlStatement>();

        var bindNames = ExtractBindNames(transformation.SqlQuery);
        var upstreamCteName = infPcContext.GetUpstreamCteName(transformation);
        var convertedParts = new List<string>();
        // The same script name is used for every part so that conversion issues point to one file
        // per transformation.
        var scriptSource = transformation.Name + "_SQL_Query.sql";

        // The parts are converted one at a time. If any part fails, the whole transformation is
        // rejected, even when earlier parts converted.
        foreach (var part in SplitStatements(transformation.SqlQuery))
        {
            if (IsCommitText(part))
            {
                continue;
            }

            // Binds are detected on the whole query, so once any bind exists, every part is
            // rewritten and goes into the loop.
            var statementText = bindNames.Count > 0 ? RewriteBinds(part, RecAlias) : part;
            // Qualification runs after bind rewriting and before conversion, so the processor sees
            // the final target name.
            statementText = QualifyUnqualifiedDelete(statementText);

            IReadOnlyList<ISqlStatement> parsed;
            try
            {
                parsed = ExtractStatements(
                    sqlProcessor.TransformSqlQuery(statementText, scriptSource, null, transformation.Name, null).Item1);
            }
            catch (System.Exception)
            {
                // The statement could not be converted: not handled here.
                return false;
            }

            if (parsed.Count == 0 ||
                // A statement that returns rows or a commit is not a side effect.
                parsed.Any(IsResultReturning) || parsed.Any(IsCommitStatement))
            {
                return false;
            }

            if (bindNames.Count == 0)
            {
                statements.AddRange(parsed);
            }
            else
            {
                // Record-bound statements are printed for the row-loop body.
                convertedParts.AddRange(parsed.Select(
                    s => Dbt.DbtSqlFormatter.PrintAstFragment(s)));
            }
        }

        if (bindNames.Count == 0)
        {
            // A script made only of commits yields no statements and returns false here.
            return statements.Count > 0;
        }

        if (convertedParts.Count == 0)
        {
            // Returns true with no statements; the caller's Count check then makes it fall through
            // to the next path.
            return true;
        }

        if (string.IsNullOrEmpty(upstreamCteName))
        {
            // Without an upstream relation there is nothing to loop over, so the converted parts
            // are dropped. The caller sees zero statements and falls through.
            return true;
        }

        var body = BuildBoundDmlLoop(upstreamCteName, transformation, convertedParts);
        statements.Add(InfPcTranslationHelpers.BuildExecuteImmediate(body, isMultiStatement: true));
        return true;
    }

    /// <summary>
    /// Lowers a record-bound SELECT (one that uses <c>?name?</c> binds) into a
    /// temp-table EXECUTE IMMEDIATE statement. Binds are qualified with the
    /// source alias, the SELECT is converted and then joined laterally to the
    /// upstream relation.
    /// </summary>
    private bool TryBuildBoundSelectTempTable(
        InfPcSqlTransformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        out ISqlStatement? tempTable,
        out string? tempName)
    {
        tempTable = null;
        tempName = null;

        // Only the first non-commit segment is considered; any later statements are ignored on
        // this path.
        var sqlQuery = SplitStatements(transformation.SqlQuery).FirstOrDefault(
            part => !IsCommitText(part));
        if (string.IsNullOrWhiteSpace(sqlQuery))
        {
            return false;
        }

        // Only SELECTs with binds and an upstream relation to bind them to are handled here.
        if (ExtractBindNames(sqlQuery).Count == 0 ||
            string.IsNullOrEmpty(infPcContext.GetUpstreamCteName(transformation)))
        {
            return false;
        }

        // Qualify every ?name? with the source alias.
        var boundSql = RewriteBinds(sqlQuery, SrcAlias);

        if (!TryConvertResultSelect(transformation, boundSql, out var boundSelect) ||
            boundSelect is null)
        {
            return false;
        }

        // The trailing semicolon is removed because the text is nested inside LATERAL ( ... ).
        var selectText = Dbt.DbtSqlFormatter
            .PrintAstFragment(boundSelect).Trim().TrimEnd(';');
        var tempTableName = InfPcInlineNamingConventions.TempTableForCteNode(transformation.Name);
        tempTable = InfPcSourceQualifierTranslatorBase.BuildExecuteImmediateTempTable(
            tempTableName,
            BindSelectToUpstream(selectText, infPcContext.GetUpstreamCteName(transformation)));
        tempName = tempTableName;
        return true;
    }

    /// <summary>
    /// Converts a SELECT without binds and wraps it in a CTE named after the
    /// transformation.
    /// </summary>
    private bool TryBuildResultCte(
        InfPcSqlTransformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        out SqlCommonTableExpression? resultCte)
    {
        resultCte = null;

        var sqlQuery = SplitStatements(transformation.SqlQuery).FirstOrDefault(
            part => !IsCommitText(part));
        // Bound SELECTs belong to the temp-table path. Rejecting them here keeps the two query
        // paths exclusive.
        if (string.IsNullOrWhiteSpace(sqlQuery) || ExtractBindNames(sqlQuery).Count > 0)
        {
            return false;
        }

        if (!TryConvertResultSelect(transformation, sqlQuery, out var selectQuery) || selectQuery is null)
        {
            return false;
        }

        var cteName = infPcContext.GenerateCteName(transformation);
        resultCte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName), selectQuery, null, null, true);

        return true;
    }

    private bool TryConvertResultSelect(
        InfPcSqlTransformation transformation,
        string sql,
        out ISqlQuery? select)
    {
        select = null;

        var scriptSource = transformation.Name + "_SQL_Query.sql";

        IReadOnlyList<ISqlStatement> statements;
        try
        {
            statements = ExtractStatements(
                sqlProcessor.TransformSqlQuery(sql, scriptSource, null, transformation.Name, null).Item1);
        }
        catch (System.Exception)
        {
            // The SQL could not be converted.
            return false;
        }

        // Exactly one converted statement is required. A SELECT that splits into several
        // statements is rejected.
        if (statements.Count != 1 || !IsResultReturning(statements[0]))
        {
            return false;
        }

        // A query with its own WITH definitions is not lowered here, since they would be lost.
        if (statements[0] is SqlWithCte)
        {
            return false;
        }

        // Unwrap any WITH wrappers down to the query.
        var tree = statements[0];
        while (tree is SqlWithCte withCte)
        {
            tree = withCte.Statement;
        }
        if (tree is not ISqlQuery stmtSelect)
        {
            return false;
        }

        select = stmtSelect;
        return true;
    }

    /// <summary>
    /// Shapes that are not lowered: a non-default SQL mode, empty SQL, tilde
    /// variables, or SQL using CONNECT BY or XMLTABLE (checked on the SQL with
    /// literals and comments masked).
    /// </summary>
    private static bool StaysMarked(InfPcSqlTransformation transformation)
    {
        // Only Script mode is lowered. Other modes and blank SQL fall back.
        if (transformation.SqlMode != SqlTransformMode.Script || string.IsNullOrWhiteSpace(transformation.SqlQuery))
        {
            return true;
        }

        if (transformation.TildeVariables.Count > 0)
        {
            return true;
        }

        // Masking keeps keywords inside string literals or comments from triggering a fallback.
        var maskedSql = SqlTextMasking.MaskLiteralsAndComments(transformation.SqlQuery);

        return ConnectBy.IsMatch(maskedSql) ||
               XmlTable.IsMatch(maskedSql);
    }

    /// <summary>
    /// Builds the pass-through CTE: one <c>NULL AS name</c> column per declared
    /// output (else <c>SELECT 1</c>), reading from the upstream relation when
    /// there is one.
    /// </summary>
    private static SqlCommonTableExpression BuildPassThroughCte(
        InfPcSqlTransformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        var statusColumns = BuildStatusOutputColumns(transformation);
        var upstreamCteName = infPcContext.GetUpstreamCteName(transformation);

        SqlSelect selectStatement;
        if (!string.IsNullOrEmpty(upstreamCteName))
        {
            // The FROM clause only keeps the row count tied to the upstream relation; every column
            // is still NULL.
            var fromClause = Sql.FromClause(true,
                new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName)) });
            selectStatement = Sql.Select(
                Sql.SelectBody(null, statusColumns, new SqlSelectBodyClause[] { fromClause }));
        }
        else
        {
            selectStatement = Sql.Select(Sql.SelectBody(null, statusColumns, null));
        }

        var cteName = infPcContext.GenerateCteName(transformation);
        return Sql.CommonTableExpression(
            Sql.SimpleName(cteName), selectStatement, null, null, true);
    }

    /// <summary>
    /// Columns for the pass-through CTE: one <c>NULL AS name</c> per declared
    /// output, or a single literal <c>1</c> when there are no outputs.
    /// </summary>
    private static SqlExpr[] BuildStatusOutputColumns(InfPcSqlTransformation transformation)
    {
        if (transformation.OutputColumns.Count == 0)
        {
            // A SELECT needs at least one column, so SELECT 1 stands in when there are no outputs.
            return new SqlExpr[] { Sql.LiteralExpr(1) };
        }

        return transformation.OutputColumns
            .Select(column => Sql.ExprAlias(
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                Sql.AsClause(Sql.SimpleName(column.Name), true)))
            .ToArray();
    }

    /// <summary>
    /// Builds the row loop for record-bound statements: iterates the input
    /// columns of the upstream relation as <c>rec</c> and runs each converted
    /// statement per row.
    /// </summary>
    private static string BuildBoundDmlLoop(
        string upstreamCteName, InfPcSqlTransformation transformation, IReadOnlyList<string> convertedParts)
    {
        // With no declared inputs, every upstream column is selected into rec.
        var selectColumns = transformation.InputColumns.Count == 0 ? "*" :
            string.Join(", ", transformation.InputColumns.Select(c => c.Name));
        var body = new System.Text.StringBuilder();
        body.Append("FOR ").Append(RecAlias).Append(" IN (SELECT ")
            .Append(selectColumns).Append(" FROM ").Append(upstreamCteName).Append(") DO\n");
        foreach (var part in convertedParts)
        {
            // Each part is normalised to end in exactly one semicolon, as the loop body requires.
            var lowered = part.Trim().TrimEnd(';');
            body.Append(lowered).Append(";\n");
        }

        body.Append("END FOR");
        return body.ToString();
    }

    /// <summary>
    /// Matches ?name? where the name is an identifier. For example, "WHERE id = ?ID?" yields the
    /// name ID.
    /// </summary>
    private static readonly Regex BindParameter = new(@"\?(?<name>[A-Za-z_][A-Za-z0-9_]*)\?", RegexOptions.Compiled);

    private static readonly Regex ConnectBy = new(@"\bCONNECT\s+BY\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex XmlTable = new(@"\bXMLTABLE\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Anchored at both ends, so COMMIT must be the whole trimmed segment. "COMMIT WORK" matches;
    /// "COMMIT; X" does not.
    /// </summary>
    private static readonly Regex CommitOnly = new(@"^COMMIT(\s+(WORK|TRANSACTION))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// The negative lookahead skips targets followed by a dot, so schema.table stays as written.
    /// </summary>
    private static readonly Regex UnqualifiedDeleteTarget = new(@"\bDELETE\s+FROM\s+([A-Za-z_][A-Za-z0-9_]*)\b(?!\s*\.)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static IReadOnlyList<string> ExtractBindNames(string sql)
    {
        var maskedSql = SqlTextMasking.MaskLiteralsAndComments(sql);
        return BindParameter.Matches(maskedSql)
            .Select(match => match.Groups["name"].Value)
            .Distinct(System.StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    private static string RewriteBinds(string sql, string alias)
    {
        var maskedSql = SqlTextMasking.MaskLiteralsAndComments(sql);
        // Matches are found on the original text, and the masked copy decides which to keep. A
        // match whose start is masked to whitespace lies inside a literal or comment and is left
        // unchanged.
        return BindParameter.Replace(
            sql,
            match => match.Index < maskedSql.Length && char.IsWhiteSpace(maskedSql[match.Index])
                ? match.Value
                : alias + "." + match.Groups["name"].Value);
    }

    private static string BindSelectToUpstream(
        string sql, string upstreamCteName)
    {
        // A LATERAL table factor binds the converted SELECT to the upstream
        // relation on the left.
        return string.IsNullOrEmpty(upstreamCteName)
            ? sql
            : $"SELECT infa_sql.* FROM {upstreamCteName} {SrcAlias}, LATERAL ({sql}) infa_sql";
    }

    /// <summary>
    /// Replaces an unqualified <c>DELETE FROM name</c> target with the
    /// qualified target name, skipping matches inside literals and comments.
    /// </summary>
    private static string QualifyUnqualifiedDelete(string statement)
    {
        var maskedStatement = SqlTextMasking.MaskLiteralsAndComments(statement);
        // The masked copy is used only to skip matches inside literals and comments. The
        // replacement itself is applied to the original text.
        return UnqualifiedDeleteTarget.Replace(
            statement,
            match => match.Index < maskedStatement.Length &&
                     !char.IsWhiteSpace(maskedStatement[match.Index])
                ? "DELETE FROM " + DbtGeneration.Translations.TargetTranslatorBase
                    .BuildQualifiedTargetName(null, null, match.Groups[1].Value)
                    .GetName((NameFormat)15)
                : match.Value);
    }

    /// <summary>
    /// True when the statement is only a COMMIT (optionally WORK or TRANSACTION).
    /// </summary>
    private static bool IsCommitText(string statement)
    {
        var masked = SqlTextMasking.MaskLiteralsAndComments(statement).Trim();
        return CommitOnly.IsMatch(masked);
    }

    private static bool IsCommitStatement(ISqlStatement statement)
    {
        return statement is SqlCommit || statement is SfCommit;
    }

    /// <summary>
    /// True when the statement returns rows: a query, or a WITH wrapping one.
    /// </summary>
    private static bool IsResultReturning(ISqlStatement statement)
    {
        ISqlStatement tree = statement;
        while (tree is SqlWithCte withCte)
        {
            tree = withCte.Statement;
        }

        return tree is ISqlQuery;
    }

    /// <summary>
    /// Splits the SQL at semicolons outside literals and comments, trimming each
    /// segment and dropping empty ones.
    /// </summary>
    private static List<string> SplitStatements(string sql)
    {
        var maskedSql = SqlTextMasking.MaskLiteralsAndComments(sql);
        var statements = new List<string>();
        var start = 0;
        // The scan runs over the masked text, so semicolons inside literals or comments do not
        // split. The slice is taken from the original, which relies on masking keeping positions
        // unchanged.
        for (var i = 0; i < maskedSql.Length; i++)
        {
            if (maskedSql[i] != ';')
            {
                continue;
            }

            var segment = sql[start..i].Trim();
            if (segment.Length > 0)
            {
                statements.Add(segment);
            }

            start = i + 1;
        }

        // The last statement needs no terminating semicolon.
        var tail = sql[start..].Trim();
        if (tail.Length > 0)
        {
            statements.Add(tail);
        }

        return statements;
    }

    /// <summary>
    /// Collects the statements of a converted tree: each statement of a script
    /// unit, or the single root statement, leaving out empty queries.
    /// </summary>
    private static IReadOnlyList<ISqlStatement> ExtractStatements(
        Zenletia.Common.AST.AstSourceBuilder builder)
    {
        // A null builder or root falls through to the empty result.
        if (builder?.Root is IScriptUnit multiStatement)
        {
            return multiStatement.GetStatements()
                .OfType<SnowFlake.Common.Script.Ast.IScriptStatWithTermination>()
                .Select(stat => stat.GetStat())
                .OfType<ISqlStatement>()
                .Where(stmt => stmt is not SfEmptyQuery)
                .ToList();
        }

        if (builder?.Root is ISqlStatement singleRoot && singleRoot is not SfEmptyQuery)
        {
            return new[] { singleRoot };
        }

        return System.Array.Empty<ISqlStatement>();
    }
}
