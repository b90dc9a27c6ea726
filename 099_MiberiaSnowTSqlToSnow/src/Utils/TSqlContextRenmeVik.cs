using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes T-SQL's SESSION_CONTEXT(N'CONTEXT_INFO')/CONTEXT_INFO() and
/// rewrites them to Snowflake's session variable.
/// </summary>
public static class TSqlContextRenmeVik
{
    public const string VariableName = "CONTEXT_INFO";
    /// <summary>
    /// Both the read width and the padding depend on this; changing it changes the fixed binary
    /// size of every read.
    /// </summary>
    public const int MaximumByteLength = 128;
    public const int HexDigitsPerByte = 2;
    private const string HexFormat = "HEX";
    private const string HexPadDigit = "0";

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Snowflake expression that reads the carrier session variable and returns its
    /// current value as VARBINARY: GETVARIABLE('CONTEXT_INFO') yields VARCHAR, so it's
    /// right-padded with '0' to a fixed 256-hex-character width and converted via
    /// TO_BINARY(value, 'HEX').
    /// </summary>
    public static SqlExpr BuildRead()
    {
        // A NULL variable stays NULL through RPAD and TO_BINARY, so the NULL from an empty write
        // reads back as NULL.
        SqlFunctionExpr getVariableCall = TSqlFunctionCallBuilder.Call(
            "GETVARIABLE",
            Sql.LiteralExpr(VariableName));
        // Padding to 256 hex digits (128 bytes times 2) makes every read the same width; a stored
        // "AB" reads back as 0xAB followed by 127 zero bytes.
        SqlFunctionExpr paddedCall = TSqlFunctionCallBuilder.Call(
            "RPAD",
            getVariableCall,
            Sql.LiteralExpr(MaximumByteLength * HexDigitsPerByte),
            Sql.LiteralExpr(HexPadDigit));
        return TSqlFunctionCallBuilder.Call("TO_BINARY", paddedCall, Sql.LiteralExpr(HexFormat));
    }

    /// <summary>
    /// Builds the SET CONTEXT_INFO hex-text assignment without a leading DECLARE.
    /// </summary>
    public static SfSetSingleVariable BuildWrite(SqlExpr hexText)
    {
        // Callers are expected to pass text from BuildHexText, so that BuildRead can decode it as
        // HEX.
        return Sf.SetSingleVariable(Sql.SimpleName(VariableName), hexText);
    }

    /// <summary>
    /// Expression that returns NULL when `binary` is empty and the
    /// hex encoding of `binary` otherwise. Snowflake's HEX_ENCODE(empty)
    /// returns '', so NULLIF gives NULL for the empty case and preserves
    /// all other values.
    /// </summary>
    public static SqlExpr BuildHexText(SqlExpr binary)
    {
        SqlFunctionExpr encoded = TSqlFunctionCallBuilder.Call("HEX_ENCODE", binary);
        SqlFunctionExpr nullifyEmpty = TSqlFunctionCallBuilder.Call(
            "NULLIF",
            encoded,
            Sql.LiteralExpr(string.Empty));
        // Wrapped as a scalar subquery so the hex text is a single value for the session-variable
        // assignment; the two flags are passed unchanged.
        return Sql.SubQuery(
            Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(nullifyEmpty), null)),
            true,
            true);
    }
}
