/*
 * Turns Oracle DML that hands values back through RETURNING ... INTO, or that captures a ROWID
 * into a variable, into a short list of Snow scripting statements that replace the single source
 * statement. CanRewrite and Rewrite both call ComputePlan, which picks one RewritePlan from the
 * statement shape. Rewrite then builds that plan's output. The count plan becomes the DML followed
 * by an assignment from SQLROWCOUNT. Other RETURNING plans become a SELECT ... INTO that reuses
 * the DML's FROM and WHERE, placed before or after the DML depending on which columns the UPDATE
 * changes. The ROWID plans use an SC_ROW_UID column and the captured variable as a locator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using static Miberia.Snow.Common.FunctionArgumentUtils;

namespace Miberia.Snow.OraToSnow;

internal static class OraReturningIntoRewriter
{
    /// <summary>
    /// Shorthands for the singleton emitters that every node-building step below uses to create
    /// Oracle and generic SQL AST nodes.
    /// </summary>
    private static OraEmit Ora => OraEmit.Instance;
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Tests the node it is given, whereas Rewrite plans from ctx.OriginalNode, so both give the
    /// same answer only when those two statements have the same shape.
    /// </summary>
    internal static bool CanRewrite(OraStat node, OraToSnowContext ctx, OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        => ctx.IsSnowScriptTarget() && ComputePlan(node, ctx, conversionService, rowIdLocatorTablesRegistry) != RewritePlan.None;

    /// <summary>
    /// Returns the replacement statements in execution order, or null when no plan applies or a
    /// builder cannot express the targets.
    /// </summary>
    internal static OraStat[]? Rewrite(OraStat node, OraToSnowContext ctx, OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
    {
        // The plan and the RETURNING clause are read from the original statement, while every
        // emitted statement is built from node's statement; with no original OraStat or a
        // non-script target, nothing is rewritten.
        if (ctx.OriginalNode is not OraStat original || !ctx.IsSnowScriptTarget())
        {
            return null;
        }

        var plan = ComputePlan(original, ctx, conversionService, rowIdLocatorTablesRegistry);
        // The ROWID plans return before GetReturning runs, which matters for INSERT because
        // GetReturning yields null for anything but UPDATE or DELETE.
        if (plan == RewritePlan.InsertRowIdCapture)
        {
            return RewriteInsertRowIdCapture(node, original, ctx);
        }
        if (plan == RewritePlan.UpdateDeleteRowIdCapture)
        {
            return RewriteUpdateDeleteRowIdCapture(node, original, ctx);
        }

        var returning = GetReturning(original.Stat);
        if (plan == RewritePlan.None || returning is null)
        {
            return null;
        }

        // The DML with its RETURNING clause removed is shared by every remaining plan.
        var rewrittenDml = Ora.Stat(DropReturning(node.Stat, ctx));
        if (plan == RewritePlan.CountRowCount)
        {
            // The null-forgiving use of ScalarTargetName is backed by ComputePlan, which picks
            // CountRowCount only when that name is non-null. Example: DELETE FROM t WHERE a = 1
            // RETURNING COUNT(*) INTO n gives DELETE FROM t WHERE a = 1; n := SQLROWCOUNT.
            var countAssignment = Ora.Stat(
                Ora.PlAssignmentStatement(
                    Ora.PlExpressionTarget(Sql.SingleNameExpr(ScalarTargetName(returning.RetuningIntoClause)!)),
                    Sql.SingleNameExpr("SQLROWCOUNT")));
            return [rewrittenDml, countAssignment];
        }

        // Built from node.Stat, which still has its RETURNING clause; only its FROM and WHERE are
        // read. A null result abandons the whole rewrite rather than emitting the DML alone.
        var selectInto = BuildSelectInto(node.Stat, returning);
        if (selectInto is null)
        {
            return null;
        }

        var select = Ora.Stat(selectInto);
        return plan == RewritePlan.SelectThenDml
            ? [select, rewrittenDml]
            : [rewrittenDml, select];
    }

    /// <summary>
    /// The checks run in a fixed order: ROWID capture plans first, then a statement filter to
    /// UPDATE or DELETE with RETURNING, then the expression and target checks, and last the UPDATE
    /// column-overlap analysis that decides the SELECT's position.
    /// </summary>
    private static RewritePlan ComputePlan(OraStat node, OraToSnowContext ctx, OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
    {
        if (IsInsertRowIdCapture(node, ctx, conversionService, rowIdLocatorTablesRegistry))
        {
            return RewritePlan.InsertRowIdCapture;
        }
        if (IsUpdateDeleteRowIdCapture(node, ctx, conversionService, rowIdLocatorTablesRegistry))
        {
            return RewritePlan.UpdateDeleteRowIdCapture;
        }

        if (node?.Stat is not (OraUpdateStatement or OraDeleteStatement))
        {
            return RewritePlan.None;
        }

        var returning = GetReturning(node.Stat);
        if (returning is null)
        {
            return RewritePlan.None;
        }

        var isUpdate = node.Stat is OraUpdateStatement;
        var returningExprs = returning.ExprSequence;
        var into = returning.RetuningIntoClause;
        var isBulk = into is OraPlBulkCollectIntoClause;

        // A ROWID among the RETURNING expressions is only handled by the decorated capture plans
        // above; here it always yields None.
        if (returningExprs.Any(IsRowId))
        {
            return RewritePlan.None;
        }

        // COUNT is accepted only as the sole, non-bulk expression, and it maps to the row count
        // only when exactly one plain variable name receives it.
        if (!isBulk && returningExprs.Count == 1 && IsCount(returningExprs.First))
        {
            return into.Arguments.Count == 1 && ScalarTargetName(into) is not null
                ? RewritePlan.CountRowCount
                : RewritePlan.None;
        }

        // Any other function call in RETURNING disqualifies the statement.
        if (returningExprs.Any(expr => expr is SqlFunctionExpr))
        {
            return RewritePlan.None;
        }

        if (isBulk)
        {
            // A bulk target needs exactly one expression and a dense collection that does not
            // resolve to record field names, because the SELECT fills it with one ARRAY_AGG value.
            if (returningExprs.Count != 1
                || !TryGetBulkTargetName(into, out var bulkTarget)
                || !OraCollectionHelper.IsDenseCollection(ctx.SymbolResolver, bulkTarget)
                || OraCollectionHelper.TryGetRecordCollectionFieldNames(ctx.SymbolResolver, bulkTarget, out _))
            {
                return RewritePlan.None;
            }
        }
        else if (into.Arguments.Count != returningExprs.Count
                 || !into.Arguments.All(IsPlainScalarTarget))
        {
            return RewritePlan.None;
        }

        if (!isUpdate)
        {
            // DELETE removes the rows; capture the RETURNING values first.
            return RewritePlan.SelectThenDml;
        }

        // The SELECT reads from the UPDATE target, so only a plain table name can be used.
        if (((OraUpdateStatement)node.Stat).TargetTable.First is not SqlUpdateTargetName
            || !TryComputeColumnSets((OraUpdateStatement)node.Stat, returningExprs,
                out var predicateColumns, out var setColumns, out var returnedColumns))
        {
            return RewritePlan.None;
        }

        // Example: UPDATE t SET a = a + 1 WHERE b = 2 RETURNING a INTO x has predicate {b} and set
        // {a}. They are disjoint, so a SELECT run after the UPDATE finds the same rows and reads
        // the new a.
        if (!predicateColumns.Overlaps(setColumns))
        {
            return RewritePlan.DmlThenSelect;
        }

        // Example: UPDATE t SET a = 2 WHERE a = 1 RETURNING c INTO x has a predicate that overlaps
        // the SET columns, but {c} does not, so reading c before the UPDATE gives the same values.
        // RETURNING a there would yield None.
        return !returnedColumns.Overlaps(setColumns)
            ? RewritePlan.SelectThenDml
            : RewritePlan.None; // must materialize before the UPDATE; not composable
    }

    /// <summary>
    /// Applies when ROWID conversion is enabled, the INSERT carries a capture-variable decoration,
    /// the registry records that variable as converted, the target resolves to a table name, and
    /// that table requires SC_ROW_UID.
    /// </summary>
    private static bool IsInsertRowIdCapture(OraStat node, OraToSnowContext ctx, OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        => conversionService.EnableRowIdConversion
           && node.Stat is SqlInsertStatement insert
           && OraDecorations.GetRowIdInsertCaptureVariable(insert, ctx.ItemInstance) is { } variableName
           && rowIdLocatorTablesRegistry.HasConvertedRowIdInsertCapture(
               ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(variableName))
           && insert.Body is SqlInsertIntoBody insertIntoBody
           && TryGetInsertTargetTableName(insertIntoBody.InsertionTarget, out var tableName)
           && OraRowIdConversionUtils.RequiresScRowUid(tableName, ctx, rowIdLocatorTablesRegistry);

    /// <summary>
    /// Only the VALUES form with an explicit column list is handled; any other INSERT body returns
    /// null even though CanRewrite reported a plan.
    /// </summary>
    private static OraStat[]? RewriteInsertRowIdCapture(OraStat node, OraStat original, OraToSnowContext ctx)
    {
        if (original.Stat is not SqlInsertStatement originalInsert
            || OraDecorations.GetRowIdInsertCaptureVariable(originalInsert, ctx.ItemInstance) is not { } variableName
            || node.Stat is not SqlInsertStatement insert
            || insert.Body is not SqlInsertIntoBody insertIntoBody
            || insertIntoBody.InsertBody is not { HasValue: true, Value: SqlInsertValuesConstructor insertValues }
            || insertValues.ColumnList is not { HasValue: true } originalColumnList)
        {
            return null;
        }

        // The new column and its value are both prepended so their positions stay aligned.
        // Example: INSERT INTO t (a, b) VALUES (1, 2) becomes INSERT INTO t (SC_ROW_UID, a, b)
        // VALUES (:v, 1, 2).
        var columns = new List<SqlExpr> { Sql.SingleNameExpr("SC_ROW_UID") };
        columns.AddRange(originalColumnList.Value.ColumnList);
        var columnList = Sql.InsertColumnList(Sequence.Create<SqlExpr, SqlComma>(columns));
        var values = new List<SqlExpr> { Sql.HostParameterName(Sql.SingleNameExpr(variableName)) };
        values.AddRange(insertValues.TableValueConstructor);
        var rewrittenInsert = insert.Copy(
            body: Sql.InsertIntoBody(
                insertIntoBody.InsertionTarget,
                insertIntoBody.Into.HasValue,
                Sql.InsertValuesConstructor(
                    columnList,
                    insertValues.OverrideClause.Value,
                    true,
                    Sequence.Create<SqlExpr, SqlComma>(values),
                    true,
                    (SqlUsing)insertValues.UsingClause)),
            trackerTokenSource: ctx);

        var bindExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("UUID_STRING"),
            Sql.ArgumentList());
        // The variable is assigned UUID_STRING() before the INSERT runs, so the inserted row's
        // SC_ROW_UID equals the value the variable holds afterwards. Swapping the two statements
        // would insert the variable's previous value.
        var bindAssignment = Ora.PlAssignmentStatement(
            Ora.PlExpressionTarget(Sql.SingleNameExpr(variableName)),
            bindExpr);

        return
        [
            Ora.Stat(bindAssignment),
            Ora.Stat(rewrittenInsert),
        ];
    }

    /// <summary>
    /// Accepts a direct table name or a single-table expression reduced to its base table name; any
    /// other target gives false with a null name.
    /// </summary>
    private static bool TryGetInsertTargetTableName(SqlInsertionTarget insertionTarget, out SqlName? tableName)
    {
        tableName = insertionTarget switch
        {
            SqlInsertionTargetName { InsertionTarget: { } directTarget } => directTarget,
            OraInsertionTargetTableExpression { TableExpression: ISqlSingleTableReference tableReference } => tableReference.GetBaseTableName(),
            _ => null
        };
        return tableName is not null;
    }

    /// <summary>
    /// Yields a clause only for UPDATE and DELETE statements whose RETURNING option is present.
    /// </summary>
    private static OraReturningClause? GetReturning(ISqlStatement? stat) => stat switch
    {
        OraUpdateStatement { ReturningClause: { HasValue: true, Value: var returning } } => returning,
        OraDeleteStatement { ReturningClause: { HasValue: true, Value: var returning } } => returning,
        _ => null
    };

    /// <summary>
    /// Replaces the RETURNING option with an empty one on a copy; any other statement comes back
    /// unchanged.
    /// </summary>
    private static ISqlStatement DropReturning(ISqlStatement stat, OraToSnowContext ctx)
        => stat switch
        {
            OraUpdateStatement update => update.Copy(returningClause: new Option<OraReturningClause>(), trackerTokenSource: ctx),
            OraDeleteStatement delete => delete.Copy(returningClause: new Option<OraReturningClause>(), trackerTokenSource: ctx),
            _ => stat
        };

    /// <summary>
    /// Mirrors IsInsertRowIdCapture for UPDATE and DELETE, and also requires a WHERE clause,
    /// because that clause is what the locator SELECT reuses.
    /// </summary>
    private static bool IsUpdateDeleteRowIdCapture(OraStat node, OraToSnowContext ctx, OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        => conversionService.EnableRowIdConversion
           && node.Stat is { } compound
           && compound is OraUpdateStatement or OraDeleteStatement
           && OraDecorations.GetRowIdInsertCaptureVariable(compound, ctx.ItemInstance) is { } variableName
           && rowIdLocatorTablesRegistry.HasConvertedRowIdInsertCapture(
               ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(variableName))
           && GetWhereClause(node.Stat) is not null
           && OraRowIdTransformationUtils.TryGetUpdateOrDeleteTargetTableName(node.Stat, out var tableName)
           && tableName is not null
           && OraRowIdConversionUtils.RequiresScRowUid(tableName, ctx, rowIdLocatorTablesRegistry);

    /// <summary>
    /// Example: DELETE FROM t WHERE a = 1 RETURNING ROWID INTO v becomes SELECT SC_ROW_UID INTO :v
    /// FROM t WHERE a = 1, followed by DELETE FROM t WHERE SC_ROW_UID = :v.
    /// </summary>
    private static OraStat[]? RewriteUpdateDeleteRowIdCapture(OraStat node, OraStat original, OraToSnowContext ctx)
    {
        if (original.Stat is not { } compound
            || OraDecorations.GetRowIdInsertCaptureVariable(compound, ctx.ItemInstance) is not { } variableName
            || GetWhereClause(node.Stat) is null)
        {
            return null;
        }

        return
        [
            Ora.Stat(BuildLocatorSelect(node.Stat, variableName)),
            Ora.Stat(ReplaceWhereWithLocator(DropReturning(node.Stat, ctx), variableName, ctx))
        ];
    }

    /// <summary>
    /// Reads SC_ROW_UID from the same FROM and WHERE as the DML, binding the result into the
    /// capture variable.
    /// </summary>
    private static SqlSelect BuildLocatorSelect(ISqlStatement transformedDml, string variableName)
    {
        var columns = Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { Sql.SingleNameExpr("SC_ROW_UID") });
        var into = Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
        {
            BindTarget(variableName)
        }));
        var body = Sql.SelectBody(
            columns: columns,
            selectBodyClauses: Sql.SelectBodySequence(
                into,
                BuildFromClause(transformedDml),
                GetWhereClause(transformedDml)));
        return Sql.Select(body);
    }

    /// <summary>
    /// For UPDATE, every WHERE option in the option list is replaced by the locator predicate; for
    /// DELETE, the WHERE is set directly. Other statements pass through unchanged.
    /// </summary>
    private static ISqlStatement ReplaceWhereWithLocator(ISqlStatement stat, string variableName, OraToSnowContext ctx)
    {
        var predicate = Sql.Eql(
            Sql.SingleNameExpr("SC_ROW_UID"),
            Sql.HostParameterName(Sql.SingleNameExpr(variableName)));
        switch (stat)
        {
            case OraUpdateStatement update:
            {
                var options = update.UpdateOptions.Select(option => option is SqlUpdateWhereOption
                    ? Sql.UpdateWhereOption(Sql.WhereClause(predicate))
                    : option).ToList();
                return update.Copy(updateOptions: Sequence.Create(options), trackerTokenSource: ctx);
            }
            case OraDeleteStatement delete:
                return delete.Copy(where: Option.New(Sql.WhereClause(predicate)), trackerTokenSource: ctx);
            default:
                return stat;
        }
    }

    private static bool IsRowId(SqlExpr expr)
        => OraRowIdTransformationUtils.IsRowIdExpr(expr);

    /// <summary>
    /// Matches the function name without regard to case and ignores its arguments, so COUNT(x)
    /// qualifies just as COUNT(*) does.
    /// </summary>
    private static bool IsCount(SqlExpr expr)
        => expr is SqlFunctionExpr function
           && function.GetFunctionName().Equals("COUNT", StringComparison.OrdinalIgnoreCase);

    private static bool IsPlainScalarTarget(SqlArgumentBase argument)
        => argument is SqlArgument { Expr: SqlSingleNameExpr };

    /// <summary>
    /// Looks only at the first INTO argument and returns null unless it is a single bare name.
    /// </summary>
    private static string? ScalarTargetName(SqlInto into)
        => into.Arguments.First is SqlArgument { Expr: SqlSingleNameExpr scalar }
            ? scalar.GetName()
            : null;

    /// <summary>
    /// The lower-cased name is what the collection helpers are given for symbol lookup; on failure
    /// the out value is an empty string.
    /// </summary>
    private static bool TryGetBulkTargetName(SqlInto into, out string collectionName)
    {
        collectionName = string.Empty;
        if (into is OraPlBulkCollectIntoClause bulk
            && bulk.Arguments.First is OraPlBulkCollectionItem { Item.Value: ISqlName bulkTarget })
        {
            collectionName = bulkTarget.GetName(NameFormat.LowerCased);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Explicit UPDATE column sets: SET targets, predicate references and
    /// RETURNING references. Returns false when a SET target is not a plain
    /// column reference, since the overlap analysis cannot reason about
    /// computed targets.
    /// </summary>
    private static bool TryComputeColumnSets(OraUpdateStatement update, Sequence<SqlExpr, SqlComma> returningExprs,
        out HashSet<string> predicate, out HashSet<string> set, out HashSet<string> returned)
    {
        predicate = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        returned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Any SET element that is not of the form column = expression stops the analysis, leaving
        // the sets partly filled, and the caller treats that as no plan.
        foreach (var element in update.SetClause.SetClauseList)
        {
            if (element is not SqlUpdateSetExprElement { Expr: SqlEql { Left: SqlExprName target } })
            {
                return false;
            }

            set.Add(target.GetName());
        }

        // Only the first WHERE option is read, matching what GetWhereClause returns to the SELECT
        // builders.
        var whereClause = update.UpdateOptions.OfType<SqlUpdateWhereOption>().FirstOrDefault()?.WhereClause;
        if (whereClause is not null)
        {
            CollectColumnNames(whereClause.Condition, predicate);
        }

        foreach (var expr in returningExprs)
        {
            CollectColumnNames(expr, returned);
        }

        return true;
    }

    /// <summary>
    /// Adds the expression itself when it is a name, then every name beneath it. The sets' comparer
    /// makes matches ignore case, so A and a count as one column.
    /// </summary>
    private static void CollectColumnNames(SqlExpr expr, HashSet<string> names)
    {
        if (expr is SqlExprName name)
        {
            names.Add(name.GetName());
        }

        var descendants = expr.Descendants(false);
        foreach (var descendant in descendants.OfType<SqlExprName>())
        {
            names.Add(descendant.GetName());
        }
    }

    /// <summary>
    /// Builds <c>SELECT exprs INTO targets FROM table WHERE predicate</c>, which
    /// reads from the updated state when called after the DML. Returns null for
    /// target kinds that are not plain names (for example RECORD fields).
    /// </summary>
    private static SqlSelect? BuildSelectInto(ISqlStatement transformedDml, OraReturningClause returning)
    {
        var fromExprs = returning.ExprSequence;
        SqlInto selectInto;
        if (returning.RetuningIntoClause is OraPlBulkCollectIntoClause bulk)
        {
            // RETURNING ... BULK COLLECT INTO collection: materialize the
            // RETURNING expression column as an ARRAY_AGG over the DML rows.
            fromExprs = Sequence.Create<SqlExpr, SqlComma>(BuildArrayAgg(returning.ExprSequence.First));
            if (bulk.Arguments.First is not (OraPlBulkCollectionItem { Item.Value: ISqlName collectionItem }))
            {
                return null;
            }

            selectInto = Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
            {
                BindTarget(collectionItem.GetName())
            }));
        }
        else
        {
            // Each scalar target becomes a :name bind argument in order, and one non-name argument
            // makes the whole SELECT unbuildable.
            var bindArguments = new List<SqlArgumentBase>();
            foreach (var argument in returning.RetuningIntoClause.Arguments)
            {
                if (argument is not SqlArgument { Expr: SqlSingleNameExpr targetName })
                {
                    return null;
                }

                bindArguments.Add(BindTarget(targetName.GetName()));
            }

            selectInto = Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(bindArguments));
        }

        var body = Sql.SelectBody(
            columns: fromExprs,
            selectBodyClauses: Sql.SelectBodySequence(
                selectInto,
                BuildFromClause(transformedDml),
                GetWhereClause(transformedDml)));
        return Sql.Select(body);
    }

    private static SqlArgument BindTarget(string name)
        => Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(name)));

    private static SqlFunctionExpr BuildArrayAgg(SqlExpr column)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_AGG"),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
            {
                Sql.Argument(column)
            })));

    /// <summary>
    /// A DELETE that carries a FROM clause has it reused as is. Otherwise the clause is built from
    /// the UPDATE's first target name, which ComputePlan requires to be a plain table name for the
    /// RETURNING plans.
    /// </summary>
    private static SqlFromClause BuildFromClause(ISqlStatement dml)
    {
        if (dml is OraDeleteStatement { FromClause: { HasValue: true, Value: var delete } })
        {
            return delete;
        }

        var update = (OraUpdateStatement)dml;
        var sourceTable = (update.TargetTable.First as SqlUpdateTargetName)?.NameTarget;
        return Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(new List<SqlFromElement>
        {
            Sql.TableOrQueryFactor(sourceTable)
        }));
    }

    /// <summary>
    /// For UPDATE, returns the first WHERE option's clause. It returns null when there is none or
    /// when the statement is neither UPDATE nor DELETE.
    /// </summary>
    private static SqlWhereClause? GetWhereClause(ISqlStatement dml)
    {
        if (dml is OraUpdateStatement update)
        {
            return update.UpdateOptions.OfType<SqlUpdateWhereOption>().FirstOrDefault()?.WhereClause;
        }

        if (dml is OraDeleteStatement { Where: { HasValue: true, Value: var where } })
        {
            return where;
        }

        return null;
    }

    private enum RewritePlan
    {
        /// <summary>
        /// The statement is not rewritten by this class.
        /// </summary>
        None,

        // DML RETURNING COUNT(*) INTO scalar  ->  DML; scalar := SQLROWCOUNT;
        CountRowCount,

        // DML; SELECT ... INTO ...;  (UPDATE predicate does not reference SET columns)
        DmlThenSelect,

        // SELECT ... INTO vars ...; DML;
        // (always for DELETE; for UPDATE when the RETURNING columns are
        // disjoint from the SET columns)
        SelectThenDml,

        // Oracle INSERT...RETURNING ROWID INTO v
        // -> Snow: bind UUID_STRING() to v, prepend SC_ROW_UID, then execute
        InsertRowIdCapture,

        // UPDATE/DELETE ... RETURNING ROWID INTO v
        // -> Snow: select resulting locator ids INTO v, then execute with
        // WHERE SC_ROW_UID = :v
        UpdateDeleteRowIdCapture
    }
}
