/*
 * Rewrites a T-SQL hexadecimal literal used as a BINARY or VARBINARY value into a Snowflake
 * TO_BINARY(hex, 'HEX') call. TryConvert first checks that the input is a 0x literal and that the
 * target type and declared length are acceptable. It then normalizes the hex digits to whole bytes
 * and fits them to the declared length. When any check fails it returns false and leaves converted
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public static class TSqlBinaryLiteralInitializer
    {
        private const int MaximumFixedLength = 8 * 1000;
        private const string HexFormat = "HEX";
        private const string HexLiteralPrefix = "0x";
        private const char HexPadDigit = '0';

        public static bool TryConvert(SqlExpr source, SqlDataType dataType, out SqlExpr converted)
        {
            converted = null;

            // Only lengths from 1 to 8000 are accepted, plus a length of long.MaxValue, which is
            // allowed for VARBINARY only; 1 is the default passed to TryGetDeclaredLength.
            if (source is not SqlLiteralExpr { Literal: { } hexLiteral } ||
                dataType is not SqlSimpleDataType { Value: var type } simpleType ||
                !TSqlBinaryTypeUtils.IsBinaryOrVarbinary(type) ||
                !hexLiteral.Text.StartsWith(HexLiteralPrefix, StringComparison.OrdinalIgnoreCase) ||
                !TSqlDataTypeSizeUtils.TryGetDeclaredLength(dataType, 1, out var typeLength) ||
                typeLength < 1 ||
                !(typeLength <= MaximumFixedLength || (type == SqlType.Varbinary && typeLength == long.MaxValue)))
            {
                return false;
            }

            var hex = hexLiteral.Text[HexLiteralPrefix.Length..];
            // A bare "0x" leaves hex empty, which passes this check and later becomes all zero
            // digits for BINARY or stays empty for VARBINARY.
            if (hex.Any(character => !Uri.IsHexDigit(character)))
            {
                return false;
            }

            // ABAP32094: SQL Server hexadecimal literals are byte pairs; an odd digit means the first byte is left-padded with zero.
            if (hex.Length % 2 != 0)
            {
                // Example: 0xABC becomes "0ABC", two whole bytes.
                hex = "0" + hex;
            }

            if (typeLength != long.MaxValue)
            {
                // typeLength is at most 8000 here, so the doubled digit count fits in an int.
                var fixedHexLength = checked((int)typeLength * 2);
                // ABAP32094: Both types keep at most the declared number of bytes; only BINARY is padded up to it.
                if (hex.Length > fixedHexLength)
                {
                    // Example: "0ABC" for VARBINARY(1) is cut to "0A"; for BINARY(4) it is padded
                    // to "0ABC0000" below.
                    hex = hex[..fixedHexLength];
                }
                else if (type == SqlType.Binary)
                {
                    hex = hex.PadRight(fixedHexLength, HexPadDigit);
                }
            }

            var emit = SqlEmit.Instance;
            var function = emit.SingleNameExpr((SqlIdent)"TO_BINARY");
            var arguments = new List<SqlArgumentBase>
            {
                emit.Argument(emit.LiteralExpr(hex), comments: null),
                emit.Argument(emit.LiteralExpr(HexFormat), comments: null)
            };

            converted = emit.FunctionExpr(function, emit.ArgumentList(arguments, comments: null));
            return true;
        }
    }
}
