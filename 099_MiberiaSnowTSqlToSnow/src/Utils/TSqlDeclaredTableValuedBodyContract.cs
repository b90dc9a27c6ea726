using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Decides whether a parsed SQL Server table-valued function (TVF) already
/// states its whole contract in its <c>RETURNS</c> clause, so its body's DML
/// can alone settle what the function returns.
///
/// <para>
/// The body must be a single <c>INSERT ... SELECT</c> into the function's
/// return variable, optionally followed by bare <c>RETURN</c> statements.
/// The insert must name every declared column in declared order, and the
/// <c>SELECT</c> must project one column per declared column whose name
/// matches the declared name and whose type, solved against the query's
/// parameter row sources only, equals the declared type.
/// </para>
/// </summary>
public static class TSqlDeclaredTableValuedBodyContract
{
    private sealed record DeclaredColumn(string Name, SqlSymbolType Type);

    /// <summary>
    /// Whether the function declares a primary <c>RETURNS</c> column list.
    /// </summary>
    public static bool DeclaresReturnColumnList(SqlCreateFunction node)
    {
        if (!node.ReturnsClause.TryGetValue(out var returnsClause))
        {
            return false;
        }

        // A RETURNS TABLE without a column list, such as an inline TVF, has no declared columns.
        return returnsClause.ReturnsType is TSqlReturnsTableType returnsTable &&
               returnsTable.TableElementList.HasValue;
    }

    /// <summary>
    /// Whether the declared <c>RETURNS</c> column list is a complete,
    /// consistent contract that the function's DML projection already
    /// states.
    /// </summary>
    public static bool ProjectsDeclaredReturnColumnList(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        // Without a symbol resolver no projected type can be solved, so nothing is certified.
        if (ctx.SymbolResolver is null ||
            node.ReturnsClause.TryGetValue(out var returnsClause) is false ||
            returnsClause.ReturnsType is not TSqlReturnsTableType returnsTable ||
            returnsTable.TableElementList.HasValue is false ||
            node.Body.TryGetValue(out var body) is false ||
            body is not TSqlRoutineBody tsqlBody)
        {
            return false;
        }

        // Declared columns are checked first so an unrepresentable RETURNS type rejects the
        // function without reading the body.
        if (!TryGetDeclaredColumns(returnsTable.TableElementList.Value, out var declaredColumns) ||
            !TryGetSingleInsertBody(tsqlBody, out var insertBody))
        {
            return false;
        }

        // Order matters only for cost: the projection check, which collects symbols, runs last.
        return TargetsReturnVariable(insertBody, returnsTable) &&
               StatesDeclaredColumnList(insertBody, declaredColumns) &&
               ProjectsDeclaredColumns(insertBody, declaredColumns, ctx);
    }

    /// <summary>
    /// Collects the declared columns as name/type pairs. A declaration that
    /// is unnamed, lacks an explicit type, or whose type the converter cannot
    /// represent is not a concrete contract.
    /// </summary>
    private static bool TryGetDeclaredColumns(
        SqlTableElementList tableElementList,
        out IReadOnlyList<DeclaredColumn> declaredColumns)
    {
        // The list is exposed before it is filled, so on false the caller sees a partial list and
        // must ignore it.
        var columns = new List<DeclaredColumn>();
        declaredColumns = columns;

        foreach (var element in tableElementList.TableElements)
        {
            if (element is not SqlColumnDefinition column ||
                column.ColumnName is not { } name ||
                !column.ColumnType.HasValue)
            {
                return false;
            }

            // Delimiters are removed so "[Id]" and "Id" compare equal later.
            var columnName = TSqlIdentifierName.Undelimit(
                name.GetName(NameFormat.NoSchema));
            if (string.IsNullOrWhiteSpace(columnName))
            {
                return false;
            }

            var type = SqlTypeAnalyzer.Instance.CreateType(column.ColumnType.Value);
            if (type is null)
            {
                return false;
            }

            columns.Add(new DeclaredColumn(columnName, type));
        }

        // A RETURNS table with no columns is not a contract.
        return columns.Count > 0;
    }

    /// <summary>
    /// Recovers the single <c>INSERT ... SELECT</c> of the body; fails if
    /// any statement is anything else.
    /// </summary>
    private static bool TryGetSingleInsertBody(
        TSqlRoutineBody body,
        out SqlInsertIntoBody insertBody)
    {
        // Assigned only so the out parameter is set on early returns; callers read it only after
        // true.
        insertBody = null!;

        var statements = body.GetStatementsFromSf();
        if (statements is null)
        {
            return false;
        }

        foreach (var inputStatement in statements)
        {
            // Bare RETURN statements are skipped wherever they appear, so a RETURN before the
            // insert still passes; a RETURN with a value rejects the body.
            if (SqlStatementUtils.GetStatement(inputStatement) is SqlReturnStatement { ReturnValue.HasValue: false })
            {
                continue;
            }

            // Any OUTPUT clause, TOP, VALUES list or second insert fails the whole check, so at
            // most one INSERT ... SELECT is ever accepted.
            if (SqlStatementUtils.GetStatement(inputStatement) is not SqlInsertStatement
                {
                    Body: TSqlInsertBodyStatement
                    {
                        OutputClause.HasValue: false,
                        Top.HasValue: false,
                        IntoBody: { } intoBody
                    }
                } ||
                intoBody.InsertBody is not
                {
                    HasValue: true,
                    Value: SqlInsertValuesSubQuery
                } ||
                insertBody is not null)
            {
                return false;
            }

            insertBody = intoBody;
        }

        // A body holding only bare RETURN statements leaves insertBody null and so fails.
        return insertBody is not null;
    }

