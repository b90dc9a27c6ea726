// No file of the tree held this reader; it is written from its caller (TSqlTableFunctionBodyShape.Read).
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;
using Plan = Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering.TSqlTableFunctionPlan;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

/// <summary>
/// Reads a multi-statement table function into a plan: scalar DECLAREs, plain SETs, INSERTs of all
/// columns into the returned table (VALUES or a SELECT) and RETURN. The first other construct gives
/// no plan and a reason naming it.
/// </summary>
public static class TSqlTableFunctionBodyReader
{
    /// <summary>
    /// Reads in one pass: the returned table's columns first, then each body statement in order. It
    /// stops at the first one it cannot read, and only a full read yields a plan with declineReason
    /// left null.
    /// </summary>
    public static Plan? Read(SqlCreateFunction function, Func<SqlExpr, SqlType?> typeOf, out string? declineReason)
    {
        declineReason = null;
        // A declared table variable with a column list is required, and so is a routine body whose
        // statements can be listed; a missing piece declines with this one shared reason.
        if (function.ReturnsClause.Value.ReturnsType is not TSqlReturnsTableType
            {
                VariableName.HasValue: true, TableElementList.HasValue: true
            } returns || function.Body.Value is not TSqlRoutineBody body || body.GetStatements() is not { } statements)
        {
            declineReason = "a function that returns no declared table variable";
            return null;
        }

        var columns = new List<Plan.TableColumn>();
        foreach (var element in returns.TableElementList.Value.TableElements)
        {
            // A column with options (IDENTITY, DEFAULT, constraints) is not read.
            if (element is not SqlColumnDefinition { ColumnType.HasValue: true, ColumnOptions.Count: 0 } column)
            {
                declineReason = "a returned column with options";
                return null;
            }

            // The third TableColumn argument is null for every column read here.
            columns.Add(new Plan.TableColumn(column.ColumnName, column.ColumnType.Value, null));
        }

        // The name keeps the prefix GetName gives it, and the INSERT target test compares against
        // it as is, ignoring case; only the plan's second name drops a leading '@'.
        string table = returns.VariableName.Value.GetName();
        var steps = new List<Plan.Step>();
        foreach (var statement in statements.FlattenBlocks())
        {
            // The switch runs for every statement, DECLARE included, and a DECLARE gets null here
            // for the test below to handle. A SET with a non-Assignment operator, an INSERT into
            // any other table or a RETURN with a value also gets null and declines.
            Plan.Step? step = statement switch
            {
                TSqlSetLocalVariableStatement { Expr.HasValue: true } set
                    when !set.Operator.HasValue || set.Operator.Value.Kind == Operator.Assignment
                    => new Plan.AssignStep(set.VariableName.GetName().TrimStart('@'), ValueOf(set.Expr.Value)),
                SqlInsertStatement { Body: SqlInsertIntoBody { InsertionTarget: SqlInsertionTargetName target } insert }
                    when string.Equals(target.InsertionTarget.GetName(), table, StringComparison.OrdinalIgnoreCase)
                    => ReadInsert(table, insert),
                SqlReturnStatement { ReturnValue.HasValue: false } => new Plan.ReturnStep(),
                _ => null
            };
            // ReadDeclare adds steps only when every item is a scalar variable; on false, the
            // DECLARE falls through to the null step and declines.
            if (statement is SqlDeclareStatement declare && ReadDeclare(declare, steps))
            {
                continue;
            }

            if (step is null)
            {
                // The reason is the node type name with 'TSql' and then 'Sql' removed; for
                // example, an SqlInsertStatement into another table gives "a InsertStatement
                // statement".
                declineReason = $"a {statement.GetType().Name.Replace("TSql", "").Replace("Sql", "")} statement";
                return null;
            }

            steps.Add(step);
        }

        // Parameters with a null type are dropped, and keys lose a leading '@' and match ignoring
        // case, so two names that are equal after that make ToDictionary throw.
        var parameterTypes = TSqlDeclaredParameterTypeReader.Read(function)
            .Where(parameter => parameter.Value is not null)
            .ToDictionary(parameter => parameter.Key.TrimStart('@'), parameter => parameter.Value!,
                StringComparer.OrdinalIgnoreCase);
        return new Plan
        {
            ReturnTable = new Plan.TableVariable(table, table.TrimStart('@'), columns),
            ParameterTypes = parameterTypes,
            Steps = steps,
            // Column references and tallies are not read: no step names a series.
            ColumnQualifiers = new Dictionary<Zenletia.Common.AST.IAst, string>(),
            Tallies = new Dictionary<Zenletia.Common.AST.IAst, SqlExpr>()
        };
    }

