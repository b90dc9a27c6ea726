/*
 * Rewrites T-SQL calls shaped like x.STCentroid().ToString() into Snowflake SQL that produces the
 * centroid as WKT point text. TryGetCentroidReceiver and IsGeometryCentroidCall recognise a
 * zero-argument STCentroid call and check the type its receiver resolves to. The replacer's
 * IsApplicable adds the ToString check on the original node. BuildCentroid and BuildPointText
 * assemble Snowflake expressions, and each coordinate is rendered with the shorter of two
 * precisions that converts back to the same double.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using C9 = Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlGeometryCentroid
{
    public const string WktFormatName = "WKT";
    private const string GeoJsonTypeMember = "type";
    private const string PolygonGeoJsonType = "Polygon";
    private const string MultiPolygonGeoJsonType = "MultiPolygon";
    private const string PointPrefix = "POINT (";
    private const string CoordinateSeparator = " ";
    private const string PointSuffix = ")";
    /// <summary>
    /// Snowflake format models in scientific notation with 15 and 17 significant digits, where FM
    /// drops padding; CoordinateText tries the 15-digit one first.
    /// </summary>
    private const string FifteenDigitFormat = "FM9.99999999999999EE";
    private const string SeventeenDigitFormat = "FM9.9999999999999999EE";
    /// <summary>
    /// Matches trailing zeros plus a dot directly before them, so "10.000" becomes "10" and
    /// "1.2500" becomes "1.25".
    /// </summary>
    private const string TrailingZerosPattern = @"[.]?0+$";
    private const int DecimalPrecision = 38;
    private const int DecimalScale = 20;

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    public static bool IsGeometryCentroidCall(SqlExpr function, TSqlToSnowContext context)
    {
        // Symbols inside the receiver are looked up through the context's symbol resolver, and
        // only a receiver whose type solves to Geography passes.
        return TryGetCentroidReceiver(function, out var receiver)
            && TSqlTypeSolver.Instance.GetType(
                receiver,
                key => context.SymbolResolver.GetSymbol(key),
                null!
            ) is { Value: SqlType.Geography };
    }

    public static bool TryGetCentroidReceiver(
        SqlExpr function,
        [NotNullWhen(true)] out SqlExpr? receiver
    )
    {
        // Cleared up front so every false return leaves receiver null, as the NotNullWhen contract
        // requires.
        receiver = null;
        // Requires a qualified name with a left part and an empty argument list, as in
        // @g.STCentroid(); an unqualified call or one with arguments is rejected.
        if (
            function is not SqlFunctionExpr functionExpr
            || functionExpr.Name is not SqlQualifiedNameExprBase name
            || functionExpr.ArgumentList.Arguments.Count != 0
            || name.GetLeftPart() is not SqlExpr owner
        )
        {
            return false;
        }

        var methodName = name.GetRightPart().GetName(NameFormat.FullyQualified);
        // Brackets are stripped so a quoted name such as [STCentroid] still matches, ignoring
        // case.
        CommonUtils.RemoveBrackets(ref methodName);
        if (!methodName.Equals("STCENTROID", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        receiver = owner;
        return true;
    }

    /// <summary>
    /// Only a ToString() call without arguments or a null check counts as a consumer; anything
    /// else, including null, yields false.
    /// </summary>
    public static bool IsConvertedConsumer(ICompound? consumer)
    {
        return consumer switch
        {
            SqlDirectInvocation invocation => IsToStringWithoutArguments(invocation),
            ISqlNullCheck => true,
            _ => false,
        };
    }

    public static bool IsToStringWithoutArguments(SqlDirectInvocation invocation)
    {
        return
            TSqlGeographyScope
            .GetNormalizedMethodName(invocation)
            .Equals(
                "TOSTRING",
                StringComparison.OrdinalIgnoreCase
            )
            && (!invocation.ArgumentList.HasValue || invocation.ArgumentList.Value.Arguments.Count == 0);
    }

    /// <summary>
    /// Builds IFF(GeoJSON type IN ('Polygon', 'MultiPolygon'), ST_CENTROID(TO_GEOMETRY(receiver)),
    /// NULL), so any other shape type gives NULL. The receiver expression is emitted twice, once
    /// for the type test and once for the centroid.
    /// </summary>
    public static SqlExpr BuildCentroid(SqlExpr receiver)
    {
        var geometry = Call("TO_GEOMETRY", receiver);
        var geoJson = Call("ST_ASGEOJSON", geometry);
        var geoJsonType = Sf.SemiStructuredAccessExpression(
            geoJson,
            Sql.SimpleName(GeoJsonTypeMember)
        );
        var geoJsonTypeText = Sql.ExplicitCast(
            geoJsonType,
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))
        );
        var isReducible = Sql.InPredicate(
            geoJsonTypeText,
            Sql.ParenthesizedExpr(
                new List<SqlExpr>
                {
                    StringLiteral(PolygonGeoJsonType),
                    StringLiteral(MultiPolygonGeoJsonType),
                }
            )
        );

        return Call(
            "IFF",
            isReducible,
            Call("ST_CENTROID", Call("TO_GEOMETRY", receiver)),
            Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null))
        );
    }

    /// <summary>
    /// Concatenates 'POINT (', x, ' ', y and ')' in that order; a centroid at 1.5, 2 yields POINT
    /// (1.5 2).
    /// </summary>
    public static SqlExpr BuildPointText(SqlExpr centroid)
    {
        var x = CoordinateText(Call("ST_X", centroid));
        var y = CoordinateText(Call("ST_Y", centroid));

        return Sql.Concatenation(
            Sql.Concatenation(
                Sql.Concatenation(
                    Sql.Concatenation(StringLiteral(PointPrefix), x),
                    StringLiteral(CoordinateSeparator)
                ),
                y
            ),
            StringLiteral(PointSuffix)
        );
    }

    /// <summary>
    /// Keeps the 15-digit text when TO_DOUBLE of it equals the coordinate, otherwise uses the
    /// 17-digit text. The chosen text is cast to a scale-20 decimal, printed, and stripped of
    /// trailing zeros, so 3 prints as 3 rather than 3.00000000000000000000.
    /// </summary>
    private static SqlExpr CoordinateText(SqlExpr coordinate)
    {
        var shortest = DigitsText(coordinate, FifteenDigitFormat);
        var roundTrips = Sql.Eql(Call("TO_DOUBLE", shortest), coordinate);
        var fullPrecision = Call("IFF", roundTrips, shortest, DigitsText(coordinate, SeventeenDigitFormat));

        return Call(
            "REGEXP_REPLACE",
            Call("TO_VARCHAR", AsDecimal(fullPrecision)),
            StringLiteral(TrailingZerosPattern),
            StringLiteral(string.Empty)
        );
    }

    private static SqlExpr DigitsText(SqlExpr coordinate, string format)
    {
        return Call("TO_VARCHAR", AsDecimal(coordinate), StringLiteral(format));
    }

    private static SqlExpr AsDecimal(SqlExpr value)
    {
        var size = Sql.DataTypeSize(
            Sql.LiteralPrecision(DecimalPrecision),
            true,
            Sql.LiteralPrecision(DecimalScale)
        );
        var target = Sql.CastTargetType(
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decimal), size)
        );
        return Sql.CastSpecification(Sql.CastOperand(value), target);
    }

    private static SqlExpr StringLiteral(string text)
    {
        return Sql.LiteralExpr(Sql.Literal(text));
    }

    private static SqlFunctionExpr Call(
        string functionName,
        params SqlExpr[] arguments
    ) => TSqlGeographyScope.Call(functionName, arguments);
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeometryCentroidToStringReplacer
    : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext context)
    {
        // Checks the original node when the context holds it as an invocation, so the type check
        // sees the T-SQL receiver even if the current node was already rewritten; otherwise the
        // current node is used.
        var original = context.OriginalNode as SqlDirectInvocation ?? node;
        return TSqlGeometryCentroid.IsToStringWithoutArguments(original)
            && TSqlGeometryCentroid.IsGeometryCentroidCall(
                original.ValueExpressionPrimary,
                context
            );
    }

    protected override SqlExpr NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        // The receiver is read from the current node, so the point text wraps that subtree as it
        // stands now, while the GeometryConversion issue is attached after the original node.
        var replacement = TSqlGeometryCentroid.BuildPointText(node.ValueExpressionPrimary);
        EwiProcessor.AddEwiDecoration(
            replacement,
            ctx.OriginalNode,
            ctx,
            C9.GeometryConversion,
            CommentPos.Post,
            TSqlGeometryCentroid.WktFormatName
        );
        return replacement;
    }
}
