using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;

/// <summary>
/// Decides whether a scalar function body that the if-conversion reader recognised may be
/// admitted to the callee fold, and which of its calls and parameters need special handling.
/// </summary>
public static partial class TSqlIfConversionAdmitter
{
    /// <summary>
    /// Admits the function body when every query stores its dates faithfully, every call in the
    /// body is either a resolvable user-defined function or an unresolved qualified call in an
    /// admissible position, and every typed store carries a value of a matching type.
    /// Returns null when the body is not admitted.
    /// </summary>
    public static TSqlFunctionCalleeAdmission? Admit(
        SqlCreateFunction node,
        TSqlPreProcessContext ctx
    )
    {
        if (node.Body is not { HasValue: true, Value: var body })
            return null;
        var program = TSqlIfConversionReader.Read(node);
        if (
            program is null
            || program.Queries.Any(query => !StoresDateFaithfully(query, ctx) || !LeavesColumnsAsWritten(query, ctx))
        )
        {
            return null;
        }

        // Every node under a search condition counts as predicated, so a call nested anywhere
        // inside a comparison, IN, BETWEEN or LIKE is covered.
        var predicated = body.Descendants()
            .OfType<ICompound>()
            .Where(IsPredicate)
            .SelectMany(predicate => predicate.Descendants())
            .ToHashSet<IAst>(ReferenceEqualityComparer.Instance);
        // Reference equality is used because structurally equal calls at different places must be
        // told apart.
        var queried = program.Queries
            .SelectMany(QueriedNodes)
            .OfType<SqlFunctionExpr>()
            .ToHashSet(ReferenceEqualityComparer.Instance);
        // Queries with a path are the emitted ones; those whose path reads a query are lifted, and
        // calls they read reject the body below.
        var emitted = program.Queries.Where(query => query.State.Path is not null).ToList();
        var emittedRead = emitted
            .SelectMany(QueriedNodes)
            .OfType<SqlFunctionExpr>()
            .ToHashSet(ReferenceEqualityComparer.Instance);
        var liftedRead = program.Queries
            .Where(query => query.State.Path is { ReadsQuery: true })
            .SelectMany(QueriedNodes)
            .OfType<SqlFunctionExpr>()
            .ToHashSet(ReferenceEqualityComparer.Instance);
        var comparedInFilters = ComparedInFilters(emitted);
        var admittedKeys = new List<ISymbolKey>();
        var evaluatedKeys = new List<ISymbolKey>();
        var resultPositionKeys = new List<ISymbolKey>();
        var filterComparedKeys = new List<ISymbolKey>();

        foreach (var call in body.Descendants().OfType<SqlFunctionExpr>())
        {
            // The pattern binds isUserDefined even when the first operand short-circuits the rest,
            // so the flag stays valid for the branches below; a non-UDF call that resolves to a
            // known symbol is a built-in and needs no admission.
            if (
                ctx.TypeSolver.IsUserDefinedFunction(
                    call,
                    key => ctx.SymbolResolver.GetSymbol(key),
                    out _
                ) is var isUserDefined && !isUserDefined
                && ctx.SymbolResolver.GetSymbol<ISymbol>(call.GetName()) is not null
            )
                continue;
            if (isUserDefined)
            {
                // A user-defined callee can only be folded when admissions for other functions are
                // tracked, so without them the whole body is rejected rather than guessed at.
                if (ctx.FunctionFoldAdmissions is null)
                    return null;
                var calleeKey = ctx.SymbolResolver.KeyFactory.CreateKey(call);
                admittedKeys.Add(calleeKey);
                if (queried.Contains(call))
                {
                    resultPositionKeys.Add(calleeKey);
                }
                // A callee whose result may be longer than the store that takes it is evaluated
                // separately, so the truncation the store applies is kept.
                if (!KeepsTruncatedResult(call, program, ctx))
                {
                    evaluatedKeys.Add(calleeKey);
                }
                // A call read by a lifted query cannot be admitted.
                if (liftedRead.Contains(call))
                    return null;
                // A call an emitted query reads must be compared directly in one of its filters.
                if (emittedRead.Contains(call))
                {
                    // Order matters: the key is recorded only after the filter check passes, so a
                    // rejected body never reports partial filter keys.
                    if (!comparedInFilters.Contains(call))
                        return null;
                    filterComparedKeys.Add(calleeKey);
                }
                continue;
            }
            // An unresolved qualified call is admitted only in one of three positions: inside a
            // predicate, as the whole value of a store outside the queries whose type is NVARCHAR,
            // integer or datetime, or stored into a predicate-read type through a variable read
            // only in predicates.
            if (TSqlScalarUdfFoldAdmission.IsUnresolvedQualifiedCall(call, ctx))
            {
                if (predicated.Contains(call))
                    continue;
                if (!queried.Contains(call) && IsWholeStore(call, program, StoresUnknownValue))
                    continue;
                if (
                    IsWholeStore(call, program, IsPredicateReadStoreType)
                    && IsReadOnlyInPredicates(call, body, predicated)
                )
                    continue;
            }
            // Any other call, including an unresolved call in a different position, rejects the
            // body.
            return null;
        }

        // Every store of a checked type must carry a value the type checks accept.
        if (
            !program.Stores
                .Where(store =>
                    TSqlIfConversionReader.IsDateType(store.Item2)
                    && !IsQueryValue(store.Item1, program)
                )
                .All(store => StoresDate(store.Item1, ctx))
            || !program.Stores
                .Where(store => TSqlIfConversionReader.IsDateTimeType(store.Item2))
                .All(store => StoresDateTime(store.Item1, ctx))
            || !program.Stores
                .Where(store => TSqlIfConversionReader.IsBitType(store.Item2))
                .All(store => StoresBit(store.Item1, ctx))
            || !program.Stores
                .Where(store => TSqlIfConversionReader.IsIntegerType(store.Item2))
                .All(store => StoresInteger(store.Item1, ctx))
        )
        {
            return null;
        }

        // The final flag is true only when the body contains at least one query.
        return new TSqlFunctionCalleeAdmission(
            FunctionTargetTransformation.ToSsProcedure,
            admittedKeys,
            [],
            evaluatedKeys,
            false,
            program.Queries.Count > 0,
            resultPositionKeys,
            filterComparedKeys
        );
    }