    /// <summary>
    /// A subquery whose query is a SELECT with exactly one column becomes a SubqueryValue built
    /// from that column and its select body; anything else stays an ExpressionValue. For example,
    /// (SELECT MAX(x) FROM t) gives a SubqueryValue, and (SELECT a, b FROM t) gives an
    /// ExpressionValue.
    /// </summary>
    private static Plan.ScalarValue ValueOf(SqlExpr value)
        => value is SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { Columns.Count: 1 } selectBody } }
            ? new Plan.SubqueryValue(selectBody.Columns[0], selectBody, false)
            : new Plan.ExpressionValue(value);

    /// <summary>
    /// Each scalar variable of a DECLARE becomes a declare step; false for any other declaration.
    /// </summary>
    private static bool ReadDeclare(SqlDeclareStatement declare, List<Plan.Step> steps)
    {
        // A DECLARE without a value has nothing to read, so it declines.
        if (!declare.Value.HasValue)
        {
            return false;
        }

        // Steps gather here and join the plan only after every item passes, so a DECLARE that
        // fails partway adds nothing.
        var read = new List<Plan.Step>();
        foreach (var item in declare.Value.Value.GetDeclarationItems())
        {
            // An item may come wrapped with its semicolon; the inner item is the one judged.
            var statement = item is SqlDeclarationItemWithSemiColon { Item: var inner } ? inner : item;
            // Only a local variable with a data type attribute is read; any other item makes the
            // whole DECLARE decline.
            if (statement is not SqlLocalVariableDeclare
                {
                    DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } type } }
                } declared)
            {
                return false;
            }

            // Without an initializer, the value is a NULL literal, so every declare step carries
            // one.
            SqlExpr value = declared.AssignExpression is { HasValue: true, Value.Value: SqlExpr initial }
                ? initial
                : SqlEmit.Instance.LiteralExpr(SqlLiteral.Null);
            // Each declared name gets its own step sharing the item's type and value; names @a and
            // @b give steps a and b.
            read.AddRange(declared.VariablesNames.Names.Select(name =>
                (Plan.Step)new Plan.DeclareStep(name.GetName().TrimStart('@'), type, ValueOf(value))));
        }

        steps.AddRange(read);
        return true;
    }

    /// <summary>
    /// An INSERT of every column, without a column list, from VALUES rows or a SELECT.
    /// </summary>
    private static Plan.Step? ReadInsert(string table, SqlInsertIntoBody insert)
        => insert.InsertBody.HasValue
            ? insert.InsertBody.Value switch
            {
                SqlInsertValuesConstructor { ColumnList.HasValue: false } values => new Plan.InsertValuesStep(table, null,
                    values.TableValueConstructor.Select(row => (IReadOnlyList<SqlExpr>)(row is SqlParenthesizedExpr tuple
                        ? tuple.Expr.ToList()
                        : [row])).ToList()),
                SqlInsertValuesSubQuery { ColumnList.HasValue: false, QueryExpression: SqlSelect query }
                    => new Plan.InsertQueryStep(table, null, query, null, false),
                _ => null
            }
            : null;
}
