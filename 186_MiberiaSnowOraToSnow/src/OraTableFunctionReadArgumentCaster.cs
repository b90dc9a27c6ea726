/*
 * Adds explicit decfloat casts to the arguments of calls whose callee is a user-defined function
 * lowered to a SQL table function. Each argument is matched to the resolved function's parameter
 * at the same position. CastDecfloatArguments uses IsLoweredToSqlTableFunction to decide which
 * calls qualify and the symbol resolver to find parameter types. IsDirectArgumentOfTableRead
 * separately reports whether the current node is an argument of a table function factor, looking
 * past list and parenthesis wrappers.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;

namespace Miberia.Snow.OraToSnow;

public static class OraTableFunctionReadArgumentCaster
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public static bool IsDirectArgumentOfTableRead(OraToSnowContext ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            // List and parenthesis wrappers are looked through, and the first parent of any other
            // kind decides the result; only a table function factor gives true.
            if (parent is ISequence<object> or SqlParenthesizedExpr)
            {
                continue;
            }

            return parent is SqlTableFunctionFactor;
        }

        return false;
    }

    public static SqlArgumentList? CastDecfloatArguments(
        ISqlNodeWithSignatureCall sourceCall,
        object? calleeName,
        SqlArgumentList? argumentList,
        OraToSnowContext ctx)
    {
        if (argumentList is null || !IsLoweredToSqlTableFunction(calleeName, ctx) ||
            (sourceCall is ISqlNamedElement named
                ? ctx.SymbolResolver.GetSymbol<ScalarFunction>(named)
                : ctx.SymbolResolver.GetSymbol<ScalarFunction>(sourceCall.GetName(), true)) is not { } function)
        {
            return argumentList;
        }

        var parameters = function.Parameters.ToList();
        var arguments = new List<SqlArgumentBase>(argumentList.Arguments.Count);
        var changed = false;

        for (var i = 0; i < argumentList.Arguments.Count; i++)
        {
            var argument = argumentList.Arguments[i];
            // An argument passes through unchanged when it is not a plain SqlArgument, when it has
            // no matching parameter because there are more arguments than parameters, or when that
            // parameter's type is not a decfloat number. For f(a, b) where only the first
            // parameter is decfloat, only a is cast.
            if (argument is not SqlArgument { Expr: var expr } ||
                i >= parameters.Count ||
                !OraNumberTypeReplacer.IsDecfloatSymbolNumber(parameters[i].Type))
            {
                arguments.Add(argument);
                continue;
            }

            var wrappedExpr = OraUdfTransformationService.WrapForCast(expr);
            arguments.Add(Sql.Argument(Sql.ExplicitCast(wrappedExpr, OraNumberTypeReplacer.CreateDecfloatDataType())));
            changed = true;
        }

        // The original list object is returned when no argument was cast.
        return changed ? Sql.ArgumentList(arguments) : argumentList;
    }

    private static bool IsLoweredToSqlTableFunction(object? calleeName, OraToSnowContext ctx)
    {
        var name = calleeName switch
        {
            ISqlNamedElement element => element.GetName(),
            ISqlName sqlName => sqlName,
            _ => null
        };
        var nameText = name?.GetName(NameFormat.NameWithNoSchema) ?? string.Empty;
        return UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                   ctx.UserDefinedFunctionTargetTransformation,
                   nameText,
                   out var target) &&
               target == FunctionTargetTransformation.ToSqlTableFunction;
    }
}
