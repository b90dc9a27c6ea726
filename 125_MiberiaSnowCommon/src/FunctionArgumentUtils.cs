/*
 * Extension helpers that read parts of SQL function-call syntax trees: arguments and post
 * functions by position or by first match of a type, the expression inside each kind of argument,
 * the function's name, and literal argument text with quotes and casts removed. Typed overloads
 * put an "as T" cast over the untyped lookup, so a wrong type and a missing element both come back
 * as null rather than throwing. Lookups that start from a nullable sequence or argument list
 * return null when it is absent.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public static class FunctionArgumentUtils
{
    /// <summary>
    /// Only FROM and FOR post-arguments carry an expression here; any other post-argument kind, or
    /// null, gives null.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlExpr? GetExpression(this Miberia.AnsiSql.AST.ISqlPostArgument? postArgument)
        => postArgument switch
        {
            Miberia.AnsiSql.AST.SqlFromExprPostArgument sqlFromExprPostArgument => sqlFromExprPostArgument.Expr,
            Miberia.AnsiSql.AST.SqlForExprPostArgument sqlForExprPostArgument => sqlForExprPostArgument.Expr,
            _ => null,
        };

    /// <summary>
    /// Composite arguments are unwrapped recursively through Argument.Value, so a composite around
    /// a named argument yields the named argument's expression; a null Value or an unknown argument
    /// kind gives null.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlExpr? GetExpression(this Miberia.AnsiSql.AST.SqlArgumentBase? argumentBase)
        => argumentBase switch
        {
            Miberia.AnsiSql.AST.SqlArgument sqlArgument => sqlArgument.Expr,
            Miberia.AnsiSql.AST.SqlNamedArgument sqlNamedArgument => sqlNamedArgument.Expr,
            Miberia.AnsiSql.AST.SqlCompositeArgument sqlArg => sqlArg.Argument.Value?.GetExpression(),
            _ => null,
        };

    /// <summary>
    /// A null argument and an expression of another type both give null, e.g. asking for
    /// SqlLiteralExpr on an argument that holds a column name.
    /// </summary>
    public static T? GetExpression<T>(this Miberia.AnsiSql.AST.SqlArgumentBase? argumentBase)
        where T : class
        => argumentBase?.GetExpression() as T;

    public static Miberia.AnsiSql.AST.ISqlPostFunction? GetPostFunctionAt(this Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlPostFunction>? postFunctions, int position)
    {
        if (postFunctions == null)
        {
            return null;
        }
        return postFunctions.ElementAtOrDefault(position);
    }

    public static T? GetPostFunctionAt<T>(this Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlPostFunction>? postFunctions, int position)
        where T : class
        => postFunctions.GetPostFunctionAt(position) as T;

    /// <summary>
    /// Only composite functions have post functions; any other SqlFunctionExpr gives default (null)
    /// without looking further.
    /// </summary>
    public static T? GetPostFunctionAt<T>(this Miberia.AnsiSql.AST.SqlFunctionExpr functionExpr, int position)
        where T : class
        => functionExpr switch
        {
            Miberia.AnsiSql.AST.SqlCompositeFunction compositeFunc => compositeFunc.PostFunctions.GetPostFunctionAt<T>(position),
            _ => default,
        };

    /// <summary>
    /// A missing ArgumentList gives null here, as in GetFirstArgumentOfType below.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlArgumentBase? GetArgumentAt(this Miberia.AnsiSql.AST.SqlFunctionExpr functionExpr, int position)
        => functionExpr.ArgumentList?.Arguments.GetArgumentAt(position);

    public static T? GetArgumentAt<T>(this Miberia.AnsiSql.AST.SqlFunctionExpr functionExpr, int position)
        where T : class
        => functionExpr.GetArgumentAt(position) as T;

    public static Miberia.AnsiSql.AST.SqlArgumentBase? GetArgumentAt(this Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlArgumentBase, Miberia.AnsiSql.AST.SqlComma>? arguments, int position)
        => arguments?.ElementAtOrDefault(position);

    public static T? GetArgumentAt<T>(this Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlArgumentBase, Miberia.AnsiSql.AST.SqlComma>? arguments, int position)
        where T : class
        => arguments.GetArgumentAt(position) as T;

    /// <summary>
    /// Turns an argument into positional form: a named argument is rebuilt through SqlEmit as a new
    /// SqlArgument holding only its expression, so its name is dropped, and composites are
    /// unwrapped recursively. Unlike GetExpression, the composite arm reads Argument.Value without
    /// a null guard.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlArgument? ToRegularArgument(this Miberia.AnsiSql.AST.SqlArgumentBase baseArg)
        => baseArg switch
        {
            Miberia.AnsiSql.AST.SqlArgument sqlArgument => sqlArgument,
            Miberia.AnsiSql.AST.SqlCompositeArgument sqlArg => sqlArg.Argument.Value.ToRegularArgument(),
            Miberia.AnsiSql.AST.SqlNamedArgument sqlNamedArgument => Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(sqlNamedArgument.Expr),
            _ => null,
        };

    /// <summary>
    /// Returns the first post function assignable to T, or null when none matches; PostFunctions is
    /// read without a null check.
    /// </summary>
    public static T? GetFirstPostFunctionOfType<T>(this Miberia.AnsiSql.AST.SqlCompositeFunction compositeFunction)
        where T : class
        => compositeFunction
            .PostFunctions
            .FirstOrDefault(x => x is T) as T;

    public static T? GetFirstArgumentOfType<T>(this Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlArgumentBase, Miberia.AnsiSql.AST.SqlComma> arguments)
        where T : class
        => arguments
            .FirstOrDefault(x => x is T) as T;

    public static T? GetFirstArgumentOfType<T>(this Miberia.AnsiSql.AST.SqlFunctionExpr function)
        where T : class
        => function.ArgumentList?.Arguments
            .GetFirstArgumentOfType<T>();

    /// <summary>
    /// Gives null both when PostArguments is absent and when no element matches T.
    /// </summary>
    public static T? GetFirstPostArgumentOfType<T>(this Miberia.AnsiSql.AST.SqlCompositeArgument argument)
        where T : class
        => argument.PostArguments?
            .FirstOrDefault(x => x is T) as T;

    public static T? GetFirstPreArgumentOfType<T>(this Miberia.AnsiSql.AST.SqlCompositeArgument argument)
        where T : class
        => argument.PreArguments?
            .FirstOrDefault(x => x is T) as T;

    public static Miberia.AnsiSql.AST.ISqlPostArgument? GetPostArgumentAt(this Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlPostArgument>? postArguments, int position)
    {
        if (postArguments == null)
        {
            return null;
        }
        return postArguments.ElementAtOrDefault(position);
    }

    public static T? GetPostArgumentAt<T>(this Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlPostArgument>? postArguments, int position)
        where T : class
        => postArguments.GetPostArgumentAt(position) as T;

    /// <summary>
    /// Qualified names and member accesses give only the text of the token GetEnd returns, and
    /// nameFormat is used only by the SqlExprName arm, which is tried after the three specific name
    /// kinds. A name of any other node kind yields the string "UNDEFINED" rather than null.
    /// </summary>
    public static string GetFunctionName(this Miberia.AnsiSql.AST.SqlFunctionExpr functionExpr, Miberia.AnsiSql.AST.NameFormat nameFormat = Miberia.AnsiSql.AST.NameFormat.SimpleQualified)
        => functionExpr.Name switch
        {
            Miberia.AnsiSql.AST.SqlSingleNameExpr singleNameExpr => singleNameExpr.Name.Text,
            Miberia.AnsiSql.AST.SqlQualifiedNameExpr qualifiedNameExpr => qualifiedNameExpr.GetEnd().Text,
            Miberia.AnsiSql.AST.SqlMemberAccessExpr sqlMemberAccessExpr => sqlMemberAccessExpr.GetEnd().Text,
            Miberia.AnsiSql.AST.SqlExprName sqlExprName => sqlExprName.GetName(nameFormat),
            _ => "UNDEFINED",
        };

    /// <summary>
    /// Compares against GetFunctionName with its default format; the default comparison ignores
    /// case, so "upper" matches a call written UPPER.
    /// </summary>
    public static bool CompareFunctionName(this Miberia.AnsiSql.AST.SqlFunctionExpr functionExpr, string functionName, StringComparison stringComparison = StringComparison.OrdinalIgnoreCase)
        => functionName.Equals(functionExpr.GetFunctionName(), stringComparison);

    /// <summary>
    /// Only plain SqlArgument nodes produce text; named and composite arguments give an empty
    /// string.
    /// </summary>
    public static string GetArgumentText(this Miberia.AnsiSql.AST.SqlArgumentBase argument)
        => argument switch
        {
            Miberia.AnsiSql.AST.SqlArgument sqlArgument => sqlArgument.GetArgumentText(),
            _ => string.Empty,
        };

    /// <summary>
    /// Text comes only from a name expression; literals and all other expressions give an empty
    /// string.
    /// </summary>
    public static string GetArgumentText(this Miberia.AnsiSql.AST.SqlArgument argument)
        => argument.Expr switch
        {
            Miberia.AnsiSql.AST.SqlExprName sqlExprName => sqlExprName.GetName(Miberia.AnsiSql.AST.NameFormat.SimpleQualified | Miberia.AnsiSql.AST.NameFormat.SimpleQualified),
            _ => string.Empty,
        };

    /// <summary>
    /// A missing argument, or one that is not a plain SqlArgument, gives an empty string, as does
    /// an expression left without a value once casts are stripped.
    /// </summary>
    public static string ExtractLiteralArgument(this Miberia.AnsiSql.AST.SqlFunctionExpr functionExpr, int position = 0)
        => functionExpr
            .GetArgumentAt(position) is not Miberia.AnsiSql.AST.SqlArgument argument ? string.Empty : ExtractArgumentWithoutQuotes(argument);

    private static string ExtractArgumentWithoutQuotes(Miberia.AnsiSql.AST.SqlArgument argument)
    {
        var expression = argument.Expr;

        // Peels any depth of nested explicit casts, so CAST(CAST('abc' AS ...) AS ...) reaches the
        // 'abc' literal.
        while (expression is Miberia.AnsiSql.AST.SqlExplicitCast sqlExplicitCast)
        {
            expression = sqlExplicitCast.Expr;
        }

        return ExtractArgumentWithoutQuotes(expression);
    }

    /// <summary>
    /// The ISqlExpressionWithValue arm is tested first and its value goes through RemoveQuotes; a
    /// cast that reaches here is unwrapped recursively.
    /// </summary>
    private static string ExtractArgumentWithoutQuotes(Miberia.AnsiSql.AST.SqlExpr expression)
        => expression switch
        {
            Miberia.AnsiSql.AST.ISqlExpressionWithValue exprWithValue => LiteralEmitterUtils.RemoveQuotes(exprWithValue.GetValue()),
            Miberia.AnsiSql.AST.SqlExplicitCast sqlExplicitCast => ExtractArgumentWithoutQuotes(sqlExplicitCast.Expr),
            _ => string.Empty,
        };


}
