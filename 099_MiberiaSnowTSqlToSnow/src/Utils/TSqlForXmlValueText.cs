using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Renderings for atomizing <c>.value</c> terminals in the FOR XML rewrite: how a
/// value converts to its document text.
/// </summary>
internal enum TSqlForXmlValueRendering
{
    /// <summary>The value is used unchanged.</summary>
    Plain,

    /// <summary>The value renders as <c>YYYY-MM-DD</c>.</summary>
    IsoDate,

    /// <summary>The value renders as <c>YYYY-MM-DD"T"HH24:MI:SS</c> with
    /// milliseconds unless they are all zero.</summary>
    IsoDateTime
}

/// <summary>
/// The SqlType-to-rendering table and the expression renderings for the atomization
/// rewrite.
/// </summary>
public static class TSqlForXmlValueText
{
    private const string IsoDateTimeFormat = "YYYY-MM-DD\"T\"HH24:MI:SS";
    private const string IsoDateFormat = "YYYY-MM-DD";
    private const string MillisecondsFormat = "FF3";
    private const string ZeroMilliseconds = ".000";

    private static Miberia.AnsiSql.AST.SqlEmit Sql => Miberia.AnsiSql.AST.SqlEmit.Instance;

    private static readonly Dictionary<SqlType, TSqlForXmlValueRendering> Renderings = new()
    {
        [SqlType.String] = TSqlForXmlValueRendering.Plain,
        [SqlType.Varchar] = TSqlForXmlValueRendering.Plain,
        [SqlType.Character] = TSqlForXmlValueRendering.Plain,
        [SqlType.NChar] = TSqlForXmlValueRendering.Plain,
        [SqlType.ENUM] = TSqlForXmlValueRendering.Plain,
        [SqlType.Boolean] = TSqlForXmlValueRendering.Plain,
        [SqlType.Integer] = TSqlForXmlValueRendering.Plain,
        [SqlType.Float] = TSqlForXmlValueRendering.Plain,
        [SqlType.Numeric] = TSqlForXmlValueRendering.Plain,
        [SqlType.DateTimeOffset] = TSqlForXmlValueRendering.Plain,
        [SqlType.UNIQUEIDENTIFIER] = TSqlForXmlValueRendering.Plain,
        [SqlType.Blob] = TSqlForXmlValueRendering.Plain,
        [SqlType.Varbinary] = TSqlForXmlValueRendering.Plain,
        [SqlType.Date] = TSqlForXmlValueRendering.IsoDate,
        [SqlType.Datetime] = TSqlForXmlValueRendering.IsoDateTime
    };

    /// <summary>
    /// The rendering for a known declared type, or <see langword="false" /> when the
    /// type is unknown or has no rendering.
    /// </summary>
    internal static bool TryGetRendering(SqlType? type, out TSqlForXmlValueRendering rendering)
    {
        // Plain is assigned up front because an out parameter must be set even when the lookup
        // fails.
        rendering = TSqlForXmlValueRendering.Plain;
        return type.HasValue && Renderings.TryGetValue(type.Value, out rendering);
    }

    /// <summary>
    /// Encodes per-item renderings as one digit character per item.
    /// </summary>
    internal static string Encode(IEnumerable<TSqlForXmlValueRendering> renderings)
    {
        var text = new System.Text.StringBuilder();
        foreach (var rendering in renderings)
        {
            // Each rendering's numeric value becomes one digit, so Plain, IsoDate, IsoDateTime
            // encode as "012"; this relies on the enum staying under ten members with default
            // values starting at zero.
            text.Append((char)('0' + (int)rendering));
        }

        return text.ToString();
    }

    /// <summary>
    /// The rendering of item <paramref name="index" /> from an encoded plan.
    /// </summary>
    internal static TSqlForXmlValueRendering Decode(string? codes, int index) =>
        string.IsNullOrEmpty(codes) || index < 0 || index >= codes.Length
            ? TSqlForXmlValueRendering.Plain
            : (TSqlForXmlValueRendering)(codes[index] - '0');

    /// <summary>
    /// Renders a typed value as the serialization text it stands for.
    /// </summary>
    internal static SqlExpr AsDocumentText(SqlExpr value, TSqlForXmlValueRendering rendering)
    {
        // Types mapped to Plain, and any unmapped rendering value, pass through unchanged.
        return rendering switch
        {
            TSqlForXmlValueRendering.IsoDate =>
                Call("TO_VARCHAR", value, Sql.LiteralExpr(IsoDateFormat)),

            // The fractional part is dropped when it is all zeros.
            TSqlForXmlValueRendering.IsoDateTime =>
                Sql.Concatenation(
                    Call("TO_VARCHAR", value, Sql.LiteralExpr(IsoDateTimeFormat)),
                    Call(
                        "COALESCE",
                        Call(
                            "NULLIF",
                            Sql.Concatenation(
                                Sql.LiteralExpr("."),
                                Call("TO_VARCHAR", value, Sql.LiteralExpr(MillisecondsFormat))),
                            Sql.LiteralExpr(ZeroMilliseconds)),
                        Sql.LiteralExpr(string.Empty))),

            _ => value
        };
    }

    /// <summary>
    /// Each argument is wrapped in its own argument node, in the given order; an empty array
    /// produces a call with an empty argument list.
    /// </summary>
    internal static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
    {
        var argumentList = new List<SqlArgumentBase>();
        foreach (var argument in arguments)
        {
            argumentList.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(argumentList));
    }
}
