using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

/// <summary>
/// Translation of the built-in <c>JSON_OBJECT_T</c> / <c>JSON_ARRAY_T</c> / <c>JSON_ELEMENT_T</c>
/// object types: <c>PARSE</c>, the <c>GET_STRING</c> / <c>GET_NUMBER</c> / <c>GET_BOOLEAN</c> /
/// <c>GET_OBJECT</c> / <c>GET_ARRAY</c> / <c>HAS</c> / <c>GET</c> / <c>GET_SIZE</c> members, and the
/// type constructors.
/// </summary>
/// <remarks>
/// <para>
/// <c>PARSE_JSON</c> ↔ the <c>PARSE</c> call, <c>expr:"path"::T</c> ↔ the scalar accessors,
/// <c>expr:"path"</c> ↔ <c>GET_OBJECT</c> / <c>GET_ARRAY</c> / <c>GET</c>,
/// <c>expr:"path" IS NOT NULL</c> ↔ <c>HAS</c>, <c>ARRAY_SIZE(expr)</c> ↔ <c>GET_SIZE</c>, and the
/// <c>*_T(…)</c> constructors are replaced by their first argument verbatim.
/// </para>
/// </remarks>
public static class OraJsonObjectTypeApiUtils
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private const string JsonObjectT = "JSON_OBJECT_T";
    private const string JsonArrayT = "JSON_ARRAY_T";
    private const string JsonElementT = "JSON_ELEMENT_T";
    private const string GetString = "GET_STRING";
    private const string GetNumber = "GET_NUMBER";
    private const string GetBoolean = "GET_BOOLEAN";
    private const string GetObject = "GET_OBJECT";
    private const string GetArray = "GET_ARRAY";
    private const string GetSize = "GET_SIZE";
    private const string Get = "GET";
    private const string Has = "HAS";
    private const string Parse = "PARSE";

    private static readonly HashSet<string> JsonTypeNames =
        new(new[] { JsonObjectT, JsonArrayT, JsonElementT }, StringComparer.OrdinalIgnoreCase);

    private static readonly HashSet<string> MemberMethods =
        new(new[] { GetString, GetNumber, GetBoolean, GetObject, GetArray, GetSize, Get, Has },
            StringComparer.OrdinalIgnoreCase);

    /// <summary>Scalar accessors → the Snowflake type the path expression is cast to.</summary>
    private static readonly Dictionary<string, Func<SqlDataType>> ScalarAccessorCasts =
        new(StringComparer.OrdinalIgnoreCase)
        {
            [GetString] = VarcharType,
            [GetNumber] = NumberType,
            [GetBoolean] = BooleanType,
        };

    /// <summary>Function-call selection keys: the static member call <c>JSON_OBJECT_T.PARSE(v)</c>, the members and constructors.</summary>
    public static readonly object[] FunctionSelectionKeys =
    [
        Parse,
        GetString, GetNumber, GetBoolean, GetObject, GetArray, GetSize, Get, Has,
        JsonObjectT, JsonArrayT, JsonElementT,
    ];

    /// <summary>
    /// Only the last dotted segment is compared, so schema-qualified names such as a SYS-prefixed
    /// JSON_OBJECT_T still match.
    /// </summary>
    public static bool IsJsonObjectTypeName(string typeName) =>
        typeName is not null && JsonTypeNames.Contains(OraJsonVariantEmit.LastNameSegment(typeName));

    /// <summary>True when the receiver is a value of one of the JSON object API types.</summary>
    public static bool IsJsonReceiver(SqlExpr owner, OraToSnowContext context) =>
        IsJsonObjectTypeName(OraTypeSolver.Instance.GetType(owner,
            key => context.SymbolResolver.GetSymbol(key))?.Name);

    public static bool TryTranslateFunctionCall(SqlFunctionExpr node, OraToSnowContext context, out SqlExpr result)
    {
        result = node;
        // A member referenced without parentheses has no argument list; TryTranslateMemberAccess
        // handles that form for GET_SIZE.
        if (node.ArgumentList is null) return false;
        var arguments = node.ArgumentList.Arguments;

        if (node.Name is not SqlMemberAccessExpr memberAccess)
        {
            // A constructor populated from another value: JSON_OBJECT_T(other) ↔ other.
            if (!IsJsonObjectTypeName(FunctionArgumentUtils.GetFunctionName(node))) return false;
            // Only the first argument is kept; any further constructor arguments are dropped.
            var argument = OraJsonVariantEmit.FirstArgExpr(arguments);
            if (argument is null) return false;
            result = argument;
            return true;
        }

        // Upper-casing lets the case-sensitive switch in TryBuildAccessor match the upper-case
        // constants.
        var method = memberAccess.Member.GetName().ToUpperInvariant();

        // Static member call on the type itself: JSON_OBJECT_T.PARSE(value) ↔ PARSE_JSON(bind(value)).
        if (method.Equals(Parse, StringComparison.OrdinalIgnoreCase) &&
            memberAccess.Owner is ISqlName ownerName && IsJsonObjectTypeName(ownerName.GetName()))
        {
            var json = OraJsonVariantEmit.FirstArgExpr(arguments);
            if (json is null) return false;
            result = OraJsonVariantEmit.BuildFunction("PARSE_JSON", OraJsonVariantEmit.Bind(json));
            return true;
        }

        // Both the method name and the receiver's resolved type must match; an unrelated object's
        // GET is left untouched.
        if (!MemberMethods.Contains(method) || !IsJsonReceiver(memberAccess.Owner, context))
            return false;
        return TryBuildAccessor(memberAccess.Owner, method, arguments, context, out result);
    }

    public static bool TryTranslateMemberAccess(SqlMemberAccessExpr node, OraToSnowContext context, out SqlExpr result)
    {
        result = node;
        var method = node.Member.GetName().ToUpperInvariant();
        // Only GET_SIZE may appear without parentheses; any other bare member is left alone.
        if (!method.Equals(GetSize, StringComparison.OrdinalIgnoreCase)) return false;
        if (!IsJsonReceiver(node.Owner, context)) return false;

        // GET_SIZE ↔ ARRAY_SIZE(bind(expr)).
        result = OraJsonVariantEmit.BuildFunction("ARRAY_SIZE", OraJsonVariantEmit.Bind(node.Owner));
        return true;
    }

    private static bool TryBuildAccessor(
        SqlExpr owner, string method, Sequence<SqlArgumentBase, SqlComma> arguments,
        OraToSnowContext context, out SqlExpr result)
    {
        result = owner;
        // Scalar getters are handled first through the table; the switch handles only the members
        // that return structured values.
        if (ScalarAccessorCasts.TryGetValue(method, out var castType))
            return TryBuildPathCast(owner, arguments, castType(), out result);

        switch (method)
        {
            case GetSize:
                result = OraJsonVariantEmit.BuildFunction("ARRAY_SIZE", OraJsonVariantEmit.Bind(owner));
                return true;
            case GetObject:
            case GetArray:
                return TryBuildPath(owner, arguments, out result);
            case Has:
                return TryBuildHas(owner, arguments, out result);
            case Get:
                return TryBuildGet(owner, arguments, context, out result);
            default:
                return false;
        }
    }

    /// <summary><c>HAS(key)</c> ↔ <c>expr:"key" IS NOT NULL</c>.</summary>
    private static bool TryBuildHas(
        SqlExpr owner, Sequence<SqlArgumentBase, SqlComma> arguments, out SqlExpr result)
    {
        // A non-literal key fails the whole translation rather than producing a partial predicate.
        if (!TryBuildPath(owner, arguments, out result)) return false;
        result = Sql.NullPredicate(result, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        return true;
    }

    /// <summary>
    /// <c>GET(key)</c> on a JSON_ARRAY_T receiver or with a numeric literal key ↔ subscript access
    /// <c>owner[key]</c> wrapped as a bind; otherwise ↔ path access <c>owner:"key"</c>.
    /// </summary>
    private static bool TryBuildGet(
        SqlExpr owner, Sequence<SqlArgumentBase, SqlComma> arguments, OraToSnowContext context, out SqlExpr result)
    {
        result = owner;
        var key = OraJsonVariantEmit.FirstArgExpr(arguments);
        if (key is null) return false;

        var receiverType = OraTypeSolver.Instance
            .GetType(owner, key => context.SymbolResolver.GetSymbol(key))?.Name;
        // A receiver whose type cannot be resolved counts as non-array, so only a numeric literal
        // key then selects subscript access.
        var positional = JsonArrayT.Equals(OraJsonVariantEmit.LastNameSegment(receiverType ?? string.Empty),
                             StringComparison.OrdinalIgnoreCase)
                         || IsNumericLiteral(key);
        if (positional)
        {
            // The subscript key is used as written, so a positional index is passed straight
            // through to the array access.
            result = Sql.HostParameterName(Sql.ArrayAccess(owner, Sql.DimsExpr(key)));
            return true;
        }

        return TryBuildPath(owner, arguments, out result);
    }

    /// <summary>Path access <c>expr:"name"</c> for a string-literal key argument.</summary>
    private static bool TryBuildPath(
        SqlExpr owner, Sequence<SqlArgumentBase, SqlComma> arguments, out SqlExpr result)
    {
        result = owner;
        // Only string-literal keys are translated; a variable or expression key makes the call
        // untranslatable here.
        var key = KeyName(arguments);
        if (key is null) return false;
        result = Sf.SemiStructuredAccessExpression(OraJsonVariantEmit.Bind(owner), key);
        return true;
    }

    private static bool TryBuildPathCast(
        SqlExpr owner, Sequence<SqlArgumentBase, SqlComma> arguments, SqlDataType targetType, out SqlExpr result)
    {
        if (!TryBuildPath(owner, arguments, out result)) return false;
        result = Sql.ExplicitCast(result, targetType);
        return true;
    }

    /// <summary>A key argument rendered as a quoted identifier name, when it is a string literal.</summary>
    private static SqlSimpleName? KeyName(Sequence<SqlArgumentBase, SqlComma> arguments) =>
        OraJsonVariantEmit.FirstArgExpr(arguments) is SqlLiteralExpr { Literal.Kind: LiteralKind.STRING or LiteralKind.QUOTED_STRING or LiteralKind.NlString } literal
            ? Sql.SimpleName(Sql.Ident("\"" + KeyText(literal.Literal.Text) + "\""))
            : null;

    /// <summary>The value of a string literal: the text between the quotes or the alternative-quoting delimiters.</summary>
    private static string KeyText(string text)
    {
        if (text.Length >= 5 && text[0] is 'q' or 'Q' && text[1] == '\'' && text[^1] == '\'')
            return text[3..^2];
        if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'')
            return text[1..^1].Replace("''", "'");
        return text.Trim('\'');
    }

    private static bool IsNumericLiteral(SqlExpr expr) =>
        expr is SqlLiteralExpr { Literal.Kind: LiteralKind.INT or LiteralKind.FLOAT };

    private static SqlDataType VarcharType() => Sql.SimpleDataType(
        Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));

    private static SqlDataType BooleanType() => Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.BOOLEAN));

    /// <summary>
    /// GET_NUMBER casts to DECFLOAT, the type the NUMBER translation produces, rather than a
    /// fixed-scale NUMBER.
    /// </summary>
    private static SqlDataType NumberType() => OraNumberTypeReplacer.CreateDecfloatDataType();
}

/// <summary>
/// Small helpers for building the Snowflake expressions of the JSON object API translation.
/// </summary>
internal static class OraJsonVariantEmit
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>Single-argument function call <c>name(argument)</c>.</summary>
    internal static SqlExpr BuildFunction(string functionName, SqlExpr argument)
    {
        var arguments = Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(argument));
        return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(functionName)), Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Wraps a value expression as a bind (host parameter name) unless it already is one.
    /// </summary>
    internal static SqlExpr Bind(SqlExpr expr) =>
        expr is SqlHostParameterName ? expr : Sql.HostParameterName(expr);

    internal static SqlExpr? FirstArgExpr(Sequence<SqlArgumentBase, SqlComma> arguments)
    {
        if (!arguments.Any()) return null;
        // A named first argument yields null, so calls whose first argument is named are not
        // translated.
        return arguments.First is SqlArgument first ? first.Expr : null;
    }

    internal static string LastNameSegment(string name)
    {
        var dot = name.LastIndexOf('.');
        // Example: "SYS.JSON_OBJECT_T" becomes "JSON_OBJECT_T"; a name without a dot is returned
        // whole.
        return dot < 0 ? name : name[(dot + 1)..];
    }
}
