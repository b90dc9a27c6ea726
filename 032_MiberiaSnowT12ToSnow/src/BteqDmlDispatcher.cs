/*
 * Turns one DML statement found inside a BTEQ import into Snowflake statements, which it appends
 * to the request's target. Dispatch picks the output by statement type. A plain INSERT becomes a
 * single COPY INTO the target table. An INSERT under a positive literal REPEAT, and UPDATE,
 * DELETE, MERGE and SELECT, first load the file into the sc_import_staging table, then run a
 * rewritten statement against it, and end by dropping that table. CALL and named EXECUTE go to the
 * exec/call emitter. File columns are read either positionally or by fixed-width substrings, and
 * USING host parameters in INSERT values are replaced by those file expressions or by staging
 * column names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

internal static class BteqDmlDispatcher
{
    /// <summary>
    /// Extra first staging column used only on the REPEAT path; it is passed with the repeat limit
    /// to the limited insert from staging.
    /// </summary>
    private const string SequenceColumnName = "sc_seq";
    /// <summary>
    /// Snowflake's per-file row number, copied into sc_seq because it is the first select
    /// expression, in the same position as sc_seq in the column list.
    /// </summary>
    private const string FileRowNumberMetadataColumn = "METADATA$FILE_ROW_NUMBER";
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Accepts exactly the cases Dispatch handles, so true here means Dispatch will emit something;
    /// EXECUTE counts only when its body names the routine with a plain SqlName.
    /// </summary>
    public static bool CanDispatch(ISqlStatement dml) =>
        dml is SqlInsertStatement or SqlUpdateStatement or SqlDelete or
               SqlMergeStatement or SqlSelect or SqlCall
            or SqlExecute { ExecuteBody: SqlExecuteBodyName { Name: SqlName } };

    /// <summary>
    /// Returns false and emits nothing for any other statement type; the REPEAT-guarded insert case
    /// must stay above the plain insert case, which matches every insert.
    /// </summary>
    public static bool Dispatch(ISqlStatement dml, BteqImportRequest req, TdsRepeat repeat)
    {
        switch (dml)
        {
            // Only a REPEAT whose argument is an integer literal above zero takes the staging
            // path; any other insert falls through to the direct COPY.
            case SqlInsertStatement insertStatement when
                TryGetRepeatLimit(repeat, out var repeatLimit):
                EmitInsertWithRepeatLimit(insertStatement, req, repeatLimit);
                return true;

            case SqlInsertStatement insertStatement:
                EmitInsertCopyInto(insertStatement, req);
                return true;

            case SqlUpdateStatement update:
                EmitStagingPattern(
                    update,
                    req,
                    applyLayoutContext: true,
                    (typedDml, fromOption) => BteqImportStagingPatternHelper.BuildUpdateWithStaging(
                        typedDml,
                        fromOption));
                return true;

            case SqlDelete delete:
                EmitStagingPattern(
                    delete,
                    req,
                    applyLayoutContext: true,
                    (typedDml, _) => BteqImportStagingPatternHelper.BuildDeleteWithUsing(typedDml));
                return true;

            case SqlMergeStatement merge:
            {
                // The source alias is read from the merge as written, before EmitStagingPattern
                // rewrites it, and MERGE is transformed without the USING column layout.
                string mergeAlias = BteqImportStagingPatternHelper.ExtractMergeSourceAlias(merge);
                EmitStagingPattern(
                    merge,
                    req,
                    applyLayoutContext: false,
                    (typedDml, _) => BteqImportStagingPatternHelper.BuildMergeWithStaging(typedDml, mergeAlias));
                return true;
            }

            case SqlSelect selectStatement:
                EmitSelectWithStaging(selectStatement, req);
                return true;

            case SqlCall call:
                BteqExecCallEmitter.Emit(call.RoutineInvocation, req);
                return true;

            case SqlExecute { ExecuteBody: SqlExecuteBodyName { Name: SqlName name } nameBody }:
                BteqExecCallEmitter.Emit(BteqExecCallEmitter.BuildRoutineInvocationFromExec(name, nameBody), req);
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// The column list comes from the INSERT itself, or from the request's column names when the
    /// INSERT has none.
    /// </summary>
    private static void EmitInsertCopyInto(SqlInsertStatement insertStatement, BteqImportRequest req)
    {
        string target = NamingUtils.GetNonTopLevelObjectName(insertStatement);
        IReadOnlyList<string> cols = ExtractInsertColumnList(insertStatement) ?? req.ColumnNames;

        TargetUtils.Add(req.Target, BteqCopyIntoBuilder.Build(
            target,
            cols,
            BuildInsertSelectExpressions(insertStatement, req),
            req.PathInfo,
            req.Delimiter,
            req.SkipHeader));
    }

    /// <summary>
    /// Emits four statements in order: create staging with sc_seq, copy the file into it, insert
    /// into the target from staging under the limit, drop staging.
    /// </summary>
    private static void EmitInsertWithRepeatLimit(
        SqlInsertStatement insertStatement,
        BteqImportRequest req,
        int repeatLimit)
    {
        string target = NamingUtils.GetNonTopLevelObjectName(insertStatement);
        IReadOnlyList<string> cols = ExtractInsertColumnList(insertStatement) ?? req.ColumnNames;

        TargetUtils.Add(req.Target, BteqImportStagingPatternHelper.BuildCreateStagingTableFromUsing(
            req.UsingModifier,
            SequenceColumnName));

        // Columns and expressions must line up; with ColumnNames [a, b] the copy gets columns
        // [sc_seq, a, b] and expressions [row number, file expression for a, file expression for
        // b].
        var columns = new List<string> { SequenceColumnName };
        columns.AddRange(req.ColumnNames);
        var copySelectExprs = new List<SqlExpr> { Sql.SingleNameExpr(FileRowNumberMetadataColumn) };
        copySelectExprs.AddRange(BuildSelectExpressions(req));

        TargetUtils.Add(req.Target, BteqCopyIntoBuilder.Build(
            "sc_import_staging",
            columns,
            copySelectExprs,
            req.PathInfo,
            req.Delimiter,
            req.SkipHeader));

        TargetUtils.Add(req.Target, BteqImportStagingPatternHelper.BuildInsertFromStagingWithLimit(
            target,
            cols,
            BuildInsertFromStagingSelectExpressions(insertStatement, req),
            SequenceColumnName,
            repeatLimit));

        TargetUtils.Add(req.Target, BteqImportStagingPatternHelper.BuildDropStagingTable());
    }

    /// <summary>
    /// Shared path for UPDATE, DELETE and MERGE: load staging, emit the statement rebuilt by the
    /// caller's delegate with the staging FROM option (the DELETE builder ignores it), then drop
    /// staging.
    /// </summary>
    private static void EmitStagingPattern<TDml>(
        TDml dml,
        BteqImportRequest req,
        bool applyLayoutContext,
        Func<TDml, SqlUpdateFromOption?, SqlStat> buildBulkDml)
        where TDml : class, ISqlStatement
    {
        EmitStagingPreamble(req);

        // If the transform returns null or a different statement type, the untransformed statement
        // is used instead.
        var transformedDml = applyLayoutContext
            ? (BteqImportStagingPatternHelper.TransformDmlWithLayoutContext(dml, req.ColumnNames, req.Ctx) as TDml ?? dml)
            : (BteqImportStagingPatternHelper.TransformDml(dml, req.Ctx) as TDml ?? dml);

        var bulkDml = buildBulkDml(transformedDml, BteqImportStagingPatternHelper.BuildStagingFromOption());
        TargetUtils.Add(req.Target, bulkDml);

        TargetUtils.Add(req.Target, BteqImportStagingPatternHelper.BuildDropStagingTable());
    }

    /// <summary>
    /// Same load-query-drop sequence as EmitStagingPattern, but the staging table is added to the
    /// SELECT's FROM clause instead of using a FROM option.
    /// </summary>
    private static void EmitSelectWithStaging(SqlSelect selectStatement, BteqImportRequest req)
    {
        EmitStagingPreamble(req);

        var transformedSelect = BteqImportStagingPatternHelper.TransformDmlWithLayoutContext(
            selectStatement,
            req.ColumnNames,
            req.Ctx) as SqlSelect ?? selectStatement;
        var bulkSelect = BteqImportStagingPatternHelper.AddStagingToSelectFromClause(transformedSelect);

        TargetUtils.Add(req.Target, Sf.Stat(bulkSelect, true));
        TargetUtils.Add(req.Target, BteqImportStagingPatternHelper.BuildDropStagingTable());
    }

    /// <summary>
    /// Staging is created from the USING modifier with no sequence column, so its columns are just
    /// req.ColumnNames.
    /// </summary>
    private static void EmitStagingPreamble(BteqImportRequest req)
    {
        // Create staging table.
        TargetUtils.Add(req.Target, BteqImportStagingPatternHelper.BuildCreateStagingTableFromUsing(req.UsingModifier, null));

        // COPY INTO staging table.
        TargetUtils.Add(req.Target, BteqCopyIntoBuilder.Build(
            "sc_import_staging",
            req.ColumnNames,
            BuildSelectExpressions(req),
            req.PathInfo,
            req.Delimiter,
            req.SkipHeader));
    }

    /// <summary>
    /// Without widths there is one positional expression per column name; with widths, the count
    /// follows the widths list.
    /// </summary>
    private static List<SqlExpr> BuildSelectExpressions(BteqImportRequest req)
    {
        var widths = req.ColumnWidths;
        if (widths is null)
        {
            return BteqCopyIntoBuilder.PositionalSelectExpressions(req.ColumnNames.Count);
        }

        return BteqCopyIntoBuilder.SubstringSelectExpressions(widths);
    }

    /// <summary>
    /// Falls back to plain file expressions when the INSERT has no recognizable values list.
    /// </summary>
    private static IReadOnlyList<SqlExpr> BuildInsertSelectExpressions(
        SqlInsertStatement insertStatement,
        BteqImportRequest req)
    {
        if (!TryGetInsertParts(insertStatement, out _, out var valuesExprs) || valuesExprs is null)
        {
            return BuildSelectExpressions(req);
        }

        // Substitute using-column references with the matching file column expressions.
        var fileExprByName = BuildFileExprByUsingName(req);
        // Matching is case-insensitive; for example, with columns [a, b], VALUES (:B, 5) becomes
        // [file expression for b, 5], and unknown parameters stay as written.
        return valuesExprs.Select(e =>
            e is SqlHostParameterName p && fileExprByName.TryGetValue(p.GetName(NameFormat.Normalized), out var fileExpr)
                ? fileExpr
                : e).ToList();
    }

    /// <summary>
    /// Staging already holds the file columns by name, so USING parameters become bare column
    /// references, not file expressions.
    /// </summary>
    private static IReadOnlyList<SqlExpr> BuildInsertFromStagingSelectExpressions(
        SqlInsertStatement insertStatement,
        BteqImportRequest req)
    {
        if (!TryGetInsertParts(insertStatement, out _, out var valuesExprs) || valuesExprs is null)
        {
            // The fallback selects every staging column in USING order.
            return req.ColumnNames.Select(c => Sql.SingleNameExpr(c)).ToList();
        }

        var validUsingColumns = new HashSet<string>(req.ColumnNames, StringComparer.OrdinalIgnoreCase);
        return valuesExprs.Select(e =>
            e is SqlHostParameterName p && validUsingColumns.Contains(p.GetName(NameFormat.Normalized))
                ? Sql.SingleNameExpr(p.GetName(NameFormat.Normalized))
                : e).ToList();
    }

    /// <summary>
    /// Yields parts only for INSERT INTO with a column/values sequence or a values constructor, and
    /// sets both outputs to null when it returns false.
    /// </summary>
    private static bool TryGetInsertParts(
        SqlInsertStatement insertStatement,
        out IReadOnlyList<string>? columnList,
        out IReadOnlyList<SqlExpr>? valuesExprs)
    {
        if (insertStatement.Body is not SqlInsertIntoBody intoBody)
        {
            columnList = null;
            valuesExprs = null;
            return false;
        }

        switch (intoBody.InsertBody.Value)
        {
            case TdInsertColumnsValuesSequence seq:
                columnList = ExtractSimpleNames(seq.ColumnNamesSequence.ColumnNames);
                valuesExprs = seq.ValuesSequence.Expressions.ToList();
                return true;

            case SqlInsertValuesConstructor constructor:
                // A values constructor may omit its column list, which gives a null list here even
                // though the method returns true.
                columnList = constructor.ColumnList.HasValue
                    ? ExtractSimpleNames(constructor.ColumnList.Value.ColumnList)
                    : null;
                valuesExprs = constructor.TableValueConstructor.ToList();
                return true;

            default:
                columnList = null;
                valuesExprs = null;
                return false;
        }
    }

    /// <summary>
    /// Entries that are not simple names are dropped, so the result can be shorter than the input.
    /// </summary>
    private static IReadOnlyList<string> ExtractSimpleNames(IEnumerable<SqlExpr> exprs)
    {
        return exprs.OfType<SqlSingleNameExpr>().Select(n => n.GetName()).ToList();
    }

    /// <summary>
    /// Pairs each column name with the file expression at the same index; if two names differ only
    /// in case, the later one wins.
    /// </summary>
    private static Dictionary<string, SqlExpr> BuildFileExprByUsingName(BteqImportRequest req)
    {
        var fileExprs = BuildSelectExpressions(req);
        var map = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < req.ColumnNames.Count; i++)
        {
            map[req.ColumnNames[i]] = fileExprs[i];
        }
        return map;
    }

    /// <summary>
    /// Extracts the column list of an INSERT statement, returns null if not available.
    /// </summary>
    private static IReadOnlyList<string>? ExtractInsertColumnList(SqlInsertStatement insertStatement)
    {
        // The return value is not needed: on failure columnList is null, so callers fall back to
        // the request's column names.
        TryGetInsertParts(insertStatement, out var columnList, out _);
        return columnList;
    }

    /// <summary>
    /// Extracts an integer limit from a literal REPEAT argument.
    /// </summary>
    private static bool TryGetRepeatLimit(TdsRepeat repeat, out int limit)
    {
        // TryParse also writes 0 on failure, and the limit > 0 check rejects zero and negative
        // values, so those inserts use the plain COPY path.
        limit = 0;
        if (repeat.LoopArg is { HasValue1: true, Value1: TdsLiteral literal } && int.TryParse(literal.Text, out limit) && limit > 0)
        {
            return true;
        }

        return false;
    }
}
