using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Parser;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Emits the Snowflake implementation for SQL Server <c>xs:base64Binary(xs:hexBinary(column))</c>:
/// <c>BASE64_ENCODE(column)</c>, right-padding binary values to their declared byte length when
/// one is known.
/// </summary>
[Export(typeof(TSqlXmlBase64Emitter))]
public class TSqlXmlBase64Emitter
{
    private const string ZeroByteHex = "00";
    private const string HexFormat = "HEX";

    // Binary types whose values are encoded as they are, without padding.
    private static readonly HashSet<SqlType> UnpaddedBinaryTypes =
    [
        SqlType.Binary, SqlType.Varbinary,
        SqlType.Image,
        SqlType.Timestamp, SqlType.RowVersion
    ];

    // Character types whose base64 result is always treated as unbounded.
    private static readonly HashSet<SqlType> UnboundedCharacterResultTypes =
    [
        SqlType.NVarchar, SqlType.NText, SqlType.Text
    ];

    // Character types whose base64 result is treated as unbounded only when declared with a MAX length.
    private static readonly HashSet<SqlType> LengthBearingCharacterResultTypes =
    [
        SqlType.UNIQUEIDENTIFIER, SqlType.Char, SqlType.Character,
        SqlType.Varchar, SqlType.NationalCharacter
    ];

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// True when the type argument names a character type whose base64 result is unbounded: one of the
    /// unbounded character types, or a length-bearing character type declared with a MAX length.
    /// </summary>
    public bool IsUnboundedCharacterResult(SqlLiteralExpr? typeArgument)
    {
        if (typeArgument is null)
        {
            return false;
        }

        // The literal is parsed as a T-SQL data type after its surrounding single quotes are
        // stripped; anything that is not a simple data type counts as bounded.
        var parser = new TSqlParser(parsingErrorCustomizer: null);
        if (parser.ParseDataType(typeArgument.Literal.Text.Trim('\''), default) is not SqlSimpleDataType dataType)
        {
            return false;
        }

        if (UnboundedCharacterResultTypes.Contains(dataType.Value))
        {
            return true;
        }

        // A length-bearing character type counts as unbounded only when its declared length is MAX.
        return LengthBearingCharacterResultTypes.Contains(dataType.Value)
            && dataType.DataTypeSize.HasValue
            && dataType.DataTypeSize.Value.Precision.HasValue
            && dataType.DataTypeSize.Value.Precision.Value is SqlMaxArgument;
    }

    /// <summary>
    /// Resolves the binary type of a column and yields the byte length its values are padded to, if any.
    /// False when the column's type cannot be resolved or is not a supported binary type.
    /// </summary>
    public bool TryGetBinaryColumnPadding(string columnName, IAnsiSymbolResolver resolver, out int? padToByteLength)
    {
        padToByteLength = null;
        // An unresolved column or a non-simple symbol type is unsupported and returns false with
        // no padding.
        if (resolver.GetSymbol<ISqlTypeSymbol>(columnName)?.Type is not SqlSymbolType symbolType)
        {
            return false;
        }

        // These types succeed with a null padding length, so Emit encodes them without RPAD.
        if (UnpaddedBinaryTypes.Contains(symbolType.Value))
        {
            return true;
        }

        if (symbolType.Value == SqlType.Varbyte)
        {
            // Only a positive declared precision pads; a VARBYTE with no size or a zero size is
            // still supported but unpadded.
            if (symbolType.Size is { HasPrecision: true, Precision: > 0 } size)
            {
                padToByteLength = (int)size.Precision;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Emits <c>BASE64_ENCODE(column)</c>, first padding binary values to
    /// <paramref name="padToByteLength"/> bytes when a length is given.
    /// </summary>
    public SqlExpr Emit(string columnName, int? padToByteLength)
    {
        SqlExpr inner = Sql.SingleNameExpr(columnName);
        if (padToByteLength is { } length)
        {
            // RPAD with a single zero byte fills short values to the declared length, e.g. a
            // 3-byte value with length 5 gains two zero bytes before encoding.
            inner = TSqlXmlNodeEmit.Function("RPAD", [
                inner,
                Sql.LiteralExpr(length),
                TSqlXmlNodeEmit.Function("TO_BINARY", [Sql.LiteralExpr(ZeroByteHex), Sql.LiteralExpr(HexFormat)])
            ]);
        }

        return TSqlXmlNodeEmit.Function("BASE64_ENCODE", [inner]);
    }
}
