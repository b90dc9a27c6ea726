/*
 * Recognizes a T-SQL scalar function that doubles an INT parameter once per row of a table through
 * SELECT @p += @p FROM t, and rebuilds its body as one Snowflake CASE expression.
 * IsSupportedSource checks the whole source shape: one INT parameter, an INT return, then exactly
 * a DECLARE, the self-add SELECT and a RETURN of the parameter. BuildBody then reads the first
 * SELECT for the variable and table names. The CASE computes input * 2^COUNT(*) with INT overflow
 * guards, using the subquery and product helpers at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Generates an internal UDF for a self assignment expression:
    /// SELECT @value += @value FROM table
    /// </summary>
    public static class TSqlSelfAddAssignmentUdf
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Name of the parameter used in the auxiliary UDF.
        /// </summary>
        public const string TargetParameterName = "INPUT_VAL";

        /// <summary>
        /// Largest row count for which 2^count still fits a signed 32-bit INT: 2^30 = 1073741824,
        /// while 2^31 = 2147483648 exceeds MaximumInt32.
        /// </summary>
        private const int MaximumSafeExponent = 30;
        /// <summary>
        /// MinimumInt32 and MaximumInt32 bound the product checked in BuildBody; anything outside
        /// them goes to the overflow expression.
        /// </summary>
        private const int MinimumInt32 = -2147483648;
        private const int MaximumInt32 = 2147483647;
        /// <summary>
        /// The DECLARE initializer must have exactly this atom text, so "100.0" or "0100" do not
        /// match.
        /// </summary>
        private const string InertDeclarationLiteralText = "100";

        /// <summary>
        /// Determines whether the source function matches the supported self add assignment pattern.
        /// </summary>
        public static bool IsSupportedSource(SqlCreateFunction node)
        {
            // The parameter name is read first because every later check compares names against
            // it.
            if (!TryGetIntParameter(node, out string parameterName) || !ReturnsInt(node))
            {
                return false;
            }

            if (node.Body.Value is not TSqlRoutineBody { } body)
            {
                return false;
            }

            Sequence<ISqlStatement>? statements = TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body);
            // Exactly three statements, in this order; any extra statement rejects the function.
            if (statements is not { Count: 3 })
            {
                return false;
            }

            if (statements[0].GetStatement() is not SqlDeclareStatement declaration
                || !IsInertIntDeclaration(declaration, parameterName))
            {
                return false;
            }

            if (statements[1].GetStatement() is not SqlSelect selfAdd
                || !TryGetSelfAddSelect(selfAdd, parameterName))
            {
                return false;
            }

            // The RETURN value must be a bare name, so an expression such as @p + 1 fails.
            if (statements[2].GetStatement() is not SqlReturnStatement returnStatement
                || !returnStatement.ReturnValue.HasValue
                || returnStatement.ReturnValue.Value is not ISqlName returnName)
            {
                return false;
            }

            // Comparison ignores case, so @X and @x count as the same variable.
            return NamesMatch(parameterName, returnName.GetName(NameFormat.OnlyName));
        }

        /// <summary>
        /// Builds the CASE expression body used by the generated UDF.
        /// </summary>
        public static SqlRoutineBody BuildBody(Sequence<ISqlStatement> statements)
        {
            SqlSelect? scalarSelect = null;
            // Only the first SELECT is used; any later SELECT is ignored.
            foreach (var statement in statements)
            {
                if (statement.GetStatement() is SqlSelect select)
                {
                    scalarSelect = select;
                    break;
                }
            }

            SqlSelectBody? scalarBody = scalarSelect?.SelectBody;
            // Any shape mismatch returns null, which callers must handle; null! only silences the
            // nullable warning.
            if (scalarBody is not { Columns: { Count: 1 } columns })
            {
                return null!;
            }

            // Only FROM and INTO clauses are allowed, because Count counts every row of the table
            // and could not honour a WHERE or GROUP BY.
            if (scalarBody.FromClause?.SingleTableSource is not SqlTableOrQueryFactor tableFactor
                || scalarBody.SelectBodyClauses.Any(
                    clause => clause is not SqlFromClause && clause is not SqlInto))
            {
                return null!;
            }

            if (columns[0] is not ISqlName aggregateName)
            {
                return null!;
            }

            string input = aggregateName.GetName(NameFormat.OnlyName);
            string tableName = tableFactor.TableOrQuery.GetName(NameFormat.OnlyName);

            // Each row doubles the value, so n rows give input * 2^n; for example input 3 over 4
            // rows gives 3 * 16 = 48. Zero is tested early because 0 * 2^n stays 0 for any n. With
            // 31 rows only -1 fits, giving -2147483648; counts of 31 and above are placed ahead of
            // the Product branches. Example: input 5 with 29 rows gives 5 * 536870912 =
            // 2684354560, above MaximumInt32, so it overflows.
            List<SqlCaseOption> whenOptions =
            [
                Sql.CaseWhen(
                    Sql.NullPredicate(Input(input), Sql.NullPredicateIsNotNull()),
                    Sql.LiteralExpr(SqlLiteral.Null)),
                Sql.CaseWhen(Sql.Eql(Input(input), Number(0)), Number(0)),
                Sql.CaseWhen(Sql.Gt(Count(tableName), Number(MaximumSafeExponent + 1)),
                    TSqlInt32AssignmentSemantics.BuildOverflowExpression()),
                Sql.CaseWhen(
                    Sql.And(Sql.Eql(Count(tableName), Number(MaximumSafeExponent + 1)),
                        Sql.Eql(Input(input), Number(-1))),
                    Number(MinimumInt32)),
                Sql.CaseWhen(Sql.Eql(Count(tableName), Number(MaximumSafeExponent + 1)),
                    TSqlInt32AssignmentSemantics.BuildOverflowExpression()),
                Sql.CaseWhen(
                    Sql.Or(Sql.Lt(Product(input, tableName), Number(MinimumInt32)),
                        Sql.Gt(Product(input, tableName), Number(MaximumInt32))),
                    TSqlInt32AssignmentSemantics.BuildOverflowExpression()),
                Sql.CaseElse(Product(input, tableName))
            ];

            // The CASE expression is the sole statement of the $$-delimited routine body.
            return SfEmit.Instance.RoutineBody(
                SfEmit.Instance.DoubleDollarSignBody(
                    Sequence.Create<ISqlStatement>(
                        Sql.CaseExpr(
                            null,
                            Sequence.Create<SqlCaseOption>(whenOptions)))));
        }

        private static bool TryGetIntParameter(SqlCreateFunction node, out string parameterName)
        {
            // Set before any check so the out parameter is assigned on every return path.
            parameterName = string.Empty;
            // Requires exactly one parameter, of T-SQL procedure-parameter form and typed INT.
            if (!node.ParameterList.HasValue
                || node.ParameterList.Value.ParametersDeclarionList is not { Count: 1 } parameters
                || parameters[0] is not TSqlProcedureParameter parameter
                || parameter.DataType is not { Value: SqlType.Int })
            {
                return false;
            }

            parameterName = parameter.GetParameterName();
            // An empty parameter name also counts as unsupported.
            return !string.IsNullOrEmpty(parameterName);
        }

        private static bool ReturnsInt(SqlCreateFunction node)
        {
            return node.ReturnsClause.HasValue
                && node.ReturnsClause.Value.ReturnsType is SqlReturnsDataType returnsType
                && returnsType.DataType is { Value: SqlType.Int };
        }

        /// <summary>
        /// Accepts only a single-variable INT DECLARE initialized to the literal 100. The variable
        /// must differ from the parameter; the SELECT and RETURN checks use only the parameter, so
        /// this variable cannot affect the result.
        /// </summary>
        private static bool IsInertIntDeclaration(SqlDeclareStatement declaration, string parameterName)
        {
            return declaration.Value.HasValue
                && declaration.Value.Value is SqlDeclarationItemCommaList { List: { Count: 1 } list }
                && list[0] is TSqlLocalVariableDeclare variable
                && variable.VariablesNames is { Names: { Count: 1 } names }
                && variable.DataType.HasValue
                && variable.DataType.Value is SqlDataTypeAttribute
                {
                    DataType:
                    {
                        Value: SqlType.Int
                    }
                }
                && variable.AssignExpression.HasValue
                && variable.AssignExpression.Value is { } assign
                && assign.Value is SqlSignedNumericLiteral
                {
                    // An unsigned literal is required, so -100 is rejected.
                    Sign.HasValue: false,
                    Literal: Atom { Text: InertDeclarationLiteralText }
                }
                && !NamesMatch(parameterName, variable.VariablesNames.Names[0].GetName(NameFormat.OnlyName));
        }

        /// <summary>
        /// The SELECT must have no start options, exactly one column and exactly one clause. That
        /// clause must be a FROM over a single table-or-query factor.
        /// </summary>
        private static bool TryGetSelfAddSelect(SqlSelect select, string parameterName)
        {
            SqlSelectBody body = select.SelectBody;
            return body.StartOptions.Count == 0
                && body.Columns.Count == 1
                && body.SelectBodyClauses.Count == 1
                && body.FromClause?.SingleTableSource is SqlTableOrQueryFactor
                && body.Columns[0] is TSqlLocalVariableAssignExpression
                {
                    // Both the assigned variable and the right-hand side must be the parameter, so
                    // @p += @other does not match.
                    Variable: ISqlName variableName,
                    Expression: ISqlName expressionName,
                    Operator:
                    {
                        Kind: Operator.AddAssignment
                    }
                }
                && NamesMatch(parameterName, variableName.GetName(NameFormat.OnlyName))
                && NamesMatch(parameterName, expressionName.GetName(NameFormat.OnlyName));
        }

        private static bool NamesMatch(string left, string right)
            => left.Equals(right, StringComparison.OrdinalIgnoreCase);

        private static SqlExpr Input(string name) => Sql.SingleNameExpr(name);

        private static SqlExpr Number(int value)
            => Sql.SignedNumericLiteral(value, null);

        /// <summary>
        /// Builds the scalar subquery (SELECT COUNT(*) FROM table). Each call creates a new tree,
        /// so every CASE branch carries its own subquery.
        /// </summary>
        private static SqlExpr Count(string tableName)
            => Sql.SelectExpr(
                Sql.Select(
                    Sql.SelectBody(
                        null,
                        Sequence.Create<SqlExpr, SqlComma>(
                            Sql.FunctionExpr(
                                Sql.SingleNameExpr("COUNT"),
                                Sql.ArgumentList(
                                    Sequence.Create<SqlArgumentBase, SqlComma>(
                                        Sql.Argument(Sql.SingleNameExpr("*")))))),
                        Sequence.Create<SqlSelectBodyClause>(
                            Sql.FromClause(
                                true,
                                Sequence.Create<SqlFromElement, SqlComma>(
                                    Sql.TableOrQueryFactor(Sql.SimpleName(tableName))))))));

        /// <summary>
        /// Builds input * CAST(POWER(2, COUNT(*)) AS INT). An INT holds 2^count only up to a count
        /// of 30, which is why BuildBody deals with counts of 31 and above in earlier branches.
        /// </summary>
        private static SqlExpr Product(string input, string tableName)
        {
            SqlExpr exponent = Sql.FunctionExpr(
                Sql.SingleNameExpr("POWER"),
                Sql.ArgumentList(
                    Sequence.Create<SqlArgumentBase, SqlComma>(
                        Sql.Argument(Number(2)),
                        Sql.Argument(Count(tableName)))));

            SqlExpr powerCast = Sql.CastSpecification(
                Sql.CastOperand(exponent),
                Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int), null)));

            return Sql.Mult(Input(input), powerCast);
        }

    }
}
