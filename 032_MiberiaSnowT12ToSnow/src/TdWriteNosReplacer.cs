/*
 * Rewrites a SELECT whose only FROM element is a WRITE_NOS table operator into a Snowflake COPY
 * INTO statement, or keeps the SELECT and attaches an issue comment. IsApplicable and NewNode both
 * call TryGetOperator. NewNode then checks the cursor parent, reads the whole operator through
 * TryReadUnload, checks the statement position, and only then builds output with EmitCopyInto.
 * TryReadUnload runs its guards in a fixed order and stops at the first failure, so each declined
 * input carries exactly one reason. The helpers keep no shared state: every fact needed for the
 * output travels in one UnloadPlan record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Converts a Teradata <c>WRITE_NOS</c> data operator, run as
/// <c>SELECT * FROM WRITE_NOS(ON (inner-select) PARTITION BY expr USING LOCATION ('/AZ/&lt;account&gt;/&lt;container&gt;/&lt;object&gt;/') STOREDAS('PARQUET' | 'CSV') COMPRESSION('GZIP'))</c>,
/// into Snowflake <c>COPY INTO '&lt;stage&gt;/&lt;object&gt;' FROM (&lt;inner-select&gt;) PARTITION BY (TO_VARCHAR(expr)) FILE_FORMAT = (TYPE = &lt;format&gt; COMPRESSION = '&lt;compression&gt;') HEADER = TRUE</c>.
/// The storage prefix becomes a named stage derived from the account and
/// container segments. An ORDER BY of the ON clause is moved onto the inner
/// select. A location that cannot be resolved keeps the node and flags it; any
/// other shape outside the supported one declines and the node is kept and
/// flagged with the reason.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdWriteNosReplacer
    : TdSingleReplaceAstDelegate<SqlSelect, SqlStat, T12ToSnowReplacerContext>
{
    private const string WriteNosName = "WRITE_NOS";
    private const string LocationKey = "LOCATION";
    private const string StoredAsKey = "STOREDAS";
    private const string CompressionKey = "COMPRESSION";
    private const string ParquetFormat = "PARQUET";
    private const string SnappyCompression = "SNAPPY";
    private const string HeaderOption = "HEADER";
    private const string TrueLiteral = "TRUE";
    private const string PartitionKeyword = "PARTITION";
    private const string HashKeyword = "HASH";
    private const string AzureScheme = "/AZ/";
    private const string S3Scheme = "/s3/";
    private const string CursorReason = "A CURSOR WITH RETURN ONLY WAS NOT SHOWN TO RETURN THE SAME ROWS AS COPY INTO";
    private const string QueryPositionReason = "THE SELECT IS NOT A FREE-STANDING STATEMENT";
    private const string DiagnosticLineCloser = "--";

    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlSelect node, T12ToSnowReplacerContext context)
    {
        // Applicability is only the structural match. All finer checks live in NewNode, so an
        // unsupported WRITE_NOS shape still reaches NewNode and is flagged with a reason instead
        // of being passed over silently.
        return TryGetOperator(node, out _);
    }

    /// <inheritdoc/>
    protected override SqlStat NewNode(SqlSelect node, T12ToSnowReplacerContext ctx)
    {
        // NewNode needs the operator itself, so it matches again. If the match fails, the node is
        // returned unchanged and gets no issue comment.
        if (!TryGetOperator(node, out var op))
            return node;

        // This check runs before the shape is read. A SELECT anywhere under a cursor declaration
        // is declined with the cursor reason, even when its shape would convert.
        if (ctx.GetParents().HasOfType<SqlCursorDeclare>(ctx))
        {
            return Decline(node, ctx, CursorReason);
        }

        // There are three outcomes. An unresolved location gets its own issue with no reason text.
        // A decline always carries a non-empty reason, because every Declined path in
        // TryReadUnload and its helpers sets one before returning.
        var read = TryReadUnload(node, op, ctx, out var unload, out var reason);
        if (read == UnloadRead.LocationUnresolved)
        {
            return KeepUnresolvedLocation(node, ctx);
        }
        if (read == UnloadRead.Declined)
        {
            return Decline(node, ctx, reason!);
        }
        // The position check comes after reading, so shape reasons take precedence. Only a fully
        // readable SELECT that is not directly under a TdsStatementSColon gets the position
        // reason.
        if (!IsFreeStandingStatement(ctx))
        {
            return Decline(node, ctx, QueryPositionReason);
        }
        // The null-forgiving operator holds because unload is assigned only on the Converted path.
        return EmitCopyInto(unload!, ctx);
    }

    private static bool IsFreeStandingStatement(T12ToSnowReplacerContext ctx)
        => ctx.Parent is TdsStatementSColon;

    /// <summary>
    /// The original node is returned, so the source text is kept and the reason appears on the same
    /// line as the issue comment.
    /// </summary>
    private SqlStat Decline(SqlSelect node, T12ToSnowReplacerContext ctx, string reason)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SelectIntoStageReadSemantics,
            CommentPos.SameLine, reason);
        return node;
    }

    private SqlStat KeepUnresolvedLocation(SqlSelect node, T12ToSnowReplacerContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.StageTargetUnresolved, CommentPos.SameLine);
        return node;
    }

    private SqlStat EmitCopyInto(UnloadPlan unload, T12ToSnowReplacerContext ctx)
    {
        // The partition expression is wrapped in TO_VARCHAR inside parentheses. For example,
        // PARTITION BY region becomes PARTITION BY (TO_VARCHAR(region)).
        var partition = Sql.ParenthesizedExpr(new List<SqlExpr>
        {
            Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARCHAR"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(unload.Partition) }))
        });

        // The compression text comes from TryMapFormat, so it is SNAPPY for Parquet or GZIP for
        // CSV.
        var compressionOption = Sf.NameExprValue(Sql.SimpleName(CompressionKey), true,
            Sql.SingleNameExpr(unload.Compression));

        // Options are emitted in this order: partition, then file format with its compression,
        // then HEADER = TRUE.
        var options = new List<ISfCopyIntoOption>
        {
            Sf.CopyIntoPartitionBy(partition),
            Sf.FileFormatClause(Sf.FileFormat(Sf.FileTypeKeyword(unload.Format),
                    Sequence.Create<SqlNameExprValue>(new List<SqlNameExprValue> { compressionOption })),
                true, true),
            Sf.NameExprValue(Sql.SimpleName(HeaderOption), true, Sql.SingleNameExpr(TrueLiteral))
        };

        // The target is one identifier built from the resolved stage string, for example
        // @acct_2eone_raw_2ddata/exports/part/. The FROM subquery is the inner select, which
        // already carries any ON clause ORDER BY.
        var statement = Sf.CopyInto(Sql.SimpleName(Sql.Ident(unload.StageTarget)),
            Sf.CopyIntoFromClause(Sql.SubQuery(unload.Inner, true, true)), null,
            Sequence.Create<ISfCopyIntoOption>(options));

        // Each call returns the statement with one more same-line comment, so the notes stack in
        // call order. The stage-name note and the export-only note are always added. The
        // compression note and the CSV partition note are conditional.
        statement = AttachDifferenceNote(statement, ctx, IssueName.StageTargetNamed, unload.StageName);
        statement = AttachDifferenceNote(statement, ctx, IssueName.CopyIntoExportOnly);
        if (unload.CompressionChanged)
        {
            // This is set only when a Parquet GZIP request was mapped to SNAPPY.
            statement = AttachDifferenceNote(statement, ctx, IssueName.CompressionChanged);
        }
        if (unload.Format == FileType.Csv)
        {
            statement = AttachDifferenceNote(statement, ctx, IssueName.PartitionNullSkipped);
        }
        return statement;
    }

    /// <summary>
    /// The message is built against the original node from the context, not the new statement. The
    /// closer text is appended after each message.
    /// </summary>
    private T AttachDifferenceNote<T>(T statement, T12ToSnowReplacerContext ctx, IssueName issue, params object[] args)
        where T : class, ICompound
    {
        var message = EwiProcessor.ProcessEWI(ctx.GetOriginalNode(), ctx, issue, args);
        return statement.AddCommentInPosition(CommentPos.SameLine, message + DiagnosticLineCloser, Sql, ctx.ItemInstance, ctx);
    }

    /// <summary>
    /// Guards run in this order: select shape, extra clauses and start options, EXECUTE MAP, OUT
    /// TABLE, a single ON clause, LOCAL ORDER BY, partition, ON subquery, ORDER BY move, USING
    /// keys, location literal, location resolution, format. Only location resolution yields
    /// LocationUnresolved. Every other failure is Declined.
    /// </summary>
    private static UnloadRead TryReadUnload(SqlSelect node, TdTableOperator op, T12ToSnowReplacerContext ctx, out UnloadPlan? unload, out string reason)
    {
        unload = null;
        reason = string.Empty;
        if (!IsBareStar(node))
        {
            reason = "THE STATEMENT IS NOT A BARE SELECT STAR OVER THE OPERATOR";
            return UnloadRead.Declined;
        }
        // A null clause list counts as having other clauses, so it also declines here.
        if (HasClauseBesidesFrom(node) || HasStartOption(node))
        {
            reason = "THE STATEMENT HAS CLAUSES BESIDES FROM";
            return UnloadRead.Declined;
        }
        if (op.ExecuteMap.HasValue)
        {
            reason = "EXECUTE MAP HAS NO MEASURED COPY INTO CLAUSE";
            return UnloadRead.Declined;
        }
        if (op.OutTableSequence.HasValue)
        {
            reason = "OUT TABLE HAS NO MEASURED COPY INTO CLAUSE";
            return UnloadRead.Declined;
        }
        if (!TryGetSingleOnClause(op, out var onClause))
        {
            reason = "THE OPERATOR DOES NOT HAVE ONE ON CLAUSE";
            return UnloadRead.Declined;
        }
        // An ON clause ORDER BY is moved onto the inner query; only LOCAL ORDER BY
        // has no measured Snowflake clause.
        if (onClause.OrderBy.HasValue && onClause.OrderBy.Value.Local.HasValue)
        {
            reason = "LOCAL ORDER BY HAS NO MEASURED SNOWFLAKE CLAUSE";
            return UnloadRead.Declined;
        }
        if (!TryGetPartitionExpression(onClause, out var partition, out reason))
        {
            return UnloadRead.Declined;
        }
        // The ON expression must be a subquery whose query expression is a plain SqlSelect. Any
        // other query expression type declines.
        if (onClause.OnExpression.Expression is not SqlSubQuery onSubQuery
            || onSubQuery.QueryExpression is not SqlSelect inner)
        {
            reason = "THE ON CLAUSE IS NOT A SUBQUERY";
            return UnloadRead.Declined;
        }
        // inner is replaced by the copy that carries the moved ORDER BY. Without an ON ORDER BY it
        // comes back unchanged.
        if (!TryAppendOnClauseOrder(inner, onClause, ctx, out inner, out reason))
        {
            return UnloadRead.Declined;
        }
        if (!TryReadUsing(op, out var locationExpr, out var storedAs, out var compression, out reason))
        {
            return UnloadRead.Declined;
        }
        // locationExpr is non-null here, because TryReadUsing returns true only after
        // TryReadOnlyArgument found exactly one LOCATION argument.
        if (!TryReadStringLiteral(locationExpr!, out var location))
        {
            reason = "LOCATION IS NOT A STRING LITERAL";
            return UnloadRead.Declined;
        }
        // A literal that is not a well-formed /AZ/ or /s3/ path with valid segments ends here. No
        // reason is set, because the caller uses the separate unresolved-location issue.
        if (!TryResolveLocation(location!, out var stageTarget, out var stageName))
        {
            return UnloadRead.LocationUnresolved;
        }
        if (!TryMapFormat(storedAs!, compression!, out var format, out var snowflakeCompression, out var compressionChanged))
        {
            reason = $"STOREDAS '{storedAs}' WITH COMPRESSION '{compression}' HAS NO MEASURED FILE FORMAT";
            return UnloadRead.Declined;
        }
        unload = new UnloadPlan(inner, partition!, stageTarget!, stageName!, format, snowflakeCompression, compressionChanged);
        return UnloadRead.Converted;
    }

    /// <summary>
    /// Moves the ON clause's ORDER BY onto the inner query. Declines when an
    /// order column names a qualified column, which refers to the ON alias that
    /// COPY INTO does not keep, when the order has no columns, or when the inner
    /// query already has an ORDER BY.
    /// </summary>
    private static bool TryAppendOnClauseOrder(SqlSelect inner, TdTableOperatorOnClause onClause, T12ToSnowReplacerContext ctx, out SqlSelect ordered, out string reason)
    {
        // ordered starts as the input, so the early return for an ON clause with no ORDER BY hands
        // back inner untouched.
        ordered = inner;
        reason = string.Empty;
        if (!onClause.OrderBy.HasValue)
        {
            return true;
        }
        // A missing select body reuses the subquery reason.
        if (inner.SelectBody is not { } body)
        {
            reason = "THE ON CLAUSE IS NOT A SUBQUERY";
            return false;
        }
        var onOrderBy = onClause.OrderBy.Value;
        var orderColumns = new List<SqlOrderByValue>();
        foreach (SqlOrderDirection column in onOrderBy.Columns)
        {
            // The whole expression tree of each order column is searched. Both t.col and f(t.col)
            // decline, while a bare col passes.
            if (column is { Expr: { } expr } && UsesQualifiedName(expr))
            {
                reason = "THE ORDER BY NAMES THE ON ALIAS, WHICH COPY INTO DOES NOT KEEP";
                return false;
            }
            orderColumns.Add(column);
        }
        if (orderColumns.Count == 0)
        {
            reason = "ORDER BY HAS NO EXPRESSIONS";
            return false;
        }
        var clauses = new List<SqlSelectBodyClause>();
        // Existing clauses are kept in order. An existing ORDER BY declines rather than being
        // merged. The moved ORDER BY is appended as the last clause.
        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is SqlOrderBy)
            {
                reason = "THE SUBQUERY ALREADY HAS AN ORDER BY CLAUSE";
                return false;
            }
            clauses.Add(clause);
        }
        clauses.Add(Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(orderColumns, null, false)));
        // The result is a copy of the inner select whose body has the rebuilt clause list.
        ordered = inner.Copy(
            body.Copy(null, null, clauses.ToSeq(), ctx),
            null, null, null, ctx);
        return true;
    }

    /// <summary>
    /// True when the node or any node below it is a qualified name expression.
    /// </summary>
    private static bool UsesQualifiedName(Compound node)
    {
        // Depth-first search that stops at the first qualified name found.
        if (node is SqlQualifiedNameExpr)
        {
            return true;
        }
        foreach (Compound child in node.Children(false))
        {
            if (UsesQualifiedName(child))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The FROM clause must hold exactly one table element. count rejects, for example, FROM
    /// WRITE_NOS(...) t, other_table. found catches a single element that is not a table operator.
    /// </summary>
    private static bool TryGetOperator(SqlSelect node, out TdTableOperator op)
    {
        op = null!;
        var from = node.SelectBody?.FromClause;
        if (from?.Tables is null)
        {
            return false;
        }
        TdTableOperator? found = null;
        var count = 0;
        foreach (var element in from.Tables)
        {
            count++;
            if (element is TdTableOperator candidate)
            {
                found = candidate;
            }
        }
        if (count != 1 || found is null || !IsWriteNos(found.Name))
        {
            return false;
        }
        op = found;
        return true;
    }

    /// <summary>
    /// Accepts a bare WRITE_NOS or TD_SYSFNLIB.WRITE_NOS, compared case-insensitively. Any other
    /// qualifier, or a dotted name whose left part is not a simple name, is rejected.
    /// </summary>
    private static bool IsWriteNos(SqlName name)
    {
        if (name is SqlSimpleName simple)
        {
            return string.Equals(simple.GetName(), WriteNosName, StringComparison.OrdinalIgnoreCase);
        }
        return name is SqlDotName { Left: SqlSimpleName database } dotName
               && string.Equals(dotName.Right.GetName(), WriteNosName, StringComparison.OrdinalIgnoreCase)
               && string.Equals(database.GetName(), "TD_SYSFNLIB", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The select list must have exactly one column, a single-name expression whose text is "*".
    /// Both SELECT a and SELECT *, a fail.
    /// </summary>
    private static bool IsBareStar(SqlSelect node)
    {
        var columns = node.SelectBody?.Columns;
        if (columns is null)
        {
            return false;
        }
        SqlExpr? only = null;
        var count = 0;
        foreach (var column in columns)
        {
            count++;
            only = column;
        }
        return count == 1 && only is SqlSingleNameExpr { Name.Text: "*" };
    }

    /// <summary>
    /// Any clause other than FROM, such as WHERE or GROUP BY, makes this true.
    /// </summary>
    private static bool HasClauseBesidesFrom(SqlSelect node)
    {
        var clauses = node.SelectBody?.SelectBodyClauses;
        if (clauses is null)
        {
            return true;
        }
        foreach (var clause in clauses)
        {
            if (clause is not SqlFromClause)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The loop returns on its first element, so this is an emptiness test: any start option
    /// declines.
    /// </summary>
    private static bool HasStartOption(SqlSelect node)
    {
        var options = node.SelectBody?.StartOptions;
        if (options is null)
        {
            return false;
        }
        foreach (var option in options)
        {
            return true;
        }
        return false;
    }

    private static bool TryGetSingleOnClause(TdTableOperator op, out TdTableOperatorOnClause onClause)
        => TryTakeOnly<TdTableOperatorOnClause>(op.TableOperatorOnClauseSequence, out onClause);

    /// <summary>
    /// The modifier keyword decides the case. HASH declines with its own reason. Any keyword other
    /// than PARTITION, or a missing keyword, is reported as DIMENSION. PARTITION must then have
    /// exactly one BY expression.
    /// </summary>
    private static bool TryGetPartitionExpression(TdTableOperatorOnClause onClause, out SqlExpr? partitionExpr, out string reason)
    {
        partitionExpr = null;
        reason = string.Empty;
        if (!onClause.HashOrPartitionOrDimension.HasValue)
        {
            reason = "THE OPERATOR DOES NOT HAVE ONE PARTITION BY CLAUSE";
            return false;
        }
        var modifier = onClause.HashOrPartitionOrDimension.Value;
        if (modifier.Keyword.HasValue1
            && string.Equals(modifier.Keyword.Value1.Text, HashKeyword, StringComparison.OrdinalIgnoreCase))
        {
            reason = "HASH BY HAS NO MEASURED SNOWFLAKE CLAUSE";
            return false;
        }
        if (!(modifier.Keyword.HasValue1
              && string.Equals(modifier.Keyword.Value1.Text, PartitionKeyword, StringComparison.OrdinalIgnoreCase)))
        {
            reason = "DIMENSION HAS NO MEASURED SNOWFLAKE CLAUSE";
            return false;
        }
        if (!modifier.ByExpressionSequence.HasValue
            || !TryTakeOnly<SqlExpr>(modifier.ByExpressionSequence.Value.ExprSeq, out var expr))
        {
            reason = "PARTITION BY IS NOT A SINGLE EXPRESSION";
            return false;
        }
        partitionExpr = expr;
        return true;
    }

    /// <summary>
    /// Each key may appear at most once, and any unknown key declines at once. A duplicate is
    /// reported with the same reason as a malformed value. LOCATION stays an expression for its
    /// caller to check. STOREDAS and COMPRESSION must be string literals here. COMPRESSION is
    /// required too, with its own reason when absent.
    /// </summary>
    private static bool TryReadUsing(TdTableOperator op, out SqlExpr? locationExpr, out string storedAs, out string compression, out string reason)
    {
        locationExpr = null;
        storedAs = string.Empty;
        compression = string.Empty;
        reason = string.Empty;
        // A missing USING clause is reported with the same reason as missing LOCATION or STOREDAS.
        if (!op.UsingNameValues.HasValue)
        {
            reason = "LOCATION AND STOREDAS ARE NOT BOTH PRESENT AS LITERALS";
            return false;
        }
        var usingClause = op.UsingNameValues.Value;
        var hasLocation = false;
        var hasStoredAs = false;
        var hasCompression = false;
        foreach (var spec in usingClause.UsingSpecs)
        {
            var name = spec.Name.GetName();
            if (string.Equals(name, LocationKey, StringComparison.OrdinalIgnoreCase))
            {
                if (hasLocation || !TryReadOnlyArgument(spec, out locationExpr))
                {
                    reason = "LOCATION IS NOT A SINGLE ARGUMENT";
                    return false;
                }
                hasLocation = true;
            }
            else if (string.Equals(name, StoredAsKey, StringComparison.OrdinalIgnoreCase))
            {
                if (hasStoredAs || !TryReadStringArgument(spec, out storedAs))
                {
                    reason = "STOREDAS IS NOT A SINGLE STRING LITERAL";
                    return false;
                }
                hasStoredAs = true;
            }
            else if (string.Equals(name, CompressionKey, StringComparison.OrdinalIgnoreCase))
            {
                if (hasCompression || !TryReadStringArgument(spec, out compression))
                {
                    reason = "COMPRESSION IS NOT A SINGLE STRING LITERAL";
                    return false;
                }
                hasCompression = true;
            }
            else
            {
                reason = $"THE USING KEY '{name}' HAS NO MEASURED COPY INTO OPTION";
                return false;
            }
        }
        if (!hasLocation || !hasStoredAs)
        {
            reason = "LOCATION AND STOREDAS ARE NOT BOTH PRESENT AS LITERALS";
            return false;
        }
        if (!hasCompression)
        {
            reason = "COMPRESSION IS NOT A SINGLE STRING LITERAL";
            return false;
        }
        return true;
    }

    private static bool TryReadOnlyArgument(TdUsingSpec spec, out SqlExpr? expr)
        => TryTakeOnly<SqlExpr>(spec.ExpressionList, out expr);

    /// <summary>
    /// Returns true only for exactly one item. Zero items leave found null. A second item resets
    /// found to null and returns false.
    /// </summary>
    private static bool TryTakeOnly<T>(IEnumerable<T> items, out T? found)
        where T : class
    {
        found = null;
        foreach (var item in items)
        {
            if (found is not null)
            {
                found = null;
                return false;
            }
            found = item;
        }
        return found is not null;
    }

    private static bool TryReadStringArgument(TdUsingSpec spec, out string value)
    {
        value = string.Empty;
        return TryReadOnlyArgument(spec, out var expr) && TryReadStringLiteral(expr!, out value);
    }

    /// <summary>
    /// Only the three listed literal kinds are accepted, with their quotes stripped. Numeric and
    /// other literals return false.
    /// </summary>
    private static bool TryReadStringLiteral(SqlExpr expr, out string value)
    {
        value = string.Empty;
        if (expr is not SqlLiteralExpr { Literal: var literal })
        {
            return false;
        }
        switch (literal.Kind)
        {
            case Miberia.AnsiSql.AST.LiteralKind.NLiteral:
            case Miberia.AnsiSql.AST.LiteralKind.XString:
            case Miberia.AnsiSql.AST.LiteralKind.String:
                value = LiteralEmitterUtils.RemoveQuotes(literal.Text);
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Converts a <c>/AZ/&lt;account&gt;/&lt;container&gt;/&lt;object-path&gt;</c>
    /// or <c>/s3/...</c> storage URI into a stage target and a named stage, both
    /// derived from the URI. The account and container segments are escaped into
    /// identifier-safe text: hyphen becomes <c>_2d</c>, dot becomes <c>_2e</c>,
    /// underscore becomes <c>_5f</c>, and letters are lowercased. The escaping
    /// keeps two URIs that differ only in separator on two stages.
    /// </summary>
    private static bool TryResolveLocation(string location, out string stageTarget, out string stageName)
    {
        // Worked example: /AZ/acct.one/raw-data/exports/part/ gives rest
        // acct.one/raw-data/exports/part/, accountEnd 8, containerEnd 17 and container length 8.
        // The segments become acct_2eone and raw_2ddata. The stage name is @acct_2eone_raw_2ddata,
        // and the target is that name followed by /exports/part/.
        stageTarget = string.Empty;
        stageName = string.Empty;
        if (location.Length < AzureScheme.Length)
        {
            return false;
        }
        // Both scheme prefixes are four characters, so the Azure prefix length slices an S3
        // location correctly as well. The match is case-insensitive.
        var scheme = location.Substring(0, AzureScheme.Length);
        if (!scheme.Equals(AzureScheme, StringComparison.OrdinalIgnoreCase)
            && !scheme.Equals(S3Scheme, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        var rest = location.Substring(AzureScheme.Length);
        var accountEnd = rest.IndexOf('/');
        // An empty account (/AZ//x) or no slash at all fails here.
        if (accountEnd <= 0)
        {
            return false;
        }
        var containerEnd = rest.IndexOf('/', accountEnd + 1);
        // An empty container segment, or a missing second slash (IndexOf returns -1), fails here.
        if (containerEnd <= accountEnd + 1)
        {
            return false;
        }
        var objectPath = rest.Substring(containerEnd + 1);
        if (!TryStageSegment(rest.Substring(0, accountEnd), out var account)
            || !TryStageSegment(rest.Substring(accountEnd + 1, containerEnd - accountEnd - 1), out var container)
            || !IsObjectPath(objectPath))
        {
            return false;
        }
        stageName = "@" + account + "_" + container;
        stageTarget = stageName + "/" + objectPath;
        return true;
    }

    /// <summary>
    /// Any character outside letters, digits, hyphen, dot and underscore fails the segment. For
    /// example, a space or a percent sign makes the whole location unresolved.
    /// </summary>
    private static bool TryStageSegment(string segment, out string identifier)
    {
        identifier = string.Empty;
        if (string.IsNullOrEmpty(segment))
        {
            return false;
        }
        var builder = new List<char>(segment.Length);
        foreach (var character in segment)
        {
            switch (character)
            {
                case '-':
                    builder.AddRange(['_', '2', 'd']);
                    break;
                case '.':
                    builder.AddRange(['_', '2', 'e']);
                    break;
                case '_':
                    builder.AddRange(['_', '5', 'f']);
                    break;
                default:
                    if (!IsIdentifierChar(character))
                    {
                        return false;
                    }
                    builder.Add(char.ToLowerInvariant(character));
                    break;
            }
        }
        identifier = new string(builder.ToArray());
        // The escaped text must start with a lowercase letter or an underscore. An escaped first
        // character always starts with an underscore, so it passes. A segment such as 9acct is
        // rejected.
        return identifier[0] is (>= 'a' and <= 'z') or '_';
    }

    /// <summary>
    /// A conservative check for the rest of the path: at least one character
    /// besides slashes, and every other character a word character, hyphen or dot.
    /// </summary>
    private static bool IsObjectPath(string path)
    {
        // Slashes are skipped entirely, so a//b passes. A path made only of slashes, or an empty
        // path, fails because no other character was seen.
        var hasSegment = false;
        foreach (var character in path)
        {
            if (character == '/')
            {
                continue;
            }
            hasSegment = true;
            if (!IsIdentifierChar(character) && character != '-' && character != '.')
            {
                return false;
            }
        }
        return hasSegment;
    }

    private static bool IsIdentifierChar(char character)
        => (character is >= 'a' and <= 'z') || (character is >= 'A' and <= 'Z')
           || (character is >= '0' and <= '9') || character == '_';

    /// <summary>
    /// Exactly two combinations map. PARQUET with GZIP becomes Parquet with SNAPPY, flagged as
    /// changed. CSV with GZIP keeps GZIP. Any other pair returns false, and the default output
    /// values are not used.
    /// </summary>
    private static bool TryMapFormat(string storedAs, string compression, out FileType format, out string compressionText, out bool compressionChanged)
    {
        format = FileType.Csv;
        compressionText = string.Empty;
        compressionChanged = false;
        if (storedAs.Equals(ParquetFormat, StringComparison.OrdinalIgnoreCase)
            && compression.Equals("GZIP", StringComparison.OrdinalIgnoreCase))
        {
            format = FileType.Parquet;
            compressionText = SnappyCompression;
            compressionChanged = true;
            return true;
        }
        if (storedAs.Equals("CSV", StringComparison.OrdinalIgnoreCase)
            && compression.Equals("GZIP", StringComparison.OrdinalIgnoreCase))
        {
            format = FileType.Csv;
            compressionText = "GZIP";
            return true;
        }
        return false;
    }

    private sealed record UnloadPlan(
        SqlSelect Inner,
        SqlExpr Partition,
        string StageTarget,
        string StageName,
        FileType Format,
        string Compression,
        bool CompressionChanged);

    /// <summary>
    /// LocationUnresolved is kept apart from Declined so NewNode can attach the unresolved-stage
    /// issue instead of a reason.
    /// </summary>
    private enum UnloadRead
    {
        Converted,
        Declined,
        LocationUnresolved
    }
}