    /// <summary>
    /// The function calls that sit directly as an operand of a comparison in the WHERE
    /// condition of any of the given queries. The condition is walked as an AND/OR/NOT tree,
    /// so comparisons nested inside other expressions are not considered.
    /// </summary>
    private static HashSet<SqlFunctionExpr> ComparedInFilters(
        IEnumerable<TSqlIfConversionQuery> queries
    )
    {
        var operands = new HashSet<SqlFunctionExpr>(ReferenceEqualityComparer.Instance);
        var pending = new Stack<SqlExpr>();
        foreach (
            var select in queries
                .SelectMany(query => TSqlOpenQueryUnwrapUtils.SelfAndDescendants(query.Node))
                .OfType<SqlSelectBody>()
        )
        {
            // Only WHERE conditions are collected; HAVING and JOIN conditions are not walked.
            if (select.WhereClause?.Condition is { } filter)
                pending.Push(filter);
        }

        while (pending.Count > 0)
        {
            // Parentheses are stripped before matching, so (a OR b) is split like a OR b.
            var node = TSqlIfConversionReader.Unparenthesized(pending.Pop());
            switch (node)
            {
                case SqlBooleanOperation boolean:
                    pending.Push(boolean.Left);
                    pending.Push(boolean.Right);
                    continue;
                case SqlNot negation:
                    pending.Push(negation.Expr);
                    continue;
                case SqlComparisonOperation comparison:
                    foreach (
                        var side in
                        new[] { comparison.Left, comparison.Right }
                            .Select(TSqlIfConversionReader.Unparenthesized)
                    )
                    {
                        if (side is SqlFunctionExpr read)
                            operands.Add(read);
                    }
                    // Other node kinds end the walk, so a call inside arithmetic such as f() + 1 =
                    // x is not collected.
                    break;
            }
        }

        return operands;
    }

