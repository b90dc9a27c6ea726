/*
 * Recognizes a T-SQL scalar function that loops a counter from 1 up to a row count and, on each
 * pass, applies REPLACE to its string parameter using the table row whose key equals the counter;
 * it then rebuilds that body as one Snowflake REDUCE expression. IsSupportedSource checks the
 * whole four-statement shape: INT declarations, counter and bound setup, the WHILE fold with its
 * increment, and a RETURN of the parameter. BuildBody reads the fold's table, key, search and
 * replacement columns back out of the statements. It packs the rows the loop would visit into an
 * ordered array, and it returns null when its own checks fail. Names compare without regard to
 * case throughout.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlCounterLoopReplaceFoldUdf
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    /// <summary>
    /// The counter start, the loop step and the COUNT argument are matched as exact literal text,
    /// so `01` or `1.0` do not count as 1.
    /// </summary>
    private const string CounterStartLiteralText = "1";
    private const string CounterStepLiteralText = "1";
    private const string CountArgumentText = "*";
    private const int BodyStatementCount = 4;
    private const int ReplaceArgumentCount = 3;
    /// <summary>
    /// These names appear in the generated code: the lambda's accumulator and row parameters, and
    /// the two object keys that each packed row carries.
    /// </summary>
    private const string AccumulatorParameter = "ACC";
    private const string RowParameter = "ROW_VALUES";
    private const string SearchMember = "SEARCH";
    private const string ReplacementMember = "REPLACEMENT";

    /// <summary>
    /// Accepts only one exact shape: a single MAX-string input parameter and a MAX-string return
    /// type, then DECLARE, SELECT setup, WHILE loop and RETURN, in that order. Any extra statement
    /// makes the function unsupported.
    /// </summary>
    public static bool IsSupportedSource(SqlCreateFunction node)
    {
        if (!TryGetMaxStringParameter(node, out var parameterName)
            || !ReturnsMaxString(node)
            || node.Body.HasValue is false || node.Body.Value is not TSqlRoutineBody routineBody)
        {
            return false;
        }

        var statementsOption = routineBody.GetStatements();
        if (statementsOption is null || statementsOption.Count != BodyStatementCount)
        {
            return false;
        }

        // The parameter must not also be declared as a local. The setup SELECT fixes which local
        // is the counter and which is the bound, and the loop is checked against those two names.
        if (SqlStatementUtils.GetStatement(statementsOption[0]) is not SqlDeclareStatement declaration
            || !TryGetIntLocals(declaration, out var locals)
            || locals.Contains(parameterName)
            || SqlStatementUtils.GetStatement(statementsOption[1]) is not SqlSelect initialization
            || !TryGetCounterAndBound(initialization, locals, out var counterName, out var countName)
            || SqlStatementUtils.GetStatement(statementsOption[2]) is not SqlWhile loop
            || !IsCounterLoop(loop, parameterName, counterName, countName)
            || SqlStatementUtils.GetStatement(statementsOption[3]) is not SqlReturnStatement returnStatement
            || returnStatement.ReturnValue.HasValue is false)
        {
            return false;
        }

        // The function must return the parameter itself, so that the value leaving the loop is the
        // function's result.
        return returnStatement.ReturnValue.Value is ISqlName returnedName
            && NamesMatch(parameterName, returnedName.GetName(NameFormat.Original));
    }

    /// <summary>
    /// Walks the statements and keeps the first SELECT with a single table source, which is the
    /// COUNT(*) setup, and the last WHILE. It then rebuilds the fold as REDUCE over an array of the
    /// rows whose keys the loop would visit.
    /// </summary>
    public static SqlRoutineBody BuildBody(Sequence<ISqlStatement> statements)
    {
        SqlTableOrQueryFactor? lookupTable = null;
        SqlWhile? loop = null;

        foreach (var statementOption in statements)
        {
            switch (SqlStatementUtils.GetStatement(statementOption))
            {
                // The `lookupTable is null` guard keeps the first matching SELECT, so a later
                // SELECT with one table cannot replace the setup's table.
                case SqlSelect { SelectBody: { } selectBody }
                    when selectBody.FromClause?.SingleTableSource is SqlTableOrQueryFactor source
                    && lookupTable is null:
                    lookupTable = source;
                    break;

                case SqlWhile whileLoop:
                    loop = whileLoop;
                    break;
            }
        }

        // The fold must be the loop body's first statement and a one-column SELECT with an
        // equality WHERE whose left side is a single name (the key column). Its table must yield a
        // qualifier, and its column must be a three-argument REPLACE call.
        if (lookupTable is not null
            && loop?.Body.Statements.FirstOrDefault() is { } fold
            && SqlStatementUtils.GetStatement(fold) is SqlSelect { SelectBody: { Columns.Count: 1 } foldBody }
            && foldBody.FromClause?.SingleTableSource is SqlTableOrQueryFactor countedTable
            && ToQualifier(LookupQualifierName(countedTable)) is { } qualifier
            && foldBody.WhereClause?.Condition is SqlEql { Left: SqlExprName keyName and ISqlSingleNameExpr }
            && foldBody.Columns[0] is SqlFunctionExpr { } replaceFunction
            && TSqlFunctionIdentity.HasDirectConvertedName(replaceFunction, "REPLACE")
            && replaceFunction.ArgumentList.Arguments is { Count: ReplaceArgumentCount } arguments)
        {
            // The first REPLACE argument, the parameter reference, becomes REDUCE's starting
            // value. The second and third arguments must be bare column names, which are
            // re-qualified with the table.
            var search = arguments[0].ToRegularArgument()?.Expr;
            var searchName = arguments[1].ToRegularArgument()?.Expr as SqlExprName;
            var replaceName = arguments[2].ToRegularArgument()?.Expr as SqlExprName;

            if (search is not null
                && searchName is { } && searchName is ISqlSingleNameExpr
                && replaceName is { } && replaceName is ISqlSingleNameExpr)
            {
                // Arguments go in as the fold's table and then the setup's table. Inside the
                // helper, the first is read from and the second is only counted.
                var rows = RowsInVisitedKeyOrder(
                    countedTable,
                    lookupTable,
                    Sql.QualifiedNameExpr(qualifier, keyName),
                    Sql.QualifiedNameExpr(qualifier, searchName),
                    Sql.QualifiedNameExpr(qualifier, replaceName));

                // Builds `(ACC, ROW_VALUES) -> REPLACE(ACC, <SEARCH member>, <REPLACEMENT
                // member>)`, so each array element performs one loop pass on the running string.
                var lambda = Sf.LambdaArrowExpression(
                    Sequence.Create<SqlExpr, SqlComma>(
                        Sql.SingleNameExpr(AccumulatorParameter),
                        Sql.SingleNameExpr(RowParameter)),
                    Function(
                        "REPLACE",
                        Sql.SingleNameExpr(AccumulatorParameter),
                        RowMember(SearchMember),
                        RowMember(ReplacementMember)));

                // Example: input 'abc', with rows keyed 1 ('a','x') and 2 ('b','y') and COUNT(*) =
                // 4. The array holds both rows, and the fold goes 'abc' → 'xbc' → 'xyc', the same
                // as loop passes 1 and 2. Passes 3 and 4 find no row and change nothing.
                var result = Function("REDUCE", rows, search, lambda);
                return Sf.RoutineBody(Sf.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(result)));
            }
        }

        // Callers get null when the statements do not have the expected shape.
        return null!;
    }

    /// <summary>
    /// Requires exactly one parameter with no default and no OUT/OUTPUT marker, typed as a MAX
    /// string. The name is reported only when it is non-empty.
    /// </summary>
    private static bool TryGetMaxStringParameter(SqlCreateFunction node, out string parameterName)
    {
        parameterName = string.Empty;

        if (node.ParameterList.HasValue
            && node.ParameterList.Value.ParametersDeclarionList is { Count: 1 } parameters
            && parameters[0] is TSqlProcedureParameter parameter
            && parameter.Default is { HasValue: false }
            && parameter.OutOrOutput is { HasValue: false }
            && parameter.DataType is { } parameterDataType
            && IsMaxString(parameterDataType))
        {
            parameterName = parameter.GetParameterName();
            return !string.IsNullOrEmpty(parameterName);
        }

        return false;
    }

    private static bool ReturnsMaxString(SqlCreateFunction node)
        => node.ReturnsClause.HasValue
            && node.ReturnsClause.Value.ReturnsType is SqlReturnsDataType returnsDataType
            && returnsDataType.DataType is { } returnType
            && IsMaxString(returnType);

    /// <summary>
    /// Only VARCHAR or NVARCHAR qualifies, and only when the declared length the size helper
    /// reports is long.MaxValue.
    /// </summary>
    private static bool IsMaxString(SqlDataType dataType)
        => dataType.Value is SqlType.NVarchar or SqlType.Varchar
            && TSqlDataTypeSizeUtils.TryGetDeclaredLength(dataType, 0, out var length)
            && length == long.MaxValue;

    private static bool TryGetIntLocals(SqlDeclareStatement declaration, out HashSet<string> locals)
    {
        locals = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        if (declaration.Value.HasValue is false
            || declaration.Value.Value is not SqlDeclarationItemCommaList commaList)
        {
            return false;
        }

        foreach (var item in commaList.List)
        {
            // Every declared item must be INT and have no initializer. A single non-matching item
            // rejects the whole DECLARE.
            if (item is not TSqlLocalVariableDeclare
                {
                    DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: { Value: SqlType.Int } } },
                    AssignExpression.HasValue: false,
                } localDeclaration)
            {
                return false;
            }

            foreach (var name in localDeclaration.VariablesNames.Names)
            {
                if (locals.Add(name.GetName(NameFormat.Original)) is false)
                {
                    return false;
                }
            }
        }

        // Exactly two names are allowed in total, across however many items they are spread over.
        return locals.Count == 2;
    }

    private static bool TryGetCounterAndBound(
        SqlSelect select,
        HashSet<string> locals,
        out string counterName,
        out string countName)
    {
        counterName = string.Empty;
        countName = string.Empty;
        var selectBody = select.SelectBody;

        if (selectBody.StartOptions.Count != 0
            || selectBody.Columns.Count != 2
            || selectBody.SelectBodyClauses.Count != 1
            || selectBody.FromClause?.SingleTableSource is not SqlTableOrQueryFactor)
        {
            return false;
        }

        foreach (var column in selectBody.Columns)
        {
            if (column is not TSqlLocalVariableAssignExpression
                {
                    Variable: ISqlName variableName,
                    Operator: var variableOperator,
                    Expression: var expression,
                }
                || IsPlainAssignment(variableOperator) is false
                || locals.Contains(variableName.GetName(NameFormat.Original)) is false)
            {
                return false;
            }

            // A column whose value is neither literal 1 nor COUNT(*) is passed over here, and the
            // final check then fails because one name stays empty.
            if (IsIntegerLiteral(expression, CounterStartLiteralText))
            {
                counterName = variableName.GetName(NameFormat.Original);
            }
            else if (IsCountStar(expression))
            {
                countName = variableName.GetName(NameFormat.Original);
            }
        }

        // Both roles must be filled by different locals. If both columns assign 1, the bound is
        // never set and the check fails.
        return counterName.Length > 0
            && countName.Length > 0
            && NamesMatch(counterName, countName) is false;
    }

    /// <summary>
    /// The condition must be exactly `counter &lt;= bound` using the names found in the setup. A
    /// BEGIN…END wrapper around the body is unwrapped once before the two body statements are
    /// checked.
    /// </summary>
    private static bool IsCounterLoop(
        SqlWhile loop,
        string parameterName,
        string counterName,
        string countName)
    {
        if (loop.Condition is not SqlLtEq { Left: ISqlName counterExpression, Right: ISqlName counterBound }
            || NamesMatch(counterName, counterExpression.GetName(NameFormat.Original)) is false
            || NamesMatch(countName, counterBound.GetName(NameFormat.Original)) is false)
        {
            return false;
        }

        var body = loop.Body.Statements;
        if (body is { Count: 1 } && SqlStatementUtils.GetStatement(body[0]) is SqlCompoundStat compound)
        {
            body = compound.Statements;
        }

        return body is { Count: 2 }
            && SqlStatementUtils.GetStatement(body[0]) is SqlSelect fold
            && IsKeyedReplaceFold(fold, parameterName, counterName)
            && SqlStatementUtils.GetStatement(body[1]) is TSqlSetLocalVariableStatement increment
            && IsCounterIncrement(increment, counterName);
    }

    private static bool IsKeyedReplaceFold(SqlSelect select, string parameterName, string counterName)
    {
        var selectBody = select.SelectBody;
        // Two body clauses means FROM plus WHERE. Any extra clause rejects the fold.
        if (selectBody.StartOptions.Count != 0
            || selectBody.Columns.Count != 1
            || selectBody.SelectBodyClauses.Count != 2
            || selectBody.FromClause?.SingleTableSource is not SqlTableOrQueryFactor lookupTable
            || HasColumnQualifier(lookupTable) is false
            || selectBody.WhereClause?.Condition is not SqlEql
            {
                Left: ISqlSingleNameExpr,
                Right: ISqlName counterExpression,
            }
            || NamesMatch(counterName, counterExpression.GetName(NameFormat.Original)) is false
            || selectBody.Columns[0] is not TSqlLocalVariableAssignExpression
            {
                Variable: ISqlName variableName,
                Operator: var variableOperator,
                Expression: SqlFunctionExpr function,
            }
            || IsPlainAssignment(variableOperator) is false
            || NamesMatch(parameterName, variableName.GetName(NameFormat.Original)) is false
            || TSqlFunctionIdentity.HasDirectAsciiName(function, "REPLACE") is false
            || function.ArgumentList.Arguments is not { Count: 3 } arguments)
        {
            return false;
        }

        // REPLACE must read the parameter itself as its first argument. The other two arguments
        // must be unqualified names, which BuildBody later qualifies with the table.
        return arguments[0].ToRegularArgument()?.Expr is ISqlName { } searchName
            && NamesMatch(parameterName, searchName.GetName(NameFormat.Original))
            && arguments[1].ToRegularArgument()?.Expr is ISqlSingleNameExpr
            && arguments[2].ToRegularArgument()?.Expr is ISqlSingleNameExpr;
    }

    private static bool IsCounterIncrement(TSqlSetLocalVariableStatement increment, string counterName)
    {
        if (NamesMatch(counterName, increment.VariableName.GetName(NameFormat.Original)) is false
            || increment.Expr.HasValue is false)
        {
            return false;
        }

        // An operator is optional here, but when present it must be plain `=`, so `+=` is
        // rejected.
        if (increment.Operator.HasValue && IsPlainAssignment(increment.Operator.Value) is false)
        {
            return false;
        }

        return increment.Expr.Value is SqlPlus
        {
            Left: ISqlName sourceName,
            Right: var step
        }
        && NamesMatch(counterName, sourceName.GetName(NameFormat.Original))
        && IsIntegerLiteral(step, CounterStepLiteralText);
    }

    private static bool IsPlainAssignment(TSqlCompoundAssignmentOperator assignmentOperator)
        => assignmentOperator.Kind == Operator.Assignment;

    /// <summary>
    /// The literal must be unsigned and its text must equal the given string exactly.
    /// </summary>
    private static bool IsIntegerLiteral(SqlExpr expression, string text)
        => expression is SqlSignedNumericLiteral { Sign.HasValue: false } literal
            && literal.Literal.Text == text;

    /// <summary>
    /// COUNT must take one argument whose name text is `*`.
    /// </summary>
    private static bool IsCountStar(SqlExpr expression)
        => expression is SqlFunctionExpr { } function
            && TSqlFunctionIdentity.HasDirectAsciiName(function, "COUNT")
            && function.ArgumentList.Arguments is { Count: 1 } arguments
            && arguments[0].ToRegularArgument()?.Expr is ISqlName argument
            && argument.GetName(NameFormat.Original) == CountArgumentText;

    /// <summary>
    /// Builds a scalar subquery that aggregates the read table's rows into an array of objects. The
    /// filter keeps only keys the T-SQL counter could equal: whole numbers from 1 through the other
    /// table's COUNT(*).
    /// </summary>
    private static SqlExpr RowsInVisitedKeyOrder(
        SqlTableOrQueryFactor lookupTable,
        SqlTableOrQueryFactor countedTable,
        SqlExpr key,
        SqlExpr search,
        SqlExpr replacement)
    {
        // OBJECT_CONSTRUCT_KEEP_NULL keeps a member even when its value is NULL, so a NULL search
        // or replacement still reaches REPLACE.
        var row = Function(
            "OBJECT_CONSTRUCT_KEEP_NULL",
            StringLiteral(SearchMember),
            search,
            StringLiteral(ReplacementMember),
            replacement);

        // WITHIN GROUP ordering on FLOOR(key) lines up the array elements with the sequence of
        // counter values the loop steps through.
        var packedRows = Sql.CompositeFunction(
            Sql.SingleNameExpr("ARRAY_AGG"),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(row))),
            Sequence.Create<ISqlPostFunction>(
                Sql.WithinGroup(
                    true,
                    true,
                    Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(Sql.OrderDirection(
                        Function("FLOOR", key))))))
        );

        // The upper bound is recomputed as COUNT(*) over the setup's table, as the setup SELECT
        // did.
        var rowCount = Sql.SelectExpr(
            Sql.Select(
                Sql.SelectBody(
                    columns: Sequence.Create<SqlExpr, SqlComma>(Function("COUNT", Sql.SingleNameExpr("*"))),
                    selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(From(countedTable)))));

        // Example: with COUNT(*) = 4, key 2.5 fails `key = FLOOR(key)` and key 7 fails BETWEEN.
        // Both are dropped because no counter value ever equals them.
        var @while = Sql.And(
            Sql.BetweenPredicate(
                key,
                Sql.BetweenPredicatePart2(Sql.SignedNumericLiteral(1), rowCount)),
            Sql.Eql(key, Function("FLOOR", key)));

        return Sql.SelectExpr(
            Sql.Select(Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(packedRows),
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(
                    From(lookupTable),
                    Sql.WhereClause(@while)))));
    }

    /// <summary>
    /// A table counts as qualified when it has no alias and is a double-dot identifier, or when its
    /// alias or name converts through ToQualifier.
    /// </summary>
    private static bool HasColumnQualifier(SqlTableOrQueryFactor lookupTable)
        => (lookupTable.GetTableAlias() is null && lookupTable.TableOrQuery is TSqlDoubleDotIdentifier)
            || ToQualifier(LookupQualifierName(lookupTable)) is not null;

    /// <summary>
    /// The alias wins over the table name, so `FROM dbo.Map m` qualifies columns as `m.col`.
    /// </summary>
    private static SqlName LookupQualifierName(SqlTableOrQueryFactor lookupTable)
        => lookupTable.GetTableAlias() as SqlName ?? lookupTable.TableOrQuery;

    /// <summary>
    /// Converts simple names and dotted chains recursively, so `dbo.Map` becomes a two-part
    /// qualifier. Any other name form yields null, and BuildBody then produces no body.
    /// </summary>
    private static SqlExprName? ToQualifier(SqlName name)
        => name switch
        {
            SqlSimpleName { Name: var nameText } => Sql.SingleNameExpr(nameText),
            SqlDotName { Left: var leftName, Right: var rightName }
                when ToQualifier(leftName) is { } left && ToQualifier(rightName) is { } right
                => Sql.QualifiedNameExpr(left, right),
            _ => null
        };

    private static SqlFromClause From(SqlTableOrQueryFactor table)
        => Sql.FromClause(
            from: true,
            tables: Sequence.Create<SqlFromElement, SqlComma>(table));

    /// <summary>
    /// Builds `NAME(arg1, …)` with the arguments comma-separated in the order given.
    /// </summary>
    private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                arguments
                    .Select(static argument => (SqlArgumentBase)Sql.Argument(argument))
                    .ToArray())));

    /// <summary>
    /// The text is wrapped in quotes with no escaping, which fits the fixed member names passed
    /// here.
    /// </summary>
    private static SqlExpr StringLiteral(string text)
        => Sql.LiteralExpr(Sql.Literal("'" + text + "'", LiteralKind.String));

    /// <summary>
    /// Produces `ROW_VALUES:member::VARCHAR`. The cast turns the semi-structured value into a
    /// string before REPLACE uses it.
    /// </summary>
    private static SqlExpr RowMember(string member)
        => Sql.ExplicitCast(
            Sf.SemiStructuredAccessExpression(Sql.SingleNameExpr(RowParameter), Sql.SimpleName(member)),
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

    /// <summary>
    /// Comparison is ordinal and ignores case.
    /// </summary>
    private static bool NamesMatch(string left, string right)
        => left.Equals(right, StringComparison.OrdinalIgnoreCase);
}
