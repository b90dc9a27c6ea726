/*
 * Decides whether a T-SQL scalar function has the select-accumulation shape and supplies the parts
 * used to translate it. IsSupportedSource checks the statements of the body, the accumulated
 * variable and the types against the recognised accumulation kind. StartValue finds the variable's
 * initial value among the declarations collected in the context, but only when the context's
 * function pattern is flagged as a select accumulation. BuildBody turns the accumulating SELECT
 * into a single-statement double-dollar routine body.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Admits the intentionally narrow T-SQL scalar UDF shape that SnowConvert can
/// run end to end: a SELECT that accumulates one value for each source row and
/// returns the accumulated value. It is deliberately not a general loop,
/// sequence, or procedural function translator.
/// </summary>
public static class TSqlSelectAccumulationUdf
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    public static bool IsSupportedSource(
        SqlCreateFunction node,
        AnsiTypeSolver typeSolver,
        IAnsiSymbolResolver resolver,
        ISet<string> aggregateFunctions)
    {
        // The body must be an optional declaration, then the accumulating SELECT, then a RETURN of
        // a bare name equal to the chain variable. For example, DECLARE @s, then SELECT @s = @s +
        // col FROM t, then RETURN @s gives three statements. A bad RETURNS type, a missing body or
        // any other statement count fails here.
        if (!node.ReturnsClause.HasValue ||
            node.ReturnsClause.Value.ReturnsType is not SqlReturnsDataType { DataType: { } returnType } ||
            !node.Body.HasValue ||
            node.Body.Value is not TSqlRoutineBody body ||
            Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is not { } statements ||
            statements.Count is < 2 or > 3 ||
            SqlStatementUtils.GetStatement(statements[statements.Count - 2]) is not SqlSelect select ||
            SqlStatementUtils.GetStatement(statements[statements.Count - 1]) is not SqlReturnStatement returnStatement ||
            !returnStatement.ReturnValue.HasValue ||
            returnStatement.ReturnValue.Value is not ISqlName returned ||
            !TSqlSelectAccumulationShape.TryGetChain(select, out var variable, out var startValue, out var sourceAlias) ||
            !TSqlSelectAccumulationShape.NamesMatch(returned.GetName(), variable))
            return false;

        var parameterList = node.ParameterList.HasValue ? node.ParameterList.Value : null;
        var parameters = parameterList is { } itemList
            ? itemList.ParametersDeclarionList.OfType<TSqlProcedureParameter>()
                .Select(parameter => parameter.GetParameterName()).ToList()
            : new List<string>();
        // Shows whether the accumulated variable arrives as a parameter rather than as a local.
        var hasVariableParameter = parameters.Any(parameter => TSqlSelectAccumulationShape.NamesMatch(parameter, variable));

        // With three statements, the first must be the variable's own declaration, and the
        // variable cannot also be a parameter.
        if (statements.Count == 3)
        {
            // Admit only the exact declaration of the accumulated variable.
            if (hasVariableParameter ||
                SqlStatementUtils.GetStatement(statements[0]) is not SqlDeclareStatement declare ||
                !IsLiteralStartDeclaration(declare, variable))
                return false;
        }

        // With only two statements there is no declaration, so the variable has a start value only
        // if it is a parameter.
        if (statements.Count == 2 && !hasVariableParameter)
            return false;
        // Parameter names are normalized before the derived-column check, so a parameter that the
        // check flags is rejected whatever its spelling.
        if (parameters.Any(parameter => TSqlSelectAccumulationQuery.NamesLikeDerivedColumn(
                TSqlParameterNameUtils.Normalize(parameter))))
            return false;

        // Maps variable names to declared types, taken from the body's declarations and the
        // parameter list.
        var declaredTypes = TSqlSelectAccumulationShape.DeclaredTypes(body, parameterList);
        var kind = TSqlSelectAccumulationShape.Recognize(
            select, body, declaredTypes, typeSolver, resolver, aggregateFunctions);
        // A reset concatenation is always rejected, and a plain concatenation is rejected once the
        // SELECT has an ORDER BY.
        if (kind == TSqlSelectAccumulationKind.ResetConcatenation ||
            (kind == TSqlSelectAccumulationKind.Concatenation &&
             TSqlSelectAccumulationShape.GetOrderBy(select) is not null))
            return false;

        // Concatenations need a max character type on both the variable and the return, while an
        // integer sum needs an integer return type equal to the variable's type. A variable with
        // no declared type fails both, and any other kind is rejected.
        return kind switch
        {
            TSqlSelectAccumulationKind.StringConcatenation or
            TSqlSelectAccumulationKind.Concatenation =>
                declaredTypes.GetValueOrDefault(variable) is { } fromType &&
                TSqlSelectAccumulationShape.IsMaxCharacterType(fromType) &&
                TSqlSelectAccumulationShape.IsMaxCharacterType(returnType),
            TSqlSelectAccumulationKind.IntegerSum =>
                declaredTypes.GetValueOrDefault(variable) is { } fromType &&
                ScalarUdfIfConversion.TSqlIfConversionReader.IsIntegerType(returnType) &&
                returnType.Value == fromType.Value,
            _ => false
        };
    }

    private static bool IsLiteralStartDeclaration(SqlDeclareStatement declaration, string variable) =>
        declaration.Value is
        {
            HasValue: true,
            Value: SqlDeclarationItemCommaList
            {
                List:
                [
                    SqlLocalVariableDeclare
                    {
                        VariablesNames: { Names: [var name] },
                        AssignExpression: var assign
                    } variableDeclare
                ]
            }
        } &&
        TSqlSelectAccumulationShape.NamesMatch(name.GetName(), variable) &&
        TSqlSelectAccumulationShape.DeclaredType(variableDeclare) is not null &&
        (!assign.HasValue || assign.Value.Value is SqlLiteralExpr ||
         assign.Value.Value is SqlExpr assignedExpr &&
         TSqlStringLiteral.TryGetValue(assignedExpr, out _));

    /// <summary>
    /// Resolves the start value of the accumulated variable from its local
    /// declaration. Outside a select-accumulation function, or when the
    /// variable is a parameter, the given head is returned unchanged.
    /// </summary>
    public static SqlExpr StartValue(string variable, SqlExpr head, TSqlToSnowContext ctx)
    {
        if (ctx.FunctionPattern is not
            {
                IsSelectAccumulationFunction: true,
                ParameterNames: var parameters
            } || parameters.Any(parameter => TSqlSelectAccumulationShape.NamesMatch(parameter, variable)))
            return head;

        // Once the variable is known to be a local, a head that is not a name yields null rather
        // than itself.
        if (head is not ISqlName variableName)
            return null;
        // The same name format is applied to each declared name, so that bracketed, spaced or
        // differently cased spellings still compare equal.
        var target = variableName.GetName(NameFormat.IgnoreCaseWhiteSpacesReplacedByUnderscoresAndRemoveBrackets);

        // A null declaration list counts as empty, and the first declaration naming the target
        // decides the result.
        foreach (var declaration in ctx.SnowScriptProcedureDeclarations ?? [])
        {
            if (declaration.Item is not SqlLocalVariableDeclare
                {
                    VariablesNames.Names: var names,
                    AssignExpression: var assignment
                } variableDeclaration)
                continue;
            if (!names.Any(name => TSqlSelectAccumulationShape.NamesMatch(
                    name.GetName(NameFormat.IgnoreCaseWhiteSpacesReplacedByUnderscoresAndRemoveBrackets), target)))
                continue;

            // A declaration with no initializer starts at NULL, as an unassigned T-SQL variable
            // does.
            if (!assignment.HasValue)
                return Sql.LiteralExpr(SqlLiteral.Null);
            // An initializer that is not an expression gives null, the same result as finding no
            // declaration.
            return assignment.Value.Value is SqlExpr start ? start : null;
        }
        return null;
    }

    /// <summary>
    /// Builds the routine body from the accumulation SELECT with its INTO
    /// clause removed.
    /// </summary>
    public static SqlRoutineBody BuildBody(Sequence<ISqlStatement> statements, TSqlToSnowContext ctx)
    {
        foreach (var statement in statements)
        {
            if (SqlStatementUtils.GetStatement(statement) is SqlSelect
                {
                    SelectBody: { } selectBody
                } select && TSqlDecorations.IsSelectAccumulationQuery(select, ctx.ItemInstance))
            {
                var intoClause = selectBody.SelectBodyClauses
                    .OfType<SqlInto>()
                    .FirstOrDefault();
                // An accumulation SELECT without INTO is skipped, and the search goes on to later
                // statements.
                if (intoClause is null)
                    continue;
                // Only the INTO clause is dropped, so FROM, WHERE and other clauses stay in their
                // original order.
                var clauses = selectBody.SelectBodyClauses.ToBuilder();
                clauses.RemoveAt(clauses.ToList().IndexOf(intoClause));
                var rewritten = Sql.Select(
                    Sql.SelectBody(null, selectBody.Columns, clauses.Build()));
                // The result is a body holding just the rewritten SELECT, and any other statements
                // are left out.
                return Sf.RoutineBody(Sf.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(rewritten)));
            }
        }
        // Null means that no accumulation SELECT with an INTO clause was found.
        return null;
    }
}