    /// <summary>
    /// Whether the call is assigned to a local variable by a SET statement, and every read of
    /// that variable that is not itself an assignment target lies inside a predicate.
    /// </summary>
    private static bool IsReadOnlyInPredicates(
        SqlFunctionExpr call,
        ICompound body,
        HashSet<IAst> predicated
    )
    {
        // Only the first SET that assigns the bare call is considered; a call reached any other
        // way yields false.
        var declaration = body.Descendants()
            .OfType<TSqlSetLocalVariableStatement>()
            .FirstOrDefault(set => set.Expr.HasValue && TSqlIfConversionReader.Unparenthesized(set.Expr.Value) == call);
        if (declaration is null)
        {
            return false;
        }

        var name = declaration.VariableName.GetName();
        // Assignment targets are collected by reference so that the written variable is not
        // counted as a read.
        var assigned = body.Descendants()
            .OfType<TSqlLocalVariableAssignExpression>()
            .Select(assignment => assignment.Variable)
            .OfType<IAst>()
            .ToHashSet(ReferenceEqualityComparer.Instance);
        var reads = body.Descendants()
            .OfType<TSqlAtNameExpr>()
            .Where(read =>
                !assigned.Contains(read) && TSqlScalarUdfDecorrelation.NameComparer.Equals(read.GetName(), name)
            )
            .ToList();
        // A variable that is never read yields false, so an unused assignment does not qualify.
        return reads.Count > 0 && reads.TrueForAll(predicated.Contains);
    }

    /// <summary>
    /// The names of the parameters whose every read in the queries is compared for equality,
    /// in a single-table query's WHERE condition, with a column that keeps fewer characters
    /// than the parameter's declared length.
    /// </summary>
    public static HashSet<string> ArgumentParameters(
        SqlCreateFunction node,
        TSqlPreProcessContext ctx
    )
    {
        // Parameter names compare case-insensitively, matching how the groups below are keyed.
        var parameters = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        var program = TSqlIfConversionReader.Read(node);
        if (program is null)
            return parameters;
        var types = TSqlIfConversionReader.ParameterTypes(node);
        if (types is null)
            return parameters;
        var queries = program.Queries.SelectMany(QueriedNodes).ToList();
        var matched = new HashSet<TSqlAtNameExpr>(ReferenceEqualityComparer.Instance);
        foreach (
            var select in queries.OfType<SqlSelect>()
        )
        {
            // Only a SELECT with a WHERE condition and exactly one FROM element qualifies; joins
            // and multiple tables are skipped.
            if (
                select.SelectBody
                    is not {
                        FromClause: { } from,
                        WhereClause.Condition: { } filter,
                    }
                || from.DescendentCompounds().OfType<SqlFromElement>().ToList() is not [
                    SqlTableOrQueryFactor table,
                ]
            )
            {
                continue;
            }
            var columns = TSqlTopRewriteUtils.ResolveTableSymbol(table.GetName(), ctx.SymbolResolver);
            foreach (var conjunct in TSqlIfConversionReader.Conjuncts(filter))
            {
                if (conjunct is not SqlEql { Left: { } left, Right: { } right })
                    continue;
                // Both orders are tried, so @p = col and col = @p are both matched.
                AddArgumentRead(TSqlIfConversionReader.Unparenthesized(left), TSqlIfConversionReader.Unparenthesized(right), columns, types, matched, ctx);
                AddArgumentRead(TSqlIfConversionReader.Unparenthesized(right), TSqlIfConversionReader.Unparenthesized(left), columns, types, matched, ctx);
            }
        }

        foreach (
            var names in queries
                .OfType<TSqlAtNameExpr>()
                .GroupBy(read => read.GetName(), System.StringComparer.OrdinalIgnoreCase)
        )
        {
            // A parameter is reported only when every read of it across the queries was matched;
            // one unmatched read, such as @p in the projection, excludes it.
            if (names.All(matched.Contains))
                parameters.Add(names.Key);
        }

        return parameters;
    }
    /// <summary>
    /// Records the operand as matched when it reads a parameter with a declared string length
    /// and is compared with a column of the table that keeps fewer characters than that length.
    /// </summary>
    private static void AddArgumentRead(
        SqlExpr operand,
        SqlExpr other,
        ITableSymbol? table,
        IReadOnlyDictionary<string, SqlDataType> types,
        HashSet<TSqlAtNameExpr> matched,
        TSqlPreProcessContext ctx
    )
    {
        // An unresolved table leaves the read unmatched, so the parameter cannot be reported.
        if (operand is TSqlAtNameExpr read
            && types.TryGetValue(read.GetName(), out var declared)
            && TSqlIfConversionReader.StringLength(declared) is { } length
            && other is TSqlSingleNameExpr column
            && table is not null
            && KeepsFewerCharacters(table, column, length, ctx)
        )
        {
            matched.Add(read);
        }
    }

