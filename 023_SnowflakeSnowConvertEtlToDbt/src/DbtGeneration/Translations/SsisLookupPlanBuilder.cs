/*
 * Turns an SSIS Lookup whose outputs feed target tables directly into a Snowflake Scripting plan.
 * The plan has one temporary table, built by left-joining the upstream CTE to the lookup's
 * reference query, and one INSERT per routed target that filters that table on a match marker
 * column. BuildScriptingPlan drives the flow: it records lineage for the reference SQL, checks the
 * lookup's shape and DAG wiring, converts the reference SQL after StripNationalStringPrefixes, and
 * returns null at the first step that cannot be met. IsDirectTargetOwned applies the same
 * ownership test from the target's side.
 */
using System.Text;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public sealed class SsisLookupPlanBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Correlation names used in the materialization SELECT. Input columns are read through
    /// InputAlias and the reference output through ReferenceAlias.
    /// </summary>
    private const string InputAlias = "lookup_input";
    private const string ReferenceAlias = "lookup_reference";
    /// <summary>
    /// Base name for the extra temp-table column that carries the reference key.
    /// CreateMatchMarkerName adds a numeric suffix when it clashes with a real column.
    /// </summary>
    private const string MatchMarkerName = "ssis_lookup_matched_key";
    private const string EqualityOperator = "=";
    private readonly IEtlSqlProcessor sqlProcessor;

    public SsisLookupPlanBuilder(IEtlSqlProcessor sqlProcessor)
    {
        this.sqlProcessor = sqlProcessor;
    }

    /// <summary>
    /// True when at least one edge into the target starts at a lookup that passes
    /// OwnsDirectTargetWrites. With a null pipeline no edge can prove this, so the answer is false.
    /// </summary>
    public static bool IsDirectTargetOwned(
        TargetTransformation target,
        Dag.DagPipeline<Transformation> dagPipeline)
    {
        if (dagPipeline == null)
        {
            return false;
        }

        return dagPipeline.Edges.Any(edge =>
            ReferenceEquals(edge.To?.Element, target)
            && edge.From?.Element is SsisLookupTransformation lookupTransformation
            && OwnsDirectTargetWrites(lookupTransformation, dagPipeline));
    }

    /// <summary>
    /// Copies the SQL one character at a time and drops the N or n prefix of national string
    /// literals, so N'abc' becomes 'abc'. Comments and the text inside literals are copied
    /// unchanged, so an N' inside them is left alone.
    /// </summary>
    internal static string StripNationalStringPrefixes(string sql)
    {
        var sqlBuilder = new StringBuilder(sql.Length);

        for (var index = 0; index < sql.Length; index++)
        {
            // Comments are consumed first so that quotes or N' sequences inside them are not
            // treated as literals. Each helper leaves index on the last character it consumed, and
            // the loop's index++ moves past it.
            if (TryAppendLineComment(sql, sqlBuilder, ref index) ||
                TryAppendBlockComment(sql, sqlBuilder, ref index))
            {
                continue;
            }

            if (IsNationalStringPrefix(sql, index))
            {
                // Skips the prefix character so that AppendStringLiteral starts on the opening
                // quote and copies the literal without the N.
                index++;
                AppendStringLiteral(sql, sqlBuilder, ref index);
                continue;
            }

            if (sql[index] == '\'')
            {
                AppendStringLiteral(sql, sqlBuilder, ref index);
                continue;
            }

            sqlBuilder.Append(sql[index]);
        }

        return sqlBuilder.ToString();
    }

    /// <summary>
    /// Returns null whenever the lookup cannot be expressed as a temp table plus filtered inserts,
    /// so the caller can fall back. Lineage is registered before any of these checks, so it is
    /// recorded even when null is returned.
    /// </summary>
    public SsisLookupScriptingPlan? BuildScriptingPlan(
        SsisLookupTransformation lookup,
        ISsisSnowflakeScriptContext context)
    {
        RegisterReferenceLineage(lookup, context);

        if (!OwnsDirectTargetWrites(lookup, context.DagPipeline)
            || !IsSupportedLookupShape(lookup))
        {
            return null;
        }

        var upstreamCteName = context.GetUpstreamCteName(lookup);
        if (string.IsNullOrWhiteSpace(upstreamCteName))
        {
            return null;
        }

        var referenceSelect = ConvertReferenceSelect(lookup, context);
        if (referenceSelect == null)
        {
            return null;
        }

        // Keeps only the edges that reach a target and carry a recognised output id. An empty list
        // means no INSERT could be produced, so the plan is abandoned.
        var routedTargets = GetRoutedTargets(lookup, context.DagPipeline);
        if (routedTargets.Count == 0)
        {
            return null;
        }

        // The marker name depends only on the lookup's column names, so the materialization SELECT
        // and every INSERT refer to the same column.
        var markerName = CreateMatchMarkerName(lookup);
        var tempTableName = EtlNameUtilities.SanitizeIdentifier(
            "tmp_" + context.GenerateCteName(lookup),
            true);

        var materializationSelect = BuildMaterializationSelect(
            lookup,
            upstreamCteName,
            referenceSelect,
            markerName);

        var tempTableStatement =
            SnowflakeScriptingSqlHelper.BuildTemporaryTableFromSelect(tempTableName, materializationSelect);

        var targetStatements = routedTargets
            .Select(target => BuildTargetInsert(target, tempTableName, markerName))
            .ToList();

        // The first INSERT is passed separately from the rest. The check above guarantees that
        // targetStatements[0] exists.
        return new SsisLookupScriptingPlan(
            tempTableStatement,
            tempTableName,
            targetStatements[0],
            targetStatements.Skip(1).ToList());
    }

    /// <summary>
    /// Requires a supported shape and at least one outgoing edge. Every outgoing edge must go to a
    /// target that has exactly one incoming edge in the whole pipeline, and that edge must be the
    /// match output or a redirected no-match output. A single edge to any other kind of node
    /// rejects the lookup.
    /// </summary>
    private static bool OwnsDirectTargetWrites(
        SsisLookupTransformation lookup,
        Dag.DagPipeline<Transformation> dagPipeline)
    {
        if (!IsSupportedLookupShape(lookup))
        {
            return false;
        }

        var outgoingEdges = dagPipeline.Edges
            .Where(edge => ReferenceEquals(edge.From?.Element, lookup))
            .ToList();
        if (outgoingEdges.Count == 0)
        {
            return false;
        }

        return outgoingEdges.All(edge =>
            edge.To?.Element is TargetTransformation
            && dagPipeline.Edges.Count(candidate =>
                ReferenceEquals(candidate.To?.Element, edge.To.Element)) == 1
            && TryIsMatchOutput(lookup, edge, out _));
    }

    /// <summary>
    /// Accepts only an OLE DB, no-cache lookup with duplicate keys not treated as an error. It also
    /// needs a connection manager, a SQL override, exactly one condition, at least one lookup and
    /// input column, and exactly one output column. The single condition must be an equality with
    /// both sides named, and a no-match is either ignored or redirected.
    /// </summary>
    private static bool IsSupportedLookupShape(SsisLookupTransformation lookup)
    {
        if (lookup.ConnectionType != SsisLookupConnectionType.OleDb
            || lookup.CacheType != SsisLookupCacheType.NoCache
            || lookup.TreatDuplicateKeysAsError != false
            || string.IsNullOrWhiteSpace(lookup.ConnectionManagerId)
            || string.IsNullOrWhiteSpace(lookup.SqlOverride)
            || lookup.Conditions.Count != 1
            || lookup.LookupColumns.Count == 0
            || lookup.InputColumns.Count == 0
            || lookup.OutputColumns.Count != 1)
        {
            return false;
        }

        var condition = lookup.Conditions[0];

        return condition.Operator == EqualityOperator
            && !string.IsNullOrWhiteSpace(condition.Left)
            && !string.IsNullOrWhiteSpace(condition.Right)
            && lookup.NoMatchBehavior is
                SsisLookupNoMatchBehavior.IgnoreFailure
                or SsisLookupNoMatchBehavior.RedirectToNoMatch;
    }

    /// <summary>
    /// Pairs a target with the lookup output it is fed from: the match output when IsMatchOutput is
    /// true, otherwise the redirected no-match output.
    /// </summary>
    public sealed record RoutedLookupTarget(
        TargetTransformation Target,
        bool IsMatchOutput);

    public sealed record SsisLookupScriptingPlan(
        ISqlStatement TempTableStatement,
        string TempTableName,
        ISqlStatement FirstTargetStatement,
        IReadOnlyList<ISqlStatement> RemainingTargetStatements);

    private static List<RoutedLookupTarget> GetRoutedTargets(
        SsisLookupTransformation lookup,
        Dag.DagPipeline<Transformation> dagPipeline)
    {
        var routedTargets = new List<RoutedLookupTarget>();

        foreach (var edge in dagPipeline.Edges
                     .Where(edge => ReferenceEquals(edge.From?.Element, lookup)))
        {
            if (edge.To?.Element is not TargetTransformation targetTransformation
                || !TryIsMatchOutput(lookup, edge, out var isMatchOutput))
            {
                continue;
            }

            routedTargets.Add(new RoutedLookupTarget(targetTransformation, isMatchOutput));
        }

        return routedTargets;
    }

    /// <summary>
    /// Reads the SSIS path start id from the edge metadata. A match output id yields true with
    /// isMatchOutput set. A no-match output id counts only when the lookup redirects no-match rows.
    /// Missing or blank metadata, or any other id, returns false.
    /// </summary>
    private static bool TryIsMatchOutput(
        SsisLookupTransformation lookup,
        DagEdge<Transformation> edge,
        out bool isMatchOutput)
    {
        isMatchOutput = false;
        if (!edge.TryGetMetadata("SSIS_PATH_START", out string metadataValue)
            || string.IsNullOrWhiteSpace(metadataValue))
        {
            return false;
        }

        if (metadataValue == lookup.MatchOutputRefId)
        {
            isMatchOutput = true;
            return true;
        }

        return metadataValue == lookup.NoMatchOutputRefId
               && lookup.NoMatchBehavior == SsisLookupNoMatchBehavior.RedirectToNoMatch;
    }

    /// <summary>
    /// Records lineage from the raw SQL override under the same Lookup_&lt;name&gt;.sql label that
    /// ConvertReferenceSelect uses. It does nothing without SQL or a lineage id for the lookup.
    /// </summary>
    private void RegisterReferenceLineage(
        SsisLookupTransformation lookup,
        ISsisSnowflakeScriptContext context)
    {
        var lookupLineageId = context.GetLineageIdForTransformation(lookup);
        if (string.IsNullOrWhiteSpace(lookup.SqlOverride) || lookupLineageId == null)
        {
            return;
        }

        sqlProcessor.TryCaptureLineage(
            lookup.SqlOverride,
            $"Lookup_{EtlNameUtilities.SanitizeIdentifier(lookup.Name, true)}.sql",
            lookupLineageId,
            lookup.DatabaseName,
            context.Logger,
            $"the embedded SQL command of Lookup '{lookup.Name}'");
    }

    /// <summary>
    /// Transforms the reference SQL after removing N prefixes, registers every reported issue as an
    /// EWI on the lookup, and extracts the SELECT. A missing result or any exception, which is
    /// logged, yields null, so BuildScriptingPlan produces no plan.
    /// </summary>
    private SqlSelect? ConvertReferenceSelect(
        SsisLookupTransformation lookup,
        ISsisSnowflakeScriptContext context)
    {
        var sourceSql = lookup.SqlOverride;
        if (string.IsNullOrWhiteSpace(sourceSql))
        {
            return null;
        }

        try
        {
            var (builder, issues) = sqlProcessor.TransformSqlQuery(
                StripNationalStringPrefixes(sourceSql),
                $"Lookup_{EtlNameUtilities.SanitizeIdentifier(lookup.Name, true)}.sql",
                lookup.DatabaseName);

            if (builder?.Root == null)
            {
                return null;
            }

            foreach (var (issueName, issueParams) in issues)
            {
                context.AssessmentReportsServiceForContainer.RegisterEwi(
                    lookup.Id,
                    issueName,
                    issueParams);
            }

            return SsisEmbeddedSqlCommandHelper.ExtractSelect(builder);
        }
        catch (Exception ex)
        {
            context.Logger.LogError(
                ex,
                "Failed to convert the embedded SQL command of Lookup '{LookupName}'",
                lookup.Name);
            return null;
        }
    }

    /// <summary>
    /// Builds SELECT &lt;input columns&gt;, &lt;output column&gt;, lookup_reference.&lt;Left&gt; AS
    /// &lt;marker&gt; FROM &lt;upstream CTE&gt; AS lookup_input LEFT OUTER JOIN (&lt;reference
    /// select&gt;) AS lookup_reference ON lookup_input.&lt;Right&gt; =
    /// lookup_reference.&lt;Left&gt;. An input row with no equal reference key is kept, and its
    /// reference columns, including the marker, are null.
    /// </summary>
    private static SqlSelect BuildMaterializationSelect(
        SsisLookupTransformation lookup,
        string upstreamCteName,
        SqlSelect referenceSelect,
        string markerName)
    {
        var projectionExprs = new List<SqlExpr>();
        projectionExprs.AddRange(
            lookup.InputColumns.Select(column => BuildQualifiedProjection(InputAlias, column)));
        projectionExprs.AddRange(
            lookup.OutputColumns.Select(column => BuildQualifiedProjection(ReferenceAlias, column)));

        // The marker reuses the reference join key. A row the equality join matched always has a
        // non-null key, so a null marker means no reference row matched.
        var markerSource = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(ReferenceAlias),
            Sql.SingleNameExpr(lookup.Conditions[0].Left));
        projectionExprs.Add(Sql.ExprAlias(
            markerSource,
            Sql.AsClause(Sql.SimpleName(markerName))));

        var inputRelation = Sql.TableOrQueryFactor(
            Sql.SimpleName(upstreamCteName),
            new ISqlTableFactorOption[]
            {
                Sql.AsCorrelationName(
                    true,
                    Sql.SimpleName(InputAlias))
            });

        var referenceRelation = Sql.DerivedTableFactor(
            Sql.SubQuery(referenceSelect),
            new ISqlTableFactorOption[]
            {
                Sql.AsCorrelationName(
                    true,
                    Sql.SimpleName(ReferenceAlias))
            });

        var joinCondition = Sql.Eql(
            Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(InputAlias),
                Sql.SingleNameExpr(lookup.Conditions[0].Right)),
            markerSource);

        var joinedTable = Sql.JoinedTable(
            inputRelation,
            Sql.NaturalQualifiedJoin(
                null,
                null,
                Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false),
                referenceRelation,
                null,
                Sql.OnCondition(joinCondition)));

        var fromClause = Sql.FromClause(
            true,
            new SqlFromElement[] { joinedTable });

        return Sql.Select(Sql.SelectBody(null, projectionExprs, new SqlSelectBodyClause[] { fromClause }));
    }

    /// <summary>
    /// Reads column.TableColumnReference when it is set, otherwise column.Name, and aliases it back
    /// to column.Name only when the two differ ignoring case. For example, a reference CustKey on a
    /// column named CustomerKey gives lookup_reference.CustKey AS CustomerKey, while custkey
    /// against CustKey is left unaliased.
    /// </summary>
    private static SqlExpr BuildQualifiedProjection(
        string alias,
        Column column)
    {
        var sourceColumnName = column.TableColumnReference ?? column.Name;
        var sourceExpr = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(alias),
            Sql.SingleNameExpr(sourceColumnName));

        if (sourceColumnName.Equals(column.Name, StringComparison.OrdinalIgnoreCase))
        {
            return sourceExpr;
        }

        return Sql.ExprAlias(sourceExpr, Sql.AsClause(Sql.SimpleName(column.Name)));
    }

    /// <summary>
    /// Builds INSERT INTO &lt;target&gt; (&lt;columns&gt;) SELECT &lt;columns&gt; FROM &lt;temp
    /// table&gt; WHERE &lt;marker predicate&gt;. The columns are selected by bare name, so they
    /// must match the names the materialization SELECT gave the temp-table columns.
    /// </summary>
    private static ISqlStatement BuildTargetInsert(
        RoutedLookupTarget routedTarget,
        string tempTableName,
        string markerName)
    {
        // Prefers the target's InputColumns and falls back to Columns when none are listed.
        var columns = routedTarget.Target.InputColumns.Count > 0
            ? routedTarget.Target.InputColumns
            : routedTarget.Target.Columns;

        var valuesColumnNames = columns
            .Select(column => column.Name)
            .ToList();

        var projectionExprs = columns
            .Select(column => Sql.SingleNameExpr(column.Name))
            .ToList<SqlExpr>();

        var markerExpr = Sql.SingleNameExpr(markerName);
        // The match output gets the predicate built with the NOT keyword and the no-match output
        // gets it without, so each target receives the rows on its side of the null marker.
        var predicate = routedTarget.IsMatchOutput
            ? Sql.NullPredicate(markerExpr, Sql.NullPredicateIsNotNull(Sql.NotKeyword()))
            : Sql.NullPredicate(markerExpr, Sql.NullPredicateIsNotNull());

        return TargetTranslatorBase.BuildInsert(
            CreateQualifiedTargetName(routedTarget.Target),
            valuesColumnNames,
            projectionExprs,
            tempTableName,
            whereClause: predicate);
    }

    /// <summary>
    /// Uses TableName, or Name when TableName is null, and adds the schema as a qualifier only when
    /// one is given. Each part is sanitized on its own.
    /// </summary>
    private static SqlName CreateQualifiedTargetName(TargetTransformation target)
    {
        var tableName = EtlNameUtilities.SanitizeIdentifier(target.TableName ?? target.Name, true);
        return string.IsNullOrWhiteSpace(target.SchemaName)
            ? Sql.SimpleName(tableName)
            : Sql.DotName(
                Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(target.SchemaName, true)),
                Sql.SimpleName(tableName));
    }

    /// <summary>
    /// Compares names ignoring case and tries suffixes 1, 2, and so on until one is free. For
    /// example, if ssis_lookup_matched_key and ssis_lookup_matched_key_1 are both column names, the
    /// result is ssis_lookup_matched_key_2.
    /// </summary>
    private static string CreateMatchMarkerName(SsisLookupTransformation lookup)
    {
        var columnNames = lookup.InputColumns.Concat(lookup.OutputColumns)
            .Select(column => column.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        var markerName = MatchMarkerName;
        var suffix = 1;
        while (columnNames.Contains(markerName))
        {
            markerName = $"{MatchMarkerName}_{suffix++}";
        }

        return markerName;
    }

    /// <summary>
    /// Matches N or n directly followed by a quote. The prefix does not count when the character
    /// before it is a letter, digit, _, #, @, $, . or ], because then the N ends a name, as in
    /// colN'x'.
    /// </summary>
    private static bool IsNationalStringPrefix(string sql, int index)
    {
        if (sql[index] is not ('N' or 'n')
            || index + 1 >= sql.Length
            || sql[index + 1] != '\'')
        {
            return false;
        }

        if (index == 0)
        {
            return true;
        }

        var previous = sql[index - 1];
        return !char.IsLetterOrDigit(previous)
               && previous is not ('_' or '#' or '@' or '$' or '.' or ']');
    }

    /// <summary>
    /// Copies from the opening quote through the closing quote and leaves index on the closing
    /// quote. A doubled quote is copied as an escaped quote and does not end the literal. An
    /// unterminated literal is copied to the end of the string.
    /// </summary>
    private static void AppendStringLiteral(string sql, StringBuilder builder, ref int index)
    {
        builder.Append(sql[index]);
        index++;

        while (index < sql.Length)
        {
            builder.Append(sql[index]);

            if (sql[index] == '\'')
            {
                if (index + 1 < sql.Length && sql[index + 1] == '\'')
                {
                    index++;
                    builder.Append(sql[index]);
                }
                else
                {
                    return;
                }
            }

            index++;
        }
    }

    /// <summary>
    /// Copies a -- comment up to and including the newline, leaving index on the newline. At the
    /// end of the input, index is stepped back so the caller's index++ lands exactly on sql.Length.
    /// </summary>
    private static bool TryAppendLineComment(string sql, StringBuilder builder, ref int index)
    {
        if (sql[index] != '-' || index + 1 >= sql.Length || sql[index + 1] != '-')
        {
            return false;
        }

        while (index < sql.Length && sql[index] != '\n')
        {
            builder.Append(sql[index]);
            index++;
        }

        if (index < sql.Length)
        {
            builder.Append(sql[index]);
        }
        else
        {
            index--;
        }

        return true;
    }

    private static bool TryAppendBlockComment(string sql, StringBuilder builder, ref int index)
    {
        if (sql[index] != '/' || index + 1 >= sql.Length || sql[index + 1] != '*')
        {
            return false;
        }

        builder.Append(sql[index]);
        index++;
        builder.Append(sql[index]);
        index++;

        while (index < sql.Length)
        {
            builder.Append(sql[index]);
            if (sql[index] == '/' && index > 0 && sql[index - 1] == '*')
            {
                break;
            }

            index++;
        }

        if (index >= sql.Length)
        {
            index--;
        }

        return true;
    }
}