    /// <summary>
    /// Whether the insert populates the function's return variable.
    /// </summary>
    private static bool TargetsReturnVariable(SqlInsertIntoBody insertBody, TSqlReturnsTableType returnsTable)
    {
        if (!returnsTable.VariableName.TryGetValue(out var returnVariable) ||
            insertBody.InsertionTarget is not TSqlInsertionTargetVariable
            {
                AtNameExpr: ISqlName insertTarget
            })
        {
            return false;
        }

        // Both names are read without schema or owner and compared case-insensitively, so
        // "@Result" matches "@result".
        var returnVariableName = returnVariable.GetName(NameFormat.RemoveSchemaOrOwner);
        return !string.IsNullOrWhiteSpace(returnVariableName) &&
               insertTarget.GetName(NameFormat.RemoveSchemaOrOwner)
                   .Equals(returnVariableName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether the insert names every declared column, in declared order,
    /// spelled as the function declared it.
    /// </summary>
    private static bool StatesDeclaredColumnList(
        SqlInsertIntoBody insertBody,
        IReadOnlyList<DeclaredColumn> declaredColumns)
    {
        var insertedColumns = insertBody.GetInsertColumnList();
        // A missing column list fails, so an insert that relies on implicit column order is never
        // accepted.
        if (insertedColumns is null || insertedColumns.Count != declaredColumns.Count)
        {
            return false;
        }

        var index = 0;
        foreach (var insertedColumn in insertedColumns)
        {
            // Names compare case-insensitively; with declared columns (Id, Name), an insert
            // listing (name, id) fails on order.
            if (!NameOf(insertedColumn).Equals(declaredColumns[index].Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            index++;
        }

        return true;
    }

    /// <summary>
    /// Whether the insert's <c>SELECT</c> projects one column per declared
    /// column, in declared order, with the declared name and type.
    /// </summary>
    /// <param name="insertBody">The insert's body.</param>
    /// <param name="declaredColumns">The declared columns, in order.</param>
    /// <param name="ctx">The procedural conversion context that owns symbol collection.</param>
    private static bool ProjectsDeclaredColumns(
        SqlInsertIntoBody insertBody,
        IReadOnlyList<DeclaredColumn> declaredColumns,
        TSqlPreProcessContext ctx)
    {
        if (insertBody.InsertBody.Value is not SqlInsertValuesSubQuery
            {
                QueryExpression: SqlSelect
                {
                    SelectBody: { } selectBody
                }
            } ||
            selectBody.Columns is not { Count: var columnCount } ||
            columnCount != declaredColumns.Count)
        {
            return false;
        }

        // A null result means the FROM clause has row sources that are not exclusively parameter
        // rows, and the projection cannot be typed against them alone.
        var rowColumns = CollectExclusiveParameterRowColumns(selectBody, ctx);
        if (rowColumns is null)
        {
            return false;
        }

        var resolveRowSource = TSqlTableValuedParameterRowColumns.RowSourceOnlyLookup(rowColumns);
        var index = 0;
        foreach (var column in selectBody.Columns)
        {
            // Safe to index because the column count was checked equal to the declared count
            // above.
            var declaredColumn = declaredColumns[index++];

            // The contract names the column the query projects.
            var projectedName = NameOf(column);
            if (string.IsNullOrWhiteSpace(projectedName) ||
                !projectedName.Equals(declaredColumn.Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // The projection's type, solved against the row sources alone,
            // must equal the declared type. A projection that opens a query
            // scope of its own is not certified.
            var projectedExpression = column is SqlExprAliasBase { Expr: var exprWithinAlias }
                ? exprWithinAlias
                : column;
            // Both name and type must match for every column; one mismatch rejects the function.
            if (OpensQueryScope(projectedExpression) is false &&
                TSqlTypeSolver.Instance.GetType(
                    projectedExpression,
                    resolveRowSource,
                    null,
                    true)
                    is { } projectedType &&
                projectedType.Equals(declaredColumn.Type))
            {
                continue;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// The parameter row columns exclusively visible to the contract query.
    /// </summary>
    private static IReadOnlyDictionary<string, Miberia.Common.SymbolTable.Interfaces.ISymbol>? 
        CollectExclusiveParameterRowColumns(SqlSelectBody selectBody, TSqlPreProcessContext ctx)
        => TSqlTableValuedParameterRowColumns.CollectExclusiveRowSources(selectBody.FromClause, ctx);

    /// <summary>
    /// Whether the expression opens a query scope of its own.
    /// </summary>
    private static bool OpensQueryScope(SqlExpr expression)
        => expression.DescendentCompounds(includeSelf: false)
            .OfType<ISqlQuery>()
            .Any();

    /// <summary>
    /// Output name of a projected or inserted column: a non-blank alias wins, else the alias's
    /// inner expression is named, else a plain name without schema, undelimited. Any other
    /// expression yields the empty string, which never matches a declared name because declared
    /// names are never blank.
    /// </summary>
    private static string NameOf(SqlExpr expression)
    {
        if (expression is SqlExprAliasBase aliased)
        {
            var alias = TSqlIdentifierName.Undelimit(aliased.GetAliasName());
            return string.IsNullOrWhiteSpace(alias) ? NameOf(aliased.Expr) : alias;
        }

        if (expression is not ISqlName name)
        {
            return string.Empty;
        }

        return TSqlIdentifierName.Undelimit(
            name.GetName(NameFormat.NoSchema));
    }
}