    /// <summary>Whether the compared column is a character column declared with fewer characters than `length`.</summary>
    private static bool KeepsFewerCharacters(
        ITableSymbol table,
        TSqlSingleNameExpr column,
        long length,
        TSqlPreProcessContext ctx
    )
    {
        SqlSymbolTypeSize? keptSize = null;
        if (
            table.GetSymbol(ctx.SymbolResolver.KeyFactory.CreateKey(column.GetName()))
                is IColumnSymbol symbol
            && symbol.Type is { Value: SqlType.Char or SqlType.Varchar or SqlType.NChar or SqlType.NVarchar } type
            && type.Size?.HasPrecision is true
        )
        {
            keptSize = type.Size;
        }

        // For example, a VARCHAR(10) column against a parameter of length 20 gives 10 < 20, true;
        // a column without a declared length gives false.
        return keptSize?.HasPrecision is true && keptSize.Precision < length;
    }

    /// <summary>
    /// Every node a query reads, excluding the nodes of the expressions its rewrite lifted out.
    /// </summary>
    private static IEnumerable<IAst> QueriedNodes(TSqlIfConversionQuery query)
    {
        // Lifted expressions are evaluated outside the query, so their nodes are excluded from
        // what the query reads.
        var lifted = query.Lifted
            .SelectMany(TSqlOpenQueryUnwrapUtils.SelfAndDescendants)
            .ToHashSet(ReferenceEqualityComparer.Instance);
        return TSqlOpenQueryUnwrapUtils.SelfAndDescendants(query.Node)
            .Where(queriedNode => !lifted.Contains(queriedNode));
    }

    /// <summary>
    /// The store types that may receive an unresolved qualified call outside the queries.
    /// </summary>
    private static bool StoresUnknownValue(SqlDataType type) =>
        type.Value is SqlType.NVarchar
            || TSqlIfConversionReader.IsIntegerType(type)
            || TSqlIfConversionReader.IsDateTimeType(type);

    /// <summary>
    /// The store types a predicate reads back as stored: the ones an unknown value is stored into,
    /// the other character types and BIT.
    /// </summary>
    private static bool IsPredicateReadStoreType(SqlDataType type) =>
        StoresUnknownValue(type) || type.Value is SqlType.Varchar or SqlType.Char or SqlType.NChar or SqlType.Bit;

    /// <summary>
    /// The node kinds that denote a search condition: comparisons, NULL checks, IN, BETWEEN
    /// and LIKE.
    /// </summary>
    private static bool IsPredicate(ICompound node) =>
        node
            is SqlComparisonOperation
                or ISqlNullCheck
                or SqlInPredicate
                or SqlBetweenPredicate
                or SqlLikeExpression;

    /// <summary>
    /// True when some store takes the call as its whole value, directly or as a CASE arm, and its
    /// type passes the given check.
    /// </summary>
    private static bool IsWholeStore(
        SqlFunctionExpr call,
        TSqlIfConversionProgram program,
        System.Func<SqlDataType, bool> admits
    ) =>
        program.Stores.Any(store =>
            IsWholeValue(call, store.Item1) && admits(store.Item2)
        );

    /// <summary>
    /// True when the expression is exactly the call, ignoring parentheses, or a CASE
    /// expression one of whose result arms is.
    /// </summary>
    private static bool IsWholeValue(SqlFunctionExpr call, SqlExpr value) =>
        TSqlIfConversionReader.Unparenthesized(value) is var node
        && (
            ReferenceEquals(node, call)
            || (node is SqlCaseExpr caseExpr && ResultArms(caseExpr).Any(arm => IsWholeValue(call, arm)))
        );

    /// <summary>
    /// A CASE expression's result arms: the results of its WHEN options and of its ELSE.
    /// </summary>
    private static IEnumerable<SqlExpr> ResultArms(SqlCaseExpr caseExpr)
    {
        foreach (var option in caseExpr.CaseOption)
        {
            if (option is SqlCaseWhen { Expr: { } result })
                yield return result;
            else if (option is SqlCaseElse { Expr: { } otherwise })
                yield return otherwise;
        }
    }

