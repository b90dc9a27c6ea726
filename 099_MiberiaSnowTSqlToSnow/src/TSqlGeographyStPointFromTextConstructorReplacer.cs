/*
 * Rewrites STPointFromText(wkt, 4326) into TO_GEOGRAPHY(wkt). The function name must be
 * unqualified and the call must sit outside any qualifier or under geography::. TO_GEOGRAPHY
 * accepts any shape, so the output is marked with an issue unless the text is provably a point
 * within longitude and latitude bounds.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyStPointFromTextConstructorReplacer : TSqlGeographyConstructorReplacer
{
    private const double MaxLongitude = 180;
    private const double MaxLatitude = 90;
    /// <summary>
    /// Matches the literal's text including its single quotes: POINT, then two numbers with
    /// optional sign and decimals. Exponents are not accepted.
    /// </summary>
    private static readonly Regex PointWkt = new(
        @"^'\s*POINT\s*\(\s*(?<x>[+-]?(?:\d+(?:\.\d+)?|\.\d+))\s+(?<y>[+-]?(?:\d+(?:\.\d+)?|\.\d+))\s*\)\s*'$",
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    protected override object[] GetSelectionKeys()
        => MethodSelectionKeys("STPOINTFROMTEXT");

    /// <summary>
    /// Requiring a single-name function excludes qualified forms from this rewrite.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => node.Name is ISqlSingleNameExpr
            && TSqlGeographyScope.CanRewriteMappedConstructor(context)
            && TSqlGeographyScope.IsConvertibleStPointFromTextConstructor(node);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (node.GetArgumentAt<SqlArgument>(0)?.Expr is not { } wkt)
        {
            return node;
        }

        var converted = RememberConvertedConstructor(node, ctx, Call("TO_GEOGRAPHY", wkt));

        // The issue is attached to the converted call, not to the original node.
        if (!IsProvablyPoint(wkt))
        {
            EwiProcessor.AddEwiDecoration(converted, ctx, Snow.Issues.IssueName.GeographyTextPointCodomain);
        }

        return converted;
    }

    /// <summary>
    /// NULL counts as provable. Any non-literal expression cannot be proven and gets the issue.
    /// </summary>
    private static bool IsProvablyPoint(SqlExpr wkt)
    {
        if (wkt.IsNullExpression())
        {
            return true;
        }

        if (wkt is not SqlLiteralExpr { Literal.Text: { } text })
        {
            return false;
        }

        var match = PointWkt.Match(text);
        // Example: 'POINT(-122.35 47.65)' passes because |x| ≤ 180 and |y| ≤ 90, while 'POINT(200
        // 10)' fails on longitude and gets the issue.
        return match.Success
            && Math.Abs(double.Parse(match.Groups["x"].Value, CultureInfo.InvariantCulture)) <= MaxLongitude
            && Math.Abs(double.Parse(match.Groups["y"].Value, CultureInfo.InvariantCulture)) <= MaxLatitude;
    }
}
