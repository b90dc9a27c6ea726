/*
 * Rewrites a T-SQL CONVERT of a binary value into MAX-sized character text with style 1 or 2 as a
 * HEX_ENCODE call, optionally preceded by '0x'. TryBuildHexText reads type facts from the
 * untransformed call in ctx.OriginalNode but builds output from the transformed node's second
 * argument, so both trees must keep the same argument positions. If any private check fails, the
 * caller gets false and the node back unchanged.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;

public static class TSqlBinaryConvertHexText
{
    private const int UpperCaseHex = 1;
    private const int StyleArgumentCount = 3;
    private const string PrefixedHexStyle = "1";
    private const string BareHexStyle = "2";
    private const string HexPrefix = "0x";
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static bool TryBuildHexText(SqlFunctionExpr node, TSqlToSnowContext ctx, out SqlExpr hexText)
    {
        // Assigned first, so a false return still hands back the untouched node as the out value.
        hexText = node;
        // The style is the third argument, hence the count checks on both trees before indexing
        // [1] and [2]. The order of the checks matters: the source node is inspected only after
        // its type pattern matches.
        if (node.ArgumentList.Arguments.Count < StyleArgumentCount
            || ctx.OriginalNode is not SqlFunctionExpr source
            || source.ArgumentList.Arguments.Count < StyleArgumentCount
            || !HasMaxCharacterTarget(source)
            || !IsBinaryTyped(source.ArgumentList.Arguments[1].GetExpression(), ctx)
            || !TryGetHexStyle(node, out var style))
        {
            return false;
        }

        // Example: with style 2, CONVERT(VARCHAR(MAX), CAST(x AS VARBINARY(8)), 2) yields
        // HEX_ENCODE(<converted cast>, 1). With style 1, the same call is concatenated after the
        // literal '0x'. This holds when VARCHAR counts as a character target and VARBINARY is
        // listed in the binary mappings.
        SqlExpr encoded = BuildHexEncode(node.ArgumentList.Arguments[1].GetExpression());
        if (style.Equals(PrefixedHexStyle, System.StringComparison.Ordinal))
        {
            encoded = Sql.Concatenation(Sql.LiteralExpr(HexPrefix), encoded);
        }

        hexText = encoded;
        return true;
    }

    private static bool HasMaxCharacterTarget(SqlFunctionExpr source)
    {
        // Returns true just for a character target whose size is written as MAX. A target with a
        // numeric size, or with no size at all, returns false.
        if (source.ArgumentList.Arguments[0] is Transact.Sql.Ast.TSqlDataTypeArgument { DataType: var dataType }
            && TSqlHashBytesCharacterCast.IsCharacterTarget(dataType)
            && dataType is SqlSimpleDataType simple
            && simple.DataTypeSize.HasValue
            && simple.DataTypeSize.Value.Precision.HasValue)
        {
            return simple.DataTypeSize.Value.Precision.Value is SqlMaxArgument;
        }

        return false;
    }

    private static bool IsBinaryTyped(SqlExpr expression, TSqlToSnowContext ctx)
    {
        // The binary type is read from the operand's own conversion: either the first argument of
        // a nested CONVERT or the target of a CAST. Any other expression, such as a bare column,
        // is not treated as binary.
        if (expression is SqlFunctionExpr convert
            && TSqlFunctionIdentity.HasDirectAsciiName(convert, "CONVERT")
            && convert.ArgumentList.Arguments.Count > 0
            && convert.ArgumentList.Arguments[0] is Transact.Sql.Ast.TSqlDataTypeArgument { DataType: var convertType })
        {
            return IsBinaryType(convertType, ctx);
        }

        return expression is SqlCastSpecification { Target: SqlCastTargetType { TypeTarget: var cast } }
            && IsBinaryType(cast, ctx);
    }

    private static bool IsBinaryType(SqlDataType dataType, TSqlToSnowContext ctx)
    {
        // A missing mapping table or binary type list makes the comparison null, so the method
        // yields false.
        return dataType is SqlSimpleDataType simple
            && ctx.Mappings?.BinaryTypes?.Contains(simple.Value) == true;
    }

    /// <summary>
    /// Only styles 1 and 2 are accepted. Style 1 adds the <c>0x</c> prefix and style 2
    /// leaves it bare.
    /// </summary>
    private static bool TryGetHexStyle(SqlFunctionExpr node, out string style)
    {
        // The style comes from the transformed node's third argument and is compared as exact
        // text.
        return TSqlConvertGetDateUtility.TryGetUnsignedStyle(node.ArgumentList.Arguments[2], out style)
            && (style.Equals(PrefixedHexStyle, System.StringComparison.Ordinal)
                || style.Equals(BareHexStyle, System.StringComparison.Ordinal));
    }

    /// <summary>
    /// HEX_ENCODE's second argument is <c>case</c> with 0 for lowercase and non-zero for
    /// uppercase; SQL Server's hexadecimal text is uppercase, so case 1 is emitted explicitly.
    /// </summary>
    private static SqlExpr BuildHexEncode(SqlExpr binary)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("HEX_ENCODE")),
            Sql.ArgumentList(
                Sql.Argument(binary),
                Sql.Argument(Sql.SignedNumericLiteral(UpperCaseHex))));
    }
}