    /// <summary>
    /// True when the call's resolved result type is not a character type, or when it is a
    /// variable-length character type with a declared length and some store taking the whole
    /// call has a declared length no longer than that.
    /// </summary>
    private static bool KeepsTruncatedResult(
        SqlFunctionExpr call,
        TSqlIfConversionProgram program,
        TSqlPreProcessContext ctx
    )
    {
        SqlSymbolTypeSize? resultSize = null;
        var resultType = ctx.TypeSolver.GetType(
            call,
            key => ctx.SymbolResolver.GetSymbol(key)
        );
        // A null result type falls through to the size check below and yields false, so an
        // unresolved callee is evaluated.
        if (
            resultType is not null
            && resultType.Value is not (SqlType.Char or SqlType.Varchar or SqlType.NChar or SqlType.NVarchar)
        )
        {
            return true;
        }

        // Fixed-length CHAR and NCHAR results leave the size unset, so they are always evaluated.
        if (resultType is { Value: SqlType.Varchar or SqlType.NVarchar } fit)
            resultSize = fit.Size;

        // For example, a VARCHAR(50) result stored whole into a VARCHAR(20) variable gives 20 <=
        // 50, true; storing it into VARCHAR(100) gives false.
        return resultSize?.HasPrecision is true
            && IsWholeStore(
                call,
                program,
                type =>
                    TSqlIfConversionReader.StringLength(type) is { } length
                    && length <= resultSize!.Precision
            );
    }

    /// <summary>
    /// False when the stored value resolves to a fractional numeric type; a value whose type
    /// cannot be resolved is accepted.
    /// </summary>
    private static bool StoresInteger(SqlExpr value, TSqlPreProcessContext ctx) =>
        ctx.TypeSolver.GetType(value, key => ctx.SymbolResolver.GetSymbol(key))?.Value is not (
            SqlType.Decimal or SqlType.Double or SqlType.Float or SqlType.Float4 or SqlType.Float8 or SqlType.Real
        );

    /// <summary>
    /// Whether the stored value is NULL, a NULL or bit literal, or resolves to a bit or
    /// boolean type.
    /// </summary>
    private static bool StoresBit(SqlExpr value, TSqlPreProcessContext ctx)
    {
        if (
            value.IsNullExpression()
            || TSqlIfConversionReader.Unparenthesized(value) is SqlLiteralExpr { Literal.Kind: LiteralKind.Null or LiteralKind.Boolean }
        )
        {
            return true;
        }

        // TINYINT is accepted alongside the boolean types.
        return ctx.TypeSolver.GetType(value, key => ctx.SymbolResolver.GetSymbol(key)) is { } type
            && (
                TSqlIfConversionReader.IsBitType(type.Value)
                || type.Value is SqlType.Bool or SqlType.Boolean or SqlType.Boolean or SqlType.Tinyint or SqlType.Bit
            );
    }

    /// <summary>
    /// Whether the stored value is a date, a CASE whose result arms all are, an unresolved
    /// qualified call, or a name other than a variable whose type cannot be resolved.
    /// </summary>
    private static bool StoresDateTime(SqlExpr value, TSqlPreProcessContext ctx)
    {
        var node = TSqlIfConversionReader.Unparenthesized(value);
        if (StoresDate(node, ctx))
            return true;
        // The CASE arm check recurses, so nested CASE expressions are accepted when every leaf arm
        // is.
        return node switch
        {
            SqlCaseExpr caseExpr => ResultArms(caseExpr).All(arm => StoresDateTime(arm, ctx)),
            SqlFunctionExpr call => TSqlScalarUdfFoldAdmission.IsUnresolvedQualifiedCall(call, ctx),
            SqlExprName bare =>
                bare is not TSqlAtNameExpr
                && ctx.TypeSolver.GetType(bare, key => ctx.SymbolResolver.GetSymbol(key)) is null,
            _ => false,
        };
    }

    /// <summary>
    /// Whether the value is a node of one of the program's queries that the query did not lift out.
    /// </summary>
    private static bool IsQueryValue(SqlExpr value, TSqlIfConversionProgram program) =>
        program.Queries.Any(query =>
            !query.Lifted.Contains(value)
            && TSqlOpenQueryUnwrapUtils.SelfAndDescendants(query.Node).Any(node => node == value)
        );

