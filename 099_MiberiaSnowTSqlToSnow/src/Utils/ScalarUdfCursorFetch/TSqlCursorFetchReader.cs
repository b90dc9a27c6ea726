using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCursorFetch;

/// <summary>
/// Locates the cursor read of a scalar user-defined function's body and
/// admits it as a supported shape: local declarations and parameter
/// assignments, one cursor declared, opened, fetched into a local and
/// closed, an optional DEALLOCATE, an optional IS NULL default for the
/// fetched local, and the return of that local.
/// </summary>
public static class TSqlCursorFetchReader
{
    /// <summary>Aggregates the cursor query may compute.</summary>
    private static readonly FrozenSet<string> FetchedAggregateNames =
        new[] { "COUNT", "COUNT_BIG", "MIN", "MAX" }
            .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>Upper bound on the expanded node count of a single
    /// parameter write.</summary>
    private const long MaxExpandedNodes = 4096;

    /// <summary>
    /// Reads a candidate scalar UDF. Returns null unless the function has no
    /// specifications, a T-SQL routine body, known parameter and return
    /// types, a body of the supported cursor shape, and parameter writes and
    /// a query that read only declared parameters.
    /// </summary>
    public static TSqlCursorFetchProgram Read(SqlCreateFunction function)
    {
        // Every check is needed; a failure at any step returns null rather than a partial program.
        if (function.Specs.Any()
            || !function.Body.HasValue
            || function.Body.Value is not TSqlRoutineBody body
            || TSqlIfConversionReader.ParameterTypes(function) is not { } parameterTypes
            || TSqlIfConversionReader.ReturnType(function) is not { } returnType
            || Locate(body, parameterTypes, returnType) is not { } program
            || !ReadsAdmittedValues(program, parameterTypes))
            return null;
        // Parameter reads are checked after locating so both the writes and the cursor query are
        // covered.
        return program;
    }

    /// <summary>
    /// Finds the cursor read inside a routine body. Returns null unless the
    /// return type is an exact decimal and the flattened body consists of:
    /// local declarations of the fetch target and assignments to parameters,
    /// then the cursor declaration, OPEN, FETCH INTO the target, and CLOSE of
    /// that cursor, an optional DEALLOCATE of it, an optional IF that assigns
    /// the target a numeric literal when it IS NULL, and a final RETURN of
    /// the target.
    /// </summary>
    public static TSqlCursorFetchProgram Locate(
        TSqlRoutineBody body,
        IReadOnlyDictionary<string, SqlDataType> parameterTypes,
        SqlDataType returnType)
    {
        if (!IsExactDecimalType(returnType)
            || Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is not { } statements)
            return null;
        // Nested blocks are flattened into one statement list.
        var body_ = statements.FlattenBlocks().ToList();
        var cursorIndex = 0;
        string fetchTarget = null;
        SqlDataType fetchTargetType = null;
        var parameterWrites = new List<(string Name, SqlExpr Expression, SqlDataType DeclaredType)>();
        // Only declarations and parameter assignments may precede the cursor; any other statement,
        // or a second declaration of a fetch target, rejects the body.
        while (cursorIndex < body_.Count
            && body_[cursorIndex] is not SqlCursorDeclare)
        {
            switch (body_[cursorIndex])
            {
                // The single declaration of the fetch target.
                case SqlDeclareStatement declare
                    when fetchTarget is null && DeclaredLocal(declare, parameterTypes) is var local
                        && local is not null:
                    (fetchTarget, fetchTargetType) = local.Value;
                    cursorIndex++;
                    break;
                // Parameter assignments before the cursor declaration.
                case TSqlSetLocalVariableStatement set when ParameterWrite(set, parameterTypes) is var write && write is not null:
                    parameterWrites.Add(write.Value);
                    cursorIndex++;
                    break;
                default:
                    return null;
            }
        }
        // After the loop cursorIndex points at the cursor declaration or past the end; four more
        // statements are needed for DECLARE, OPEN, FETCH and CLOSE, so the index checks below stay
        // in range.
        if (fetchTarget is not null
            && fetchTargetType is not null
            && cursorIndex + 4 <= body_.Count
            && body_[cursorIndex] is SqlCursorDeclare { } declaration
            && Query(declaration) is { } query
            && body_[cursorIndex + 1] is TSqlOpen { Global.HasValue: false } open
            && SameCursor(declaration.CursorName, open.CursorName)
            && body_[cursorIndex + 2] is TSqlFetchStatement fetch
            && FetchesInto(fetch, declaration.CursorName, fetchTarget)
            && body_[cursorIndex + 3] is TSqlClose { Global.HasValue: false } close
            && close.Value is SqlCloseStatementName
            {
                Name: { } closeName
            }
            && SameCursor(declaration.CursorName, closeName))
        {
            cursorIndex += 4;
            // DEALLOCATE is optional, but when present it must name the same cursor to be
            // consumed; otherwise it stays and the final RETURN check fails.
            if (cursorIndex < body_.Count
                && body_[cursorIndex] is TSqlDeallocate { Global.HasValue: false } deallocate
                && SameCursor(declaration.CursorName, deallocate.CursorName))
                cursorIndex++;
            // The optional default applied when no row was fetched.
            SqlExpr defaultExpr = null;
            // An IF that is not exactly the null default is left in place, which also makes the
            // RETURN check fail.
            if (cursorIndex < body_.Count
                && body_[cursorIndex] is SqlBaseIf branch
                && NullDefault(branch, fetchTarget) is { } nullDefault)
            {
                defaultExpr = nullDefault;
                cursorIndex++;
            }
            // The RETURN must be the last statement; anything left after the optional DEALLOCATE
            // and default, or after the RETURN, rejects the body.
            if (cursorIndex == body_.Count - 1
                && body_[cursorIndex] is SqlReturnStatement { ReturnValue: { HasValue: true, Value: TSqlAtNameExpr target } }
                && NamesMatch(target.GetName(NameFormat.Default), fetchTarget))
            {
                return new TSqlCursorFetchProgram(
                    declaration,
                    query,
                    fetchTargetType,
                    defaultExpr,
                    parameterWrites,
                    returnType);
            }
        }
        return null;
    }

