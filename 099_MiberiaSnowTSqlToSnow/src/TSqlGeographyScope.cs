/*
 * Helpers for turning T-SQL spatial expressions into Snowflake geography and geometry calls. They
 * decide whether a scope resolution's left side names GEOGRAPHY or GEOMETRY, and whether a method
 * receiver is geography-typed. They also check the argument shapes that each constructor rewrite
 * accepts, and build plain function-call nodes. The scope-resolution replacer relies on
 * ShouldDropQualifier, and the constructor replacers combine CanRewriteMappedConstructor with the
 * matching IsConvertible check. ConvertedSnowflakeFunctionNames lets these checks recognise calls
 * that an earlier rewrite has already produced.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlGeographyScope
{
    /// <summary>
    /// WGS 84 SRID; constructors with this SRID become geography calls, and any other integer SRID
    /// becomes a geometry call.
    /// </summary>
    public const int Wgs84Srid = 4326;

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const string GeographyTypeName = "GEOGRAPHY";
    private const string GeometryTypeName = "GEOMETRY";

    /// <summary>
    /// Snowflake function names that the rewrites emit, matched case-insensitively after bracket
    /// removal, so an already converted call still counts as geography.
    /// </summary>
    private static readonly HashSet<string> ConvertedSnowflakeFunctionNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "ST_ASWKT",
        "ST_CONTAINS",
        "ST_DISTANCE",
        "ST_GEOGRAPHYFROMWKB",
        "ST_GEOMETRYFROMWKB",
        "ST_GEOMETRYFROMWKT",
        "ST_INTERSECTS",
        "ST_MAKEGEOMPOINT",
        "ST_MAKEPOINT",
        "ST_SETSRID",
        "ST_SRID",
        "ST_X",
        "ST_Y",
        "TO_GEOGRAPHY"
    };

    /// <summary>
    /// Nearest enclosing scope resolution, such as geography::X, among the context's parents, or
    /// null if there is none.
    /// </summary>
    public static TSqlScopeResolution? Find(TSqlToSnowContext context)
        => context.GetParents().FirstOfType<TSqlScopeResolution>(context);

    public static bool HasGeographyAncestor(TSqlToSnowContext context)
    {
        var node = Find(context);
        return node is not null && IsGeographyType(node.Left);
    }

    public static bool IsGeographyType(SqlExpr left)
        => IsSpatialType(left, GeographyTypeName);

    public static bool IsGeometryType(SqlExpr left)
        => IsSpatialType(left, GeometryTypeName);

    /// <summary>
    /// True when inside a geography qualifier or when the receiver is already a converted Snowflake
    /// spatial call. Otherwise the receiver's type is solved through the symbol resolver, using the
    /// context's original invocation when it has one.
    /// </summary>
    public static bool IsGeographyReceiver(SqlDirectInvocation node, TSqlToSnowContext context)
    {
        if (HasGeographyAncestor(context) || IsConvertedSnowflakeGeographyFunction(node.ValueExpressionPrimary))
        {
            return true;
        }

        var original = context.OriginalNode as SqlDirectInvocation ?? node;
        var type = TSqlTypeSolver.Instance.GetType(
            original.ValueExpressionPrimary,
            key => context.SymbolResolver.GetSymbol(key));

        return type?.Value == SqlType.Geography;
    }

    /// <summary>
    /// Only geography qualifiers are dropped here. A function call on the right is dropped only if
    /// it is already a converted Snowflake call or a constructor whose arguments some replacer can
    /// convert, so the bare call that remains will not be left untranslated.
    /// </summary>
    public static bool ShouldDropQualifier(TSqlScopeResolution node)
    {
        if (!IsGeographyType(node.Left))
        {
            return false;
        }

        if (node.Right is SqlFunctionExpr convertedCall)
        {
            var functionName = GetNormalizedFunctionName(convertedCall);
            if (ConvertedSnowflakeFunctionNames.Contains(functionName))
            {
                return true;
            }

            return IsConvertibleMappedConstructor(convertedCall, functionName);
        }

        // Keep attribute properties such as geography::Null.
        return node.Right is not ISqlName;
    }

    /// <summary>
    /// True outside any scope resolution or under a geography one; under geometry:: or any other
    /// qualifier, the geography constructor rewrites are blocked.
    /// </summary>
    public static bool CanRewriteMappedConstructor(TSqlToSnowContext context)
    {
        var node = Find(context);
        return node is null || IsGeographyType(node.Left);
    }

    /// <summary>
    /// Only number, decimal or float literals whose text parses as a plain integer succeed: '4326'
    /// gives 4326, while '4326.0' fails because NumberStyles.Integer rejects the decimal point. On
    /// failure srid is 0.
    /// </summary>
    public static bool TryGetIntegerSrid(SqlExpr? expr, out int srid)
    {
        srid = 0;
        return expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Number or LiteralKind.Decimal or LiteralKind.Float } literal
            && int.TryParse(literal.Literal.Text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out srid);
    }

    /// <summary>
    /// Parse(text): exactly one argument with an expression.
    /// </summary>
    public static bool IsConvertibleParseConstructor(SqlFunctionExpr function)
        => function.ArgumentList.Arguments.Count == 1
            && function.GetArgumentAt<SqlArgument>(0)?.Expr is not null;

    /// <summary>
    /// Point(x, y, srid): three arguments, and the SRID must be an integer literal for the rewrite
    /// to choose its target.
    /// </summary>
    public static bool IsConvertiblePointConstructor(SqlFunctionExpr function)
        => function.ArgumentList.Arguments.Count == 3
            && function.GetArgumentAt<SqlArgument>(0)?.Expr is not null
            && function.GetArgumentAt<SqlArgument>(1)?.Expr is not null
            && TryGetIntegerSrid(function.GetArgumentAt<SqlArgument>(2)?.Expr, out _);

    public static bool IsConvertibleTwoArgSridConstructor(SqlFunctionExpr function)
        => function.ArgumentList.Arguments.Count == 2
            && function.GetArgumentAt<SqlArgument>(0)?.Expr is not null
            && TryGetIntegerSrid(function.GetArgumentAt<SqlArgument>(1)?.Expr, out _);

    /// <summary>
    /// STPointFromText is converted only for SRID 4326, because its rewrite always emits
    /// TO_GEOGRAPHY.
    /// </summary>
    public static bool IsConvertibleStPointFromTextConstructor(SqlFunctionExpr function)
        => IsConvertibleTwoArgSridConstructor(function)
            && TryGetIntegerSrid(function.GetArgumentAt<SqlArgument>(1)?.Expr, out var srid)
            && srid == Wgs84Srid;

    /// <summary>
    /// Dispatches by name to the argument check of the matching constructor. Any other name returns
    /// false, so its qualifier is kept.
    /// </summary>
    private static bool IsConvertibleMappedConstructor(SqlFunctionExpr function, string functionName)
    {
        if (functionName.Equals("PARSE", StringComparison.OrdinalIgnoreCase))
        {
            return IsConvertibleParseConstructor(function);
        }

        if (functionName.Equals("POINT", StringComparison.OrdinalIgnoreCase))
        {
            return IsConvertiblePointConstructor(function);
        }

        if (functionName.Equals("STGEOMFROMTEXT", StringComparison.OrdinalIgnoreCase)
            || functionName.Equals("STGEOMFROMWKB", StringComparison.OrdinalIgnoreCase))
        {
            return IsConvertibleTwoArgSridConstructor(function);
        }

        return functionName.Equals("STPOINTFROMTEXT", StringComparison.OrdinalIgnoreCase)
            && IsConvertibleStPointFromTextConstructor(function);
    }

    /// <summary>
    /// Compares only the last dotted part after bracket removal, so a name such as sys.geography
    /// matches GEOGRAPHY. A left side that is not a name never matches.
    /// </summary>
    private static bool IsSpatialType(SqlExpr left, string spatialTypeName)
    {
        if (left is not ISqlName name)
        {
            return false;
        }

        var formatted = name.GetName();
        CommonUtils.RemoveBrackets(ref formatted);

        var lastDot = formatted.LastIndexOf('.');
        if (lastDot >= 0)
        {
            formatted = formatted[(lastDot + 1)..];
        }

        return formatted.Equals(spatialTypeName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsConvertedSnowflakeGeographyFunction(SqlExpr expr)
        => expr is SqlFunctionExpr function
            && ConvertedSnowflakeFunctionNames.Contains(GetNormalizedFunctionName(function));

    private static string GetNormalizedFunctionName(SqlFunctionExpr function)
    {
        var functionName = function.GetFunctionName();
        CommonUtils.RemoveBrackets(ref functionName);
        return functionName;
    }

    public static string GetNormalizedMethodName(SqlDirectInvocation node)
    {
        var methodName = node.MethodName.GetName();
        CommonUtils.RemoveBrackets(ref methodName);
        return methodName;
    }

    /// <summary>
    /// Builds name(arg1, arg2, ...) with the arguments wrapped in order.
    /// </summary>
    public static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
        => Call(functionName, (IReadOnlyList<SqlExpr>)arguments);

    public static SqlFunctionExpr Call(string functionName, IReadOnlyList<SqlExpr> arguments)
    {
        var sqlArguments = new List<SqlArgumentBase>(arguments.Count);
        foreach (var argument in arguments)
        {
            sqlArguments.Add(Sql.Argument(argument!));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(sqlArguments));
    }
}