    /// <summary>
    /// Whether the stored value is NULL or resolves to a DATE or DATETIME type.
    /// </summary>
    private static bool StoresDate(SqlExpr value, TSqlPreProcessContext ctx) =>
        value.IsNullExpression()
        || ctx.TypeSolver.GetType(value, key => ctx.SymbolResolver.GetSymbol(key))
            is { Value: SqlType.Date or SqlType.Datetime };

    /// <summary>
    /// Whether every value the query stores into a date type, other than a lifted one, reads
    /// a date column of its table.
    /// </summary>
    private static bool StoresDateFaithfully(
        TSqlIfConversionQuery query,
        TSqlPreProcessContext ctx
    ) =>
        query.Stored.Where(stored =>
                TSqlIfConversionReader.IsDateType(stored.Item2) && !IsLifted(query, stored.Item1)
            )
            .All(stored =>
                ReadsDateColumn(query, stored.Item1, ctx)
            );

    /// <summary>
    /// True when the stored column is one of the expressions the query's rewrite lifted out.
    /// </summary>
    private static bool IsLifted(TSqlIfConversionQuery query, SqlExpr column) =>
        column is not null && query.Lifted.Contains(column);

    /// <summary>
    /// Whether the stored column is a projected column of a single-table query whose column
    /// resolves to DATE or DATETIME; a table that cannot be resolved is accepted.
    /// </summary>
    private static bool ReadsDateColumn(
        TSqlIfConversionQuery query,
        SqlExpr storedColumn,
        TSqlPreProcessContext ctx
    )
    {
        // Only a column name read from a single-table SELECT qualifies; a variable or any computed
        // expression fails.
        if (
            storedColumn is not SqlExprName value
            || value is TSqlAtNameExpr
            || ReadingTable(query.Node, value) is not { } table
        )
        {
            return false;
        }

        var tableSymbol = TSqlTopRewriteUtils.ResolveTableSymbol(
            table.GetBaseTableName(),
            ctx.SymbolResolver
        );
        // An unknown table cannot be checked, so the read is accepted.
        if (tableSymbol is null)
            return true;

        var columnName = value.GetName(NameFormat.Id);
        var column = tableSymbol.Symbols
            .OfType<IColumnSymbol>()
            .FirstOrDefault(symbol =>
                TSqlScalarUdfDecorrelation.NameComparer.Equals(symbol.Name, columnName)
            );
        // A column missing from the resolved table fails the check.
        return column?.Type?.Value is SqlType.Date or SqlType.Datetime;
    }

    /// <summary>
    /// True when the query does not assume numeric columns, or when none of the tables it
    /// reads resolves to a known table symbol.
    /// </summary>
    private static bool LeavesColumnsAsWritten(
        TSqlIfConversionQuery query,
        TSqlPreProcessContext ctx
    )
    {
        if (!query.AssumesNumericColumns)
        {
            return true;
        }

        // A query that assumes numeric columns passes only when no table it reads is known, since
        // a known table's declared types could contradict the assumption.
        return query.Node.DescendentCompounds()
            .OfType<ISqlSingleTableReference>()
            .All(table =>
                TSqlTopRewriteUtils.ResolveTableSymbol(table.GetBaseTableName(), ctx.SymbolResolver)
                    is null
            );
    }

    /// <summary>
    /// The single table read by a SELECT, at any nesting of the query, whose projection
    /// contains the column.
    /// </summary>
    private static ISqlSingleTableReference? ReadingTable(ICompound query, SqlExprName column)
    {
        foreach (
            var select in query
                .DescendentCompounds()
                .Prepend(query)
                .OfType<SqlSelectBody>()
        )
        {
            // Only a FROM with exactly one table qualifies; the query itself is searched along
            // with every nested SELECT, and the first match wins.
            var fromItems = select.FromClause?.Tables;
            if (fromItems is not { Count: 1 })
                continue;
            if (fromItems.First as ISqlSingleTableReference is not { } table)
                continue;
            // The read is the projection item or one of its sub-expressions.
            if (
                select.Columns.Any(projected =>
                    ReferenceEquals(projected, column)
                    || projected
                        .DescendentCompounds()
                        .Any(node => ReferenceEquals(node, column))
                )
            )
            {
                return table;
            }
        }

        return null;
    }
}
