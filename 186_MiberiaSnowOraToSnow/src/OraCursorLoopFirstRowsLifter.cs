/*
 * Detects one narrow PL/SQL function pattern, where a cursor FOR loop appends the first N
 * non-blank text values to a string with an optional separator and count-based suffixes, and
 * replaces the function body with one nested set-based SELECT. TryMatch checks the pieces in
 * order: header and parameters, then declarations, the loop body, an optional post-loop IF ladder
 * and finally name-collision guards on the cursor query. It packs the findings into a shape and a
 * lift record. TryReadShape can rebuild a shape from a stored lift without those guards.
 * ReadsResolvedTextColumns and TryEmit take a shape produced by one of those two methods.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Recognizes the first-rows aggregate shape that Oracle functions use when a directed cursor loop
/// accumulates a bounded prefix of trimmed text values before returning one VARCHAR expression.
/// </summary>
/// <remarks>
/// <para>
/// Canonical Oracle shape:
/// </para>
/// <code>
/// CREATE OR REPLACE FUNCTION db.sample_text RETURN VARCHAR2
/// IS
///     CURSOR SAMPLE_TEXT_CUR IS
///         SELECT R.KEY_COLUMN ROW_KEY, R.TEXT_COLUMN ROW_TEXT
///         FROM db.sample_source R
///         WHERE R.OPERATION_CODE = 'D'
///         ORDER BY R.KEY_COLUMN;
///     V_RESULT VARCHAR2(4000);
///     N_COUNTER NUMBER(10) := 0;
/// BEGIN
///     FOR SAMPLE_TEXT_REC IN SAMPLE_TEXT_CUR LOOP
///         IF TRIM(SAMPLE_TEXT_REC.ROW_TEXT) IS NOT NULL THEN
///             N_COUNTER := N_COUNTER + 1;
///             IF N_COUNTER &lt;= 3 THEN
///                 V_RESULT := V_RESULT || CASE WHEN N_COUNTER = 1 THEN NULL ELSE '|' END || SAMPLE_TEXT_REC.ROW_TEXT;
///             END IF;
///         END IF;
///     END LOOP;
///     IF N_COUNTER = 1 THEN
///         V_RESULT := V_RESULT || ';';
///     END IF;
///     RETURN V_RESULT;
/// END;
/// </code>
/// <para>
/// The complete contract is intentionally narrow:
/// </para>
/// <list type="number">
/// <item><description>The function returns a varying character type, takes only IN parameters without defaults,
/// and has no exception handler.</description></item>
/// <item><description>The declare section holds exactly one cursor without parameters or a RETURN type whose query
/// is a plain <c>SELECT</c> with its own non-literal <c>ORDER BY</c>, one uninitialized text accumulator, and one
/// numeric counter initialized to zero.</description></item>
/// <item><description>The loop checks one trimmed, unquoted record field, increments the counter, and while the
/// counter is within the bound appends the field, optionally preceded by a separator for every value after the
/// first.</description></item>
/// <item><description>After the loop an optional <c>IF</c> ladder appends a string suffix for given counter values,
/// and the function returns the accumulator.</description></item>
/// <item><description>The cursor query reads none of the accumulator, counter, record, or parameter names, does not
/// call the function itself, and does not order by a SELECT-list alias.</description></item>
/// </list>
/// <para>
/// The emitted projection preserves both language semantics that matter here: Oracle treats empty text and
/// <c>NULL</c> as the same value, while the <c>COUNT(*) ... NULLIF(..., '')</c> shape returns <c>NULL</c> when no
/// value is kept. It also uses <c>WITHIN GROUP (ORDER BY kept-row-key)</c> instead of relying on subquery row
/// order.
/// </para>
/// </remarks>
public static class OraCursorLoopFirstRowsLifter
{
    /// <summary>
    /// Prefix for the hidden columns that carry each ORDER BY expression; TryEmit numbers them from
    /// 1, and ReadsResolvedTextColumns rejects any parameter name that starts with this text.
    /// </summary>
    private const string OrderKeyColumnPrefix = "SSC_ORDER_KEY_";
    /// <summary>
    /// These three column names appear in the emitted query; ReadsResolvedTextColumns adds them to
    /// the names a parameter must not equal.
    /// </summary>
    private const string KeptRowColumn = "SSC_KEPT_ROW";
    private const string RowCountColumn = "SSC_ROW_COUNT";
    private const string FirstRowsColumn = "SSC_FIRST_ROWS";
    /// <summary>
    /// Quoted literal text for an empty string. TryReadSeparator and TryReadSuffixAppend compare
    /// literal text against it, and it is the default separator when the loop appends without one.
    /// </summary>
    private const string EmptyStringLiteralText = "''";
    private const string AllRowsArgument = "*";
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Case-insensitive; used for the function return type, for the accumulator declaration and for
    /// the column types checked against metadata.
    /// </summary>
    private static readonly HashSet<string> VaryingCharacterTypeNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "VARCHAR",
        "VARCHAR2",
        "NVARCHAR2",
    };

    /// <summary>
    /// Type names accepted for the counter declaration, compared case-insensitively.
    /// </summary>
    private static readonly HashSet<string> NumericTypeNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "NUMBER",
        "NUMERIC",
        "INTEGER",
        "INT",
        "PLS_INTEGER",
        "BINARY_INTEGER",
    };

    /// <summary>
    /// Matches the whole Oracle create-function contract defined by the class remarks.
    /// </summary>
    /// <param name="node">A parsed child of the unmodified model root.</param>
    /// <param name="shape">The extracted cursor, query, and validated lift.</param>
    /// <returns><see langword="true"/> only when every part of the canonical contract is matched.</returns>
    public static bool TryMatch(ICompound node, [NotNullWhen(true)] out OraCursorLoopFirstRowsShape? shape)
    {
        // Cleared first so every false return leaves the out value null.
        shape = null;
        // Each parameter must be IN or of default mode and must carry no default value, and any
        // exception handler rejects the routine. TryReadDeclarations supplies the normalized
        // accumulator and counter names used by every later check.
        if (node is not SqlCreateFunction function
            || function.Body.Value is not OraPlRoutineBody ora
            || ora.SourceBody is not OraPlProcedureDeclareSectionBody source
            || !ReturnsVaryingCharacter(function)
            || !GetParameters(function).All(parameter =>
                parameter.GetParameterMode() is ParameterModeKind.In or ParameterModeKind.DefaultMode
                && !parameter.IsDefaultValue())
            || source.Body.ExceptionHandlerClause.HasValue
            || !TryReadDeclarations(source, out var cursorDefinition, out var cursorQuery, out var accumulator, out var counter))
            return false;

        // After unwrapping, the body must be the loop and a RETURN, with the optional suffix
        // ladder between them, so only two or three statements pass.
        var statements = source.Body.Stats.Select(ForAllRejectLoopFlattener.Unwrap).ToList();
        // The RETURN must yield exactly the accumulator. The loop must iterate the declared
        // cursor, so its name is normalized the same way the loop's own reference is.
        if (statements.Count is < 2 or > 3
            || statements[0] is not OraPlCursorForLoop loop
            || statements[^1] is not SqlReturnStatement { ReturnValue: Option<ISqlReturnValue> { Value: SqlExpr returnExpression } }
            || !IsLocal(returnExpression, accumulator)
            || !TryReadLoop(
                loop,
                OraIdentifierUtils.NormalizeIdentifier(cursorDefinition.CursorNameParameters.CursorName
                    .GetName(NameFormat.NoSchemaNoInstanceNoServerNoDb)),
                accumulator,
                counter,
                out var record,
                out var fieldName,
                out var rowLimit,
                out var separator))
            return false;

        // Collected in source order, which BuildCountLadder keeps, so for a repeated count the
        // first branch wins as it would in the IF ladder.
        var countSuffixes = new List<(int Count, SqlLiteralExpr Suffix)>();
        SqlLiteralExpr? otherCountSuffix = null;
        if (statements.Count == 3 && !TryReadCountLadder(statements[1], accumulator, counter, countSuffixes, out otherCountSuffix))
            return false;

        // Normalized so they compare equal to the normalized segments read from the cursor query.
        var parameterNames = GetParameters(function)
            .Select(parameter => OraIdentifierUtils.NormalizeIdentifier(parameter.GetParameterName()))
            .ToArray();
        // The emitted query runs with no loop variables in scope, so the cursor may not read the
        // accumulator, counter, record or any parameter. TryEmit copies ORDER BY expressions into
        // the select list beside the aliased columns, so ordering by an alias is refused rather
        // than moved.
        if (ReadsAnyName(cursorQuery, [accumulator, counter, record, .. parameterNames])
            || CallsItself(cursorQuery, function)
            || OrdersBySelectAlias(cursorQuery))
            return false;

        // Separator and suffix texts keep their quotes, for example "'|'", because StringLiteral
        // re-emits them as written. An empty OtherCountSuffix means the ladder had no final ELSE.
        shape = new OraCursorLoopFirstRowsShape(cursorDefinition, cursorQuery, new OraCursorLoopFirstRowsLift
        {
            FieldName = fieldName,
            Separator = separator?.Literal.Text ?? EmptyStringLiteralText,
            RowLimit = rowLimit,
            CountSuffixes = countSuffixes.Select(countSuffix => (countSuffix.Count, countSuffix.Suffix.Literal.Text)).ToList(),
            OtherCountSuffix = otherCountSuffix?.Literal.Text ?? string.Empty,
        });
        return true;
    }

    /// <summary>
    /// Reconstructs the cursor definition and query for a detected first-rows routine without
    /// re-running the match guards.
    /// </summary>
    /// <param name="node">A parsed create-function root.</param>
    /// <param name="lift">The lift previously detected for the routine.</param>
    /// <param name="shape">The reconstructed source shape when present and well formed.</param>
    /// <returns><see langword="true"/> when the source is an Oracle procedure-style body whose
    /// first cursor definition is bound to a SELECT query.</returns>
    public static bool TryReadShape(
        ICompound node,
        OraCursorLoopFirstRowsLift lift,
        [NotNullWhen(true)] out OraCursorLoopFirstRowsShape? shape)
    {
        // Only the first cursor declaration is read and the lift is paired with it unchecked, so
        // the lift must come from a TryMatch on this same routine.
        shape = null;
        if (node is not SqlCreateFunction { Body: Option<SqlRoutineBody> { Value: OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody source } } }
            || source.DeclareSection is not Option<SqlStat> { HasValue: true, Value: SqlDeclareStatement { Value: Option<SqlDeclareStatementBody> { Value: SqlDeclarationItemList declarations } } }
            || declarations.List
                .Select(declaration => declaration.Item)
                .OfType<OraPlCursorDefinition>()
                .FirstOrDefault() is not { SelectQuery.QueryExpression: SqlSelect cursorQuery } cursorDefinition)
            return false;

        shape = new OraCursorLoopFirstRowsShape(cursorDefinition, cursorQuery, lift);
        return true;
    }

    /// <summary>
    /// Reports whether the canonical text cursor's selected table columns all carry a textual Oracle type.
    /// Every table the cursor reads must resolve to known columns, and the lifted field must be projected
    /// either as a concatenation or as a text column of those tables.
    /// </summary>
    /// <param name="node">The detected procedure root used for binding its own lifted parameters.</param>
    /// <param name="shape">The exact lifted cursor shape.</param>
    /// <param name="symbolResolver">Resolver backed by the original Oracle table metadata.</param>
    /// <returns><see langword="true"/> when the eligibility guarantee can be proved from metadata.</returns>
    public static bool ReadsResolvedTextColumns(ICompound node, OraCursorLoopFirstRowsShape shape, IAnsiSymbolResolver? symbolResolver)
    {
        // Without metadata, or for any other node type, eligibility cannot be proved, so the
        // answer is false.
        if (symbolResolver is not { } || node is not SqlCreateFunction function)
            return false;

        var tableColumnNames = new HashSet<string>(StringComparer.Ordinal);
        var nonTextTableColumnNames = new HashSet<string>(StringComparer.Ordinal);
        // Derived tables and joins are skipped as containers; every other FROM element anywhere in
        // the query must be a single table reference.
        foreach (var reference in shape.CursorQuery.DescendentCompounds()
                     .OfType<SqlFromElement>()
                     .Where(reference => reference is not SqlDerivedTableFactor and not SqlJoinedTable))
        {
            // One unresolved table, non-table symbol or column-less table fails the whole check
            // rather than being ignored.
            if (reference is not ISqlSingleTableReference tableReference
                || symbolResolver.GetSymbol<ISqlQualifiedSymbol>(tableReference.GetBaseTableName().GetName(NameFormat.FullDbNoInstance)) is not ITableSymbol
                {
                    Symbols: { } symbols
                } table
                || symbols.OfType<IColumnSymbol>().ToList() is not { Count: > 0 } columns)
                return false;

            // Columns of every table share one pair of sets. A name that is text in one table but
            // not in another lands in both sets, and the non-text entry decides the final test.
            foreach (var column in columns)
            {
                var name = OraIdentifierUtils.NormalizeIdentifier(column.Name);
                tableColumnNames.Add(name);
                // A column with no type name counts as non-text.
                if (!VaryingCharacterTypeNames.Contains(column.Type?.Name ?? string.Empty))
                    nonTextTableColumnNames.Add(name);
            }
        }

        // Starts from the table columns and adds the rewrite's own column names, then every
        // select-list name from the query and its nested selects.
        var readNames = new HashSet<string>(tableColumnNames, StringComparer.Ordinal)
        {
            KeptRowColumn,
            RowCountColumn,
            FirstRowsColumn,
        };
        readNames.UnionWith(GetSelectListNames(shape.CursorQuery));

        // Parameter names must not collide with the cursor's table columns, its output columns,
        // the columns the rewrite introduces, or the prefix of its hidden order-key columns.
        if (tableColumnNames.Count == 0
            || GetParameters(function).Select(parameter => OraIdentifierUtils.NormalizeIdentifier(parameter.GetParameterName()))
                .Any(parameter => readNames.Contains(parameter) || parameter.StartsWith(OrderKeyColumnPrefix, StringComparison.Ordinal))
            || !TryFindProjection(shape.CursorQuery, OraIdentifierUtils.NormalizeIdentifier(shape.Lift.FieldName), out var projected))
            return false;

        // A concatenation is accepted without a type check. A bare column must be a known table
        // column that is text in every table that has it; for R.TEXT_COLUMN the tested name is
        // TEXT_COLUMN.
        projected = OraUdfTransformationService.Unparenthesize(projected);
        return projected switch
        {
            SqlConcatenation => true,
            SqlExprName name => tableColumnNames.Contains(LastSegment(name.GetName(NameFormat.FullDbNoInstance)))
                && !nonTextTableColumnNames.Contains(LastSegment(name.GetName(NameFormat.FullDbNoInstance))),
            _ => false,
        };
    }

    /// <summary>
    /// Rebuilds the original SELECT with its Oracle ORDER BY lifted to hidden columns, then places
    /// that prefix inside a subquery and computes the first kept values, count, and joined result.
    /// </summary>
    /// <param name="shape">The matched source shape whose lift drives the projection.</param>
    /// <param name="cursorQuery">The cursor query to fold.</param>
    /// <param name="folded">The replacement query for the whole function body.</param>
    /// <returns><see langword="true"/> when <paramref name="cursorQuery"/> is a plain ordered SELECT.</returns>
    public static bool TryEmit(OraCursorLoopFirstRowsShape shape, SqlSelect cursorQuery, [NotNullWhen(true)] out SqlSelect? folded)
    {
        // IsPlainOrderedSelect guarantees the body ORDER BY exists, which the null-forgiving
        // access below relies on.
        folded = null;
        if (!IsPlainOrderedSelect(cursorQuery))
            return false;

        var selectBody = cursorQuery.SelectBody;
        // Copy of the original select list, extended below with one hidden column per ORDER BY
        // entry.
        var columns = selectBody.Columns.ToList();
        var orderColumns = new List<SqlOrderByValue>();
        // Every entry is already known to be a SqlOrderDirection. For ORDER BY R.KEY_COLUMN the
        // prefix gains R.KEY_COLUMN AS SSC_ORDER_KEY_1, and the collected entry orders by
        // SSC_ORDER_KEY_1 instead.
        foreach (var order in selectBody.OrderByClause!.Columns.OfType<SqlOrderDirection>())
        {
            // Preserve the exact Oracle expression (including CASE, function, and NULLS options)
            // while moving only its position in the query.
            var orderIdentifier = $"{OrderKeyColumnPrefix}{orderColumns.Count + 1}";
            columns.Add(Alias(order.Expr, orderIdentifier));
            orderColumns.Add(order.Copy(Sql.SingleNameExpr(Sql.Ident(orderIdentifier))));
        }

        // Same select body with the extended columns and every clause except ORDER BY. Row order
        // is not kept by the subquery; it travels in the hidden key columns instead.
        var bodyWithoutOrder = selectBody.Copy(
            null,
            Sequence.Create<SqlExpr, SqlComma>(columns),
            Sql.SelectBodySequence(selectBody.SelectBodyClauses.Where(clause => clause is not SqlOrderBy).ToArray()));
        var prefix = Sql.Select(bodyWithoutOrder);

        var fieldExpression = Sql.SingleNameExpr(Sql.Ident(shape.Lift.FieldName));
        // Keeps only rows whose trimmed field is neither NULL nor empty, which matches the loop
        // test since Oracle treats '' as NULL. ROW_NUMBER is computed after this WHERE, so
        // SSC_KEPT_ROW counts kept rows only, like the counter. The field itself is passed on
        // untrimmed, as the loop appends it.
        var keptFields = SelectFrom(prefix, new List<SqlExpr>
        {
            Sql.SingleNameExpr(Sql.Ident(shape.Lift.FieldName)),
            Alias(RowNumberOver(Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(orderColumns))), KeptRowColumn),
        }, Sql.WhereClause(Sql.NullPredicate(
            Call("NULLIF", Call("TRIM", fieldExpression), EmptyString()),
            Sql.NullPredicateIsNotNull(Sql.NotKeyword()))));
        // CASE without ELSE: with a row limit of 3 and five kept rows, rows 4 and 5 become NULL
        // and LISTAGG skips them.
        var valueWhenKept = Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(Sql.CaseWhen(
            Sql.LtEq(Sql.SingleNameExpr(Sql.Ident(KeptRowColumn)), Sql.LiteralExpr(Sql.Literal(shape.Lift.RowLimit))),
            Sql.SingleNameExpr(Sql.Ident(shape.Lift.FieldName)))));
        // LISTAGG inserts the separator only between values, which matches the source CASE that
        // omits it for the first value. WITHIN GROUP orders by SSC_KEPT_ROW, so the result follows
        // the cursor's order.
        var joined = Sql.CompositeFunction(
            Sql.SingleNameExpr(Sql.Ident("LISTAGG")),
            Arguments(valueWhenKept, StringLiteral(shape.Lift.Separator)),
            Sequence.Create<ISqlPostFunction>(Sql.WithinGroup(true, true, OrderByColumn(KeptRowColumn))));
        var kept = keptFields;
        // COUNT(*) equals the loop counter's final value, since the counter rises for every
        // non-blank row and is not capped by the limit. NULLIF turns an empty join into NULL, as
        // the never-assigned accumulator would be.
        var aggregate = SelectFrom(kept,
        [
            Alias(Call("COUNT", Sql.SingleNameExpr(Sql.Ident("*"))), RowCountColumn),
            Alias(Call("NULLIF", joined, EmptyString()), FirstRowsColumn),
        ], where: null);
        // The outer select yields one row with one column, which replaces the whole function body.
        var countExpression = BuildCountLadder(shape.Lift);
        folded = SelectFrom(aggregate, new List<SqlExpr>
        {
            countExpression
        }, where: null);
        return true;
    }

    /// <summary>
    /// Returns SSC_FIRST_ROWS unchanged when no suffix exists. For the canonical ladder it builds
    /// CASE WHEN SSC_ROW_COUNT = 1 THEN NVL(SSC_FIRST_ROWS, '') || ';' ELSE SSC_FIRST_ROWS END.
    /// </summary>
    private static SqlExpr BuildCountLadder(OraCursorLoopFirstRowsLift lift)
    {
        var first = Sql.SingleNameExpr(Sql.Ident(FirstRowsColumn));
        if (lift.CountSuffixes.Count == 0 && lift.OtherCountSuffix.Length == 0)
            return first;

        var options = new List<SqlCaseOption>();
        foreach (var (count, suffix) in lift.CountSuffixes)
            options.Add(Sql.CaseWhen(
                Sql.Eql(Sql.SingleNameExpr(Sql.Ident(RowCountColumn)), Sql.LiteralExpr(Sql.Literal(count))),
                AppendSuffix(suffix)));

        var otherwise = first as SqlExpr;
        if (lift.OtherCountSuffix.Length > 0)
            otherwise = AppendSuffix(lift.OtherCountSuffix);

        options.Add(Sql.CaseElse(otherwise));
        return Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(options));
    }

    /// <summary>
    /// NVL makes a NULL result still yield the suffix, as Oracle's || does when one operand is
    /// NULL.
    /// </summary>
    private static SqlExpr AppendSuffix(string suffix)
        => Sql.Concatenation(
            Call("NVL", Sql.SingleNameExpr(Sql.Ident(FirstRowsColumn)), EmptyString()),
            StringLiteral(suffix));

    /// <summary>
    /// A routine without a parameter list yields an empty sequence, so the parameter checks pass
    /// trivially.
    /// </summary>
    private static IEnumerable<SqlParameterDeclaration> GetParameters(SqlCreateFunction function)
        => function.ParameterList is Option<SqlParameterList> { HasValue: true, Value: { } parameters }
            ? parameters.ParametersDeclarionList
            : [];

    /// <summary>
    /// A missing return type or type name fails.
    /// </summary>
    private static bool ReturnsVaryingCharacter(SqlCreateFunction function)
        => function.ReturnsClause is Option<SqlReturnsClause> { HasValue: true, Value: { ReturnsType: SqlReturnsDataType { DataType: { } dataType } } }
            && VaryingCharacterTypeNames.Contains(dataType.GetTypeName() ?? string.Empty);

    /// <summary>
    /// Wraps the source as a derived table in FROM and adds the WHERE clause only when one is
    /// given.
    /// </summary>
    private static SqlSelect SelectFrom(SqlSelect source, List<SqlExpr> columns, SqlWhereClause? where)
    {
        var from = Sql.FromClause(true,
            Sequence.Create<SqlFromElement, SqlComma>(Sql.DerivedTableFactor(Sql.SubQuery(source, true, true))));
        var clauses = new List<SqlSelectBodyClause> { from };
        if (where is not null)
            clauses.Add(where);

        return Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(columns), Sql.SelectBodySequence(clauses.ToArray())));
    }

    /// <summary>
    /// ROW_NUMBER() OVER (ORDER BY ...) with no partition, so numbering runs across all kept rows.
    /// </summary>
    private static SqlExpr RowNumberOver(SqlOrderBy orderBy)
        => Sql.CompositeFunction(
            Sql.SingleNameExpr(Sql.Ident("ROW_NUMBER")),
            Sql.ArgumentList(),
            Sequence.Create<ISqlPostFunction>(Sql.OverExpression(Sql.WindowNameOrSpecification(
                Sql.WindowSpecification(null, null, orderBy)))));

    /// <summary>
    /// Single-key ORDER BY on the named column, given without direction options.
    /// </summary>
    private static SqlOrderBy OrderByColumn(string column)
        => Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(Sql.OrderDirection(Sql.SingleNameExpr(Sql.Ident(column)))));

    private static SqlExpr Alias(SqlExpr expr, string alias)
        => Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(Sql.Ident(alias)), true));

    private static SqlFunctionExpr Call(string name, params SqlExpr[] arguments)
        => Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(name)), Arguments(arguments));

    private static SqlArgumentList Arguments(params SqlExpr[] arguments)
        => Sql.ArgumentList([.. arguments.Select(argument => Sql.Argument(argument))]);

    private static SqlExpr EmptyString()
        => StringLiteral(EmptyStringLiteralText);

    /// <summary>
    /// The text must already include its quotes; callers pass stored literal texts such as "'|'".
    /// </summary>
    private static SqlExpr StringLiteral(string text)
        => Sql.LiteralExpr(Sql.Literal(text, LiteralKind.AnsiStringLit));

    private static bool TryReadDeclarations(
        OraPlProcedureDeclareSectionBody? section,
        [NotNullWhen(true)] out OraPlCursorDefinition? cursorDefinition,
        [NotNullWhen(true)] out SqlSelect? cursorQuery,
        out string accumulator,
        out string counter)
    {
        cursorDefinition = null;
        cursorQuery = null;
        accumulator = string.Empty;
        counter = string.Empty;
        // A missing section, or a declare section that is not a declaration list, rejects the
        // routine.
        if (section?.DeclareSection is not Option<SqlStat> { HasValue: true, Value: SqlDeclareStatement { Value: Option<SqlDeclareStatementBody> { Value: SqlDeclarationItemList declarationList } } })
            return false;

        // Any declaration other than the cursor, the text accumulator, and the counter rejects the source.
        foreach (var declaration in declarationList.List.Select(declaration => declaration.Item))
        {
            // A second cursor is refused because cursorQuery is already set. A cursor with
            // parameters, with a RETURN type or with a non-plain query is also refused.
            if (declaration is OraPlCursorDefinition newCursorDefinition)
            {
                if (cursorQuery is not null || newCursorDefinition.CursorNameParameters.CursorParameters.HasValue
                    || newCursorDefinition.ReturnType.HasValue
                    || newCursorDefinition.SelectQuery.QueryExpression is not SqlSelect newCursorQuery
                    || !IsPlainOrderedSelect(newCursorQuery))
                    return false;

                cursorDefinition = newCursorDefinition;
                cursorQuery = newCursorQuery;
                continue;
            }

            // Every non-cursor declaration must be a single-name typed variable with no NOT NULL.
            if (declaration is not OraPlVariableDeclaration { NotNull.HasValue: false, DataType: { HasValue: true } } variableDeclaration
                || variableDeclaration.VariablesNames.Names.Count != 1)
                return false;

            // Named as an accumulator candidate, but the same name becomes the counter when the
            // next test matches instead.
            var accumulatorCandidate = OraIdentifierUtils.NormalizeIdentifier(
                variableDeclaration.VariablesNames.Names.First.GetName(NameFormat.FullDbNoInstance));
            var dataTypeName = variableDeclaration.DataType.Value.GetTypeName() ?? string.Empty;
            // Only the first uninitialized varying-character variable becomes the accumulator. A
            // second one falls through every test and rejects the section.
            if (variableDeclaration.AssignExpression is not { HasValue: true }
                && accumulator.Length == 0
                && VaryingCharacterTypeNames.Contains(dataTypeName))
            {
                accumulator = accumulatorCandidate;
                continue;
            }

            // The counter must be numeric and initialized to the literal 0, and only one is
            // accepted. "0.0" or "-0" fail TryReadCount.
            if (variableDeclaration.AssignExpression is { HasValue: true } assignment
                && assignment.Value.Value is SqlExpr expression
                && TryReadCount(expression, out var count)
                && count == 0 && counter.Length == 0 && NumericTypeNames.Contains(dataTypeName))
            {
                counter = accumulatorCandidate;
                continue;
            }

            return false;
        }

        // Declaration order is free, but all four pieces must be present.
        return cursorDefinition is not null && cursorQuery is not null && accumulator.Length > 0 && counter.Length > 0;
    }

    private static bool IsPlainOrderedSelect(SqlSelect select)
    {
        var body = select.SelectBody;
        // Rejects ordering, offset or fetch on the outer query and any start option. A literal
        // ORDER BY entry such as 1 is positional in Oracle, and copied into the select list it
        // would become a constant. Only FROM, WHERE, GROUP BY, HAVING and ORDER BY clauses may
        // appear.
        return select.OrderBy is not { HasValue: true }
            && select.ResultOffset is not { HasValue: true }
            && select.FetchFirstClause is not { HasValue: true }
            && !body.StartOptions.Any()
            && body.OrderByClause is { } orderBy
            && orderBy.Columns.All(column => column is SqlOrderDirection { Expr: not SqlLiteralExpr })
            && body.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause or SqlGroupBy or SqlHavingClause or SqlOrderBy);
    }

    private static bool TryReadLoop(
        OraPlCursorForLoop loop,
        string cursorName,
        string accumulator,
        string counter,
        out string record,
        out string fieldName,
        out int rowLimit,
        out SqlLiteralExpr? separator)
    {
        // Name of the loop's record variable, such as SAMPLE_TEXT_REC; the field checks require it
        // as the qualifier.
        record = OraIdentifierUtils.NormalizeIdentifier(loop.CursorName.GetName(NameFormat.NoSchemaNoInstanceNoServerNoDb));
        fieldName = string.Empty;
        rowLimit = 0;
        separator = null;
        // The loop must name a cursor (not an inline SELECT), pass no arguments, and name the
        // cursor that was declared.
        if (!loop.CursorOrSelect.HasValue1
            || loop.CursorOrSelect.Value1 is not { ArgumentList.HasValue: false } nameParameters
            || OraIdentifierUtils.NormalizeIdentifier(nameParameters.CursorName.GetName(NameFormat.NoSchemaNoInstanceNoServerNoDb)) != cursorName)
            return false;

        // A single nested block without declarations or handler is looked through, so BEGIN ...
        // END inside the loop matches the same way.
        var loopStatements = loop.Loop.Statements.Select(ForAllRejectLoopFlattener.Unwrap).ToList();
        if (loopStatements is [OraPlSqlBlock { DeclareSection.HasValue: false, Body.ExceptionHandlerClause.HasValue: false } cursorBlock])
            loopStatements = cursorBlock.Body.Stats.Select(ForAllRejectLoopFlattener.Unwrap).ToList();

        // Required body: one IF with no ELSIF or ELSE testing TRIM(record.field) IS NOT NULL.
        // Inside it comes counter := counter + 1 and then an IF counter <= N with N at least 1
        // that holds one accumulator assignment. Writing 1 + counter does not match.
        if (loopStatements is not
            [
                SqlIfStatement
                {
                    ElseIf.Count: 0,
                    Else.HasValue: false
                } trimmedFieldTest
            ]
            || !IsTrimmedFieldNotNull(trimmedFieldTest.ConditionalExpression, record, out fieldName)
            || trimmedFieldTest.Statements.Select(ForAllRejectLoopFlattener.Unwrap).ToList() is not
            [
                OraPlAssignmentStatement accumulate,
                SqlIfStatement
                {
                    ElseIf.Count: 0,
                    Else.HasValue: false
                } sizeGate
            ]
            || !TryReadAssignment(accumulate, counter, out var countExpression)
            || OraUdfTransformationService.Unparenthesize(countExpression) is not SqlPlus plus
               || !IsLocal(plus.Left, counter)
               || !TryReadCount(plus.Right, out var increment)
               || increment != 1
               || OraUdfTransformationService.Unparenthesize(sizeGate.ConditionalExpression) is not SqlLtEq limit
               || !IsLocal(limit.Left, counter)
               || !TryReadCount(limit.Right, out rowLimit)
               || rowLimit < 1
               || sizeGate.Statements.Select(ForAllRejectLoopFlattener.Unwrap).ToList() is not
               [
                   OraPlAssignmentStatement appendValue
               ]
               || !TryReadAssignment(appendValue, accumulator, out var append))
            return false;

        // Concatenation is left-associative, so V || CASE ... END || R.T flattens to [V, CASE,
        // R.T]. Two parts mean no separator; three parts require the middle one to be the
        // separator CASE. The field must be the one tested.
        var appendParts = FlattenConcatenation(append);
        if (appendParts.Count == 2 && IsLocal(appendParts[0], accumulator) && IsField(appendParts[1], record, fieldName))
            return true;

        return appendParts.Count == 3
               && IsLocal(appendParts[0], accumulator)
               && IsField(appendParts[2], record, fieldName)
               && TryReadSeparator(appendParts[1], counter, out separator);
    }

    private static bool TryReadSeparator(SqlExpr expr, string counter, out SqlLiteralExpr? separator)
    {
        separator = null;
        // Accepts only a CASE with no operand, WHEN counter = 1 THEN NULL or '', and ELSE a quoted
        // literal. The counter has already risen when the append runs, so value 1 is the first
        // kept value.
        if (OraUdfTransformationService.Unparenthesize(expr) is not SqlCaseExpr { Expr.HasValue: false } caseExpression
            || caseExpression.CaseOption.ToList() is not [SqlCaseWhen when, SqlCaseElse otherwise]
            || OraUdfTransformationService.Unparenthesize(when.Condition) is not SqlEql equality
            || !IsLocal(equality.Left, counter)
            || !TryReadCount(equality.Right, out var index)
            || index != 1
            || (!when.Expr.IsNullExpression()
                && when.Expr is not SqlLiteralExpr { Literal.Text: EmptyStringLiteralText })
            || !TryReadStringLiteral(otherwise.Expr, out var separatorExpression))
            return false;

        separator = separatorExpression;
        return true;
    }

    private static bool TryReadCountLadder(
        ISqlStatement statement,
        string accumulator,
        string counter,
        List<(int Count, SqlLiteralExpr Suffix)> countSuffixes,
        out SqlLiteralExpr? otherCountSuffix)
    {
        otherCountSuffix = null;
        // Only an IF statement can form the ladder.
        if (statement is not SqlIfStatement initialBranch)
            return false;

        // ELSIF branches and an ELSE holding exactly one IF are both read as further rungs.
        SqlIfStatement? branch = initialBranch;
        while (branch is not null)
        {
            if (!TryReadCountBranch(branch.ConditionalExpression, branch.Statements, accumulator, counter,
                    countSuffixes))
                return false;

            foreach (var elseIf in branch.ElseIf)
            {
                if (!TryReadCountBranch(elseIf.ConditionalExpression, elseIf.Statements, accumulator, counter,
                        countSuffixes))
                    return false;
            }

            // A chain that ends without ELSE has no catch-all suffix.
            if (branch.Else is not { HasValue: true })
                return true;

            var otherwise = branch.Else.Value.Statements.Select(ForAllRejectLoopFlattener.Unwrap).ToList();
            // Any other ELSE content ends the walk and is read below as the catch-all suffix.
            if (otherwise is not [SqlIfStatement nested])
                break;

            branch = nested;
        }

        // The final ELSE must hold exactly one suffix append; an empty or longer ELSE rejects the
        // ladder.
        if (branch?.Else is { HasValue: true } finalOtherwise
            && finalOtherwise.Value.Statements.Select(ForAllRejectLoopFlattener.Unwrap).ToList() is [var finalStatement])
            return TryReadSuffixAppend(finalStatement, accumulator, out otherCountSuffix);

        return false;
    }

    private static bool TryReadCountBranch(
        SqlExpr condition,
        IEnumerable<ISqlStatement> statements,
        string accumulator,
        string counter,
        List<(int Count, SqlLiteralExpr Suffix)> countSuffixes)
    {
        // Condition must be counter = non-negative integer literal and the branch exactly one
        // suffix append. Count 0 is accepted and matches the case where no value was kept.
        if (OraUdfTransformationService.Unparenthesize(condition) is not SqlEql filledCount
            || !IsLocal(filledCount.Left, counter)
            || !TryReadCount(filledCount.Right, out var count)
            || statements.Select(ForAllRejectLoopFlattener.Unwrap).ToList() is not [var statement]
            || !TryReadSuffixAppend(statement, accumulator, out var suffix))
            return false;

        countSuffixes.Add((count, suffix));
        return true;
    }

    private static bool TryReadSuffixAppend(ISqlStatement statement, string accumulator, [NotNullWhen(true)] out SqlLiteralExpr? suffix)
    {
        suffix = null;
        // Only accumulator := accumulator || 'literal' matches, and the literal '' is refused.
        if (statement is OraPlAssignmentStatement assignment
            && TryReadAssignment(assignment, accumulator, out var value)
            && FlattenConcatenation(value) is [var first, var second]
            && IsLocal(first, accumulator)
            && TryReadStringLiteral(second, out var literal)
            && literal.Literal.Text != EmptyStringLiteralText)
        {
            suffix = literal;
            return true;
        }

        return false;
    }

    private static bool TryReadAssignment(OraPlAssignmentStatement assignment, string variable, [NotNullWhen(true)] out SqlExpr? value)
    {
        value = null;
        // The target must be the named local itself; a qualified or indexed target does not match.
        if (assignment.AssigmentTarget is not OraPlExpressionTarget { Expr: { } target } || !IsLocal(target, variable))
            return false;

        value = assignment.Expression;
        return true;
    }

    private static bool IsTrimmedFieldNotNull(SqlExpr condition, string record, out string fieldName)
    {
        fieldName = string.Empty;
        // Requires IS NOT NULL applied to a TRIM with no specification part, whose source is
        // record.field.
        return OraUdfTransformationService.Unparenthesize(condition) is SqlNullPredicate
               {
                   NullPredicateOption: SqlNullPredicateIsNotNull { Not.HasValue: true },
                   RowValuePredicand: var predicand
               }
               && OraUdfTransformationService.Unparenthesize(predicand) is SqlTrimFunction
               {
                   Operands: { Specification.HasValue: false, Source: var source }
               }
               && OraUdfTransformationService.Unparenthesize(source) is SqlExprName sourceField
               && TryReadFieldName(sourceField, record, out fieldName);
    }

    /// <summary>
    /// Both sides are normalized, so case and quoting differences that normalization removes do not
    /// matter.
    /// </summary>
    private static bool IsField(SqlExpr expr, string record, string fieldName)
        => OraUdfTransformationService.Unparenthesize(expr) is SqlExprName source
           && TryReadFieldName(source, record, out var candidate)
           && OraIdentifierUtils.NormalizeIdentifier(candidate) == OraIdentifierUtils.NormalizeIdentifier(fieldName);

    private static bool TryReadFieldName(SqlExprName name, string record, out string fieldName)
    {
        fieldName = string.Empty;
        // Exactly two dot-separated parts are required, the first being the record. A quoted or
        // empty field name is refused, and the returned name is trimmed but not normalized.
        var parts = name.GetName(NameFormat.FullDbNoInstance).Split('.');
        if (parts.Length != 2 || OraIdentifierUtils.NormalizeIdentifier(parts[0]) != record || parts[1].Contains('"') || parts[1].Length == 0)
            return false;

        fieldName = parts[1].Trim();
        return true;
    }

    /// <summary>
    /// Scans only the top-level select list, and the first match wins. An alias yields its inner
    /// expression, and a bare column yields itself when its last segment matches.
    /// </summary>
    private static bool TryFindProjection(SqlSelect query, string fieldName, [NotNullWhen(true)] out SqlExpr? projected)
    {
        projected = null;
        foreach (var column in query.SelectBody.Columns)
        {
            if (column is SqlExprAliasBase alias && OraIdentifierUtils.NormalizeIdentifier(alias.GetAliasName()) == fieldName)
            {
                projected = alias.Expr;
                return true;
            }

            if (column is SqlExprName name && LastSegment(name.GetName(NameFormat.FullDbNoInstance)) == fieldName)
            {
                projected = column;
                return true;
            }
        }

        return false;
    }

    private static HashSet<string> GetSelectListNames(SqlSelect query)
    {
        var names = new HashSet<string>(StringComparer.Ordinal);
        // Covers nested select bodies too. Columns that are neither aliased nor plain names add
        // nothing.
        foreach (var expr in query.DescendentCompounds().OfType<SqlSelectBody>().SelectMany(body => body.Columns))
        {
            if (expr is SqlExprAliasBase alias)
                names.Add(OraIdentifierUtils.NormalizeIdentifier(alias.GetAliasName()));
            else if (expr is SqlExprName name)
                names.Add(LastSegment(name.GetName(NameFormat.FullDbNoInstance)));
        }

        return names;
    }

    private static bool OrdersBySelectAlias(SqlSelect query)
    {
        var aliases = new HashSet<string>(StringComparer.Ordinal);
        // An alias that renames a column to its own unqualified name (KEY_COLUMN AS KEY_COLUMN) is
        // not counted. R.KEY_COLUMN ROW_KEY is counted, because "R.KEY_COLUMN" differs from
        // "ROW_KEY".
        foreach (var selectColumn in query.SelectBody.Columns.OfType<SqlExprAliasBase>())
        {
            var alias = OraIdentifierUtils.NormalizeIdentifier(selectColumn.GetAliasName());
            if (OraUdfTransformationService.Unparenthesize(selectColumn.Expr) is not SqlExprName source
                || OraIdentifierUtils.NormalizeIdentifier(source.GetName(NameFormat.FullDbNoInstance)) != alias)
                aliases.Add(alias);
        }

        // Only undotted names count, so ORDER BY R.KEY_COLUMN passes while ORDER BY ROW_KEY with
        // the alias above fails.
        return query.SelectBody.OrderByClause is { } orderByClause
               && orderByClause.DescendentCompounds().OfType<SqlExprName>()
                   .Select(name => name.GetName(NameFormat.FullDbNoInstance))
                   .Any(name => !name.Contains('.') && aliases.Contains(OraIdentifierUtils.NormalizeIdentifier(name)));
    }

    /// <summary>
    /// Every dot-separated segment is tested, so a qualifier cannot hide a match. A table column
    /// that happens to share a local's name also rejects the query.
    /// </summary>
    private static bool ReadsAnyName(SqlSelect query, params string[] names)
        => query.DescendentCompounds().OfType<SqlExprName>()
            .SelectMany(name => name.GetName(NameFormat.FullDbNoInstance).Split('.'))
            .Any(segment => names.Contains(OraIdentifierUtils.NormalizeIdentifier(segment), StringComparer.Ordinal));

    private static bool CallsItself(SqlSelect query, SqlCreateFunction function)
    {
        // Compares only the last name segment, so a same-named function in another schema also
        // counts as a self-call.
        var functionName = LastSegment(function.SchemaQualifiedRoutineName.GetName(NameFormat.FullDbNoInstance));
        return query.DescendentCompounds().OfType<SqlFunctionExpr>().Any(call => call.GetName() is { } callName
               && LastSegment(callName.GetName(NameFormat.FullDbNoInstance)) == functionName);
    }

    /// <summary>
    /// For example "DB.R.TEXT_COLUMN" gives the normalized "TEXT_COLUMN".
    /// </summary>
    private static string LastSegment(string name)
    {
        var parts = name.Split('.');
        return OraIdentifierUtils.NormalizeIdentifier(parts[^1]);
    }

    /// <summary>
    /// The whole name must match, so a qualified X.N_COUNTER does not equal N_COUNTER.
    /// </summary>
    private static bool IsLocal(SqlExpr expr, string variable)
        => OraUdfTransformationService.Unparenthesize(expr) is SqlExprName name
           && OraIdentifierUtils.NormalizeIdentifier(name.GetName(NameFormat.FullDbNoInstance)) == variable;

    private static bool TryReadCount(SqlExpr expr, out int count)
    {
        count = 0;
        // NumberStyles.None allows digits only after trimming: "3" gives 3, while "+1", "3.0",
        // "1,000" or a value past int range fail.
        return OraUdfTransformationService.Unparenthesize(expr) is SqlLiteralExpr literal
               && int.TryParse(literal.Literal.Text?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out count);
    }

    private static bool TryReadStringLiteral(SqlExpr expr, [NotNullWhen(true)] out SqlLiteralExpr? literal)
    {
        literal = null;
        // The text must be at least two characters and start and end with a single quote; a
        // prefixed literal such as N'x' does not match.
        if (OraUdfTransformationService.Unparenthesize(expr) is not SqlLiteralExpr { Literal: { } sqlLiteral } parsed
            || sqlLiteral.Text is not { Length: >= 2 } text
            || !text.StartsWith("'", StringComparison.Ordinal)
            || !text.EndsWith("'", StringComparison.Ordinal))
            return false;

        literal = parsed;
        return true;
    }

    private static List<SqlExpr> FlattenConcatenation(SqlExpr expr)
    {
        var parts = new List<SqlExpr>();
        var pending = new Stack<SqlExpr>();
        pending.Push(expr);
        // Preserve the existing parse tree order while avoiding recursion over an arbitrarily long
        // accumulator expression.
        while (pending.Count > 0)
        {
            // Parentheses are removed at every level, so V || ('a' || R.T) flattens to three
            // parts. The right operand is pushed before the left so the left is popped first.
            var current = OraUdfTransformationService.Unparenthesize(pending.Pop());
            if (current is SqlConcatenation concatenation)
            {
                pending.Push(concatenation.Right);
                pending.Push(concatenation.Left);
                continue;
            }

            parts.Add(current);
        }

        return parts;
    }
}