    /// <summary>
    /// Exact decimal types with a positive declared precision.
    /// </summary>
    public static bool IsExactDecimalType(SqlDataType type)
    {
        // A decimal without an explicit precision is rejected, as is a zero precision.
        if (type.Value is SqlType.Numeric or SqlType.Decimal or SqlType.Dec
            && type.GetSize() is { HasPrecision: true } size)
            return size.Precision > 0;
        return false;
    }

    /// <summary>
    /// Case-insensitive name equality.
    /// </summary>
    public static bool NamesMatch(string left, string right) =>
        string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// A DECLARE statement declaring exactly one local of an exact decimal
    /// type that is not a parameter, with no initial value or a numeric
    /// literal one.
    /// </summary>
    private static (string Name, SqlDataType Type)? DeclaredLocal(
        SqlDeclareStatement declare,
        IReadOnlyDictionary<string, SqlDataType> parameterTypes)
    {
        if (!declare.Value.HasValue
            || declare.Value.Value.GetDeclarationItems().ToList() is not [var entry])
            return null;
        // The declaration item may be wrapped with its semicolon; unwrapping lets both forms match
        // the same pattern.
        object item = entry;
        if (entry is SqlDeclarationItemWithSemiColon withSemiColon)
            item = withSemiColon.Item;
        if (item is SqlLocalVariableDeclare
            {
                VariablesNames.Names: [var variable],
                DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } dataType } }
            } declareItem
            && IsExactDecimalType(dataType)
            && !parameterTypes.ContainsKey(variable.GetName(NameFormat.Default)))
        {
            // An initial value is allowed only when it is a numeric literal; a present assignment
            // that is not an expression is rejected too.
            if (declareItem.AssignExpression.HasValue
                && (declareItem.AssignExpression.Value.Value is not SqlExpr initialValue
                    || !IsNumericLiteral(initialValue)))
                return null;
            return (variable.GetName(NameFormat.Default), dataType);
        }
        return null;
    }

    /// <summary>
    /// A plain or = assignment to a string-typed parameter, returned with the parameter's declared
    /// type; compound assignment operators are rejected.
    /// </summary>
    private static (string Name, SqlExpr Expression, SqlDataType DeclaredType)? ParameterWrite(
        TSqlSetLocalVariableStatement set,
        IReadOnlyDictionary<string, SqlDataType> parameterTypes)
    {
        var variableName = set.VariableName.GetName(NameFormat.Default);
        if (set.Expr.HasValue &&
            (!set.Operator.HasValue
             || set.Operator.Value.Kind == Operator.Assignment) &&
            parameterTypes.TryGetValue(variableName, out var declaredType) &&
            TSqlIfConversionReader.StringLength(declaredType) is not null)
        {
            return (variableName, set.Expr.Value, declaredType);
        }
        return null;
    }

    /// <summary>
    /// Parameter writes and the cursor query hold no query and read only
    /// declared parameters, and the writes stay within the expansion bound.
    /// </summary>
    private static bool ReadsAdmittedValues(
        TSqlCursorFetchProgram program,
        IReadOnlyDictionary<string, SqlDataType> parameterTypes) =>
        program.ParameterWrites.All(write =>
            !ScalarUdfIfConversion.TSqlIfConversionReader.HoldsQuery(write.Value)
            && ReadsOnlyParameters(write.Value, parameterTypes))
        && ExpandsWithinBound(program.ParameterWrites)
        && !TSqlIfConversionReader.HoldsQuery(program.Query.SelectBody)
        && ReadsOnlyParameters(program.Query, parameterTypes);

    /// <summary>
    /// The cursor's SELECT when the cursor has no updatability clause and
    /// the query has no start options, exactly one column holding one of the
    /// fetched aggregates, and no clauses other than FROM and WHERE.
    /// </summary>
    private static SqlSelect Query(SqlCursorDeclare declaration) =>
        !declaration.UpdatabilityClause.HasValue
        && declaration.SetQueryOrName.HasValue
        && declaration.SetQueryOrName.Value.Expr.HasValue1
        && declaration.SetQueryOrName.Value.Expr.Value1 is SqlSelect
        {
            // Only FROM and WHERE clauses may follow the single column, so grouping, ordering and
            // similar clauses reject the cursor.
            SelectBody: { } body
        } select
        && !body.StartOptions.Any()
        && body.Columns.Count == 1
        && Aggregate(body.Columns.First) is { } aggregate
        && FetchedAggregateNames.Contains(FunctionArgumentUtils.GetFunctionName(aggregate))
        && !body.SelectBodyClauses.Any(clause =>
            clause is not (SqlFromClause or SqlWhereClause))
            ? select
            : null;

    /// <summary>The single-named function call of a query column - bare or
    /// aliased - without post functions, else null.</summary>
    private static SqlFunctionExpr Aggregate(SqlExpr column) =>
        (column switch
        {
            SqlFunctionExpr bare => bare,
            SqlExprAlias { Expr: SqlFunctionExpr aliased } => aliased,
            _ => null
        })
        is { Name: ISqlSingleNameExpr } aggregate
        && aggregate is not SqlCompositeFunction { PostFunctions.Count: > 0 }
            ? aggregate
            : null;

    /// <summary>A FETCH NEXT from the given cursor INTO exactly the given
    /// variable.</summary>
    private static bool FetchesInto(
        TSqlFetchStatement fetch,
        SqlName cursorName,
        string variable) =>
        fetch.IsFetchNext()
        && fetch is
        {
            Global.HasValue: false,
            FetchTarget: SqlFetchName { Name: { } target },
            Action:
            {
                HasValue: true,
                Value: SqlFetchStatementInto
                {
                    // Exactly one INTO argument is allowed, and it must be a variable.
                    Into.Arguments: [SqlArgument
                    {
                        Expr: TSqlAtNameExpr into
                    }]
                }
            }
        }
        && SameCursor(cursorName, target)
        && NamesMatch(into.GetName(NameFormat.Default), variable);

    /// <summary>The default of an IF without ELSE IF or ELSE whose condition
    /// is a non-negated IS NULL on the variable and whose only statement is
    /// a plain SET or SELECT assignment of a numeric literal to it; else
    /// null.</summary>
    private static SqlExpr NullDefault(SqlBaseIf branch, string variable)
    {
        // Only a bare IF is admitted; an ELSE or ELSE IF branch, a negated check or a check on
        // another variable returns null.
        if (branch.ElseIf.Count != 0
            || branch.Else.HasValue
            || ScalarUdfIfConversion.TSqlIfConversionReader.Unparenthesized(
                branch.ConditionalExpression) is not ISqlNullCheck check
            || check.IsNegated()
            || check.GetNullCheckOperand() is not TSqlAtNameExpr target
            || !NamesMatch(target.GetName(NameFormat.Default), variable)
            || branch.Statements.FlattenBlocks().ToList() is not [var statement])
            return null;
        // Both the SET form and the single-column SELECT assignment are accepted, each only when
        // it assigns the fetched variable with a plain =.
        var expr = statement switch
        {
            TSqlSetLocalVariableStatement { Expr.HasValue: true } setStatement
                when (!setStatement.Operator.HasValue
                      || setStatement.Operator.Value.Kind == Operator.Assignment)
                    && NamesMatch(setStatement.VariableName.GetName(NameFormat.Default), variable) =>
                setStatement.Expr.Value,
            SqlSelect
            {
                SelectBody: { Columns: [TSqlLocalVariableAssignExpression
                {
                    Variable: ISqlName assignedVariable,
                    Operator.Kind: Operator.Assignment,
                    Expression: var expression
                }] } selectBody
            } when !selectBody.StartOptions.Any()
                   && !selectBody.SelectBodyClauses.Any()
                   && NamesMatch(assignedVariable.GetName(NameFormat.Default), variable) =>
                expression,
            _ => null
        };
        // Only a numeric literal may serve as the default, possibly parenthesized or negated.
        return expr is not null && IsNumericLiteral(expr)
            ? expr
            : null;
    }

    /// <summary>
    /// A numeric literal, possibly parenthesized or negated.
    /// </summary>
    private static bool IsNumericLiteral(SqlExpr expr) =>
        ScalarUdfIfConversion.TSqlIfConversionReader.Unparenthesized(expr) switch
        {
            SqlLiteralExpr literal => IsNumericKind(literal.Literal.Kind),
            SqlNegate { Expr: SqlLiteralExpr negated } => IsNumericKind(negated.Literal.Kind),
            _ => false
        };

    /// <summary>
    /// Literal kinds treated as numeric.
    /// </summary>
    private static bool IsNumericKind(LiteralKind kind) =>
        kind is LiteralKind.Number
                or LiteralKind.Int or LiteralKind.Integer
                or LiteralKind.Float or LiteralKind.Real
                or LiteralKind.Decimal;

    /// <summary>
    /// An empty cursor key never matches, even against another empty key.
    /// </summary>
    private static bool SameCursor(SqlName declared, SqlName used) =>
        TSqlToSSCursorBindingUtils.GetCursorKey(declared) is { Length: > 0 } key
        && string.Equals(key, TSqlToSSCursorBindingUtils.GetCursorKey(used),
            StringComparison.OrdinalIgnoreCase);

    /// <summary>Every variable read in the node is a declared
    /// parameter.</summary>
    private static bool ReadsOnlyParameters(
        ICompound node,
        IReadOnlyDictionary<string, SqlDataType> parameterTypes) =>
        TSqlOpenQueryUnwrapUtils.SelfAndDescendants(node).OfType<TSqlAtNameExpr>().All(read =>
            parameterTypes.ContainsKey(read.GetName(NameFormat.Default)));

    /// <summary>Counts the nodes of each write in statement order, a read of
    /// an earlier written parameter counting as that write's total; false
    /// once a write exceeds <see cref="MaxExpandedNodes"/>.</summary>
    private static bool ExpandsWithinBound(
        IReadOnlyList<(string Name, SqlExpr Expression, SqlDataType DeclaredType)> writes)
    {
        var counts = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        foreach (var (name, expression, _) in writes)
        {
            long total = 0;
            // A parameter read counts as the node total recorded for its last earlier write, so a
            // chain of writes that each read the previous parameter twice doubles per write; with
            // 4 such writes over a 1-node start the totals run 3, 7, 15, 31, and the bound stops
            // that growth well before the count overflows a long.
            foreach (var node in TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expression))
            {
                // A read of a parameter not yet written, or of any other variable, counts as a
                // single node.
                if (node is TSqlAtNameExpr read
                    && counts.TryGetValue(read.GetName(NameFormat.Default), out var expanded))
                    total += expanded;
                else
                    total++;
                // Checked per node so a write stops counting as soon as it passes the bound
                // instead of walking the rest of a large tree.
                if (total > MaxExpandedNodes)
                    return false;
            }
            // A later write to the same name replaces the earlier count, matching the value a
            // subsequent read would see in statement order.
            counts[name] = total;
        }
        return true;
    }
}
