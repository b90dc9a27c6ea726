/*
 * Replaces string literals marked as empty strings of a given data type with a default literal for
 * that type. IsApplicable and NewNode both read the marker and map its type through
 * GetLiteralValue, so only types with a mapping are rewritten. Binary defaults are also wrapped in
 * a cast to BINARY.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable.Extensions;

using System.ComponentModel.Composition;
namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Delegate in charge of the replacement of marked empty string that represent number data type
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow",typeof(IExtensibleAstDelegate))]
public class TSqlEmptyStringAsNumberReplacer : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, TSqlToSnowContext>
{
    private const int ZeroNumber = 0;
    private const string DefaultBinary = "00";
    private const string DateTimeDefaultValue = "1900-01-01";
    private const string EmptyLiteral = "";
    private const string CharacterDefaultValue = "A";

    public override PriorityLevel SCPriority => PriorityLevel.TopPriority;

    /// <summary>
    /// Only marked empty strings whose type has a default value are rewritten; any other literal is left alone.
    /// </summary>
    protected override bool IsApplicable(SqlLiteralExpr node, TSqlToSnowContext context)
    {
        return GetLiteralValue(TSqlDecorations.IsMarkedAsDataTypeEmptyString(node, context.ItemInstance)) is not null;
    }

    protected override SqlExpr NewNode(SqlLiteralExpr node, TSqlToSnowContext ctx)
    {
        var literalDatatype = TSqlDecorations.IsMarkedAsDataTypeEmptyString(node, ctx.ItemInstance);
        // Safe to take .Value because IsApplicable only accepts nodes whose type has a mapping.
        var defaultLiteralValue = Sql.Literal(GetLiteralValue(literalDatatype).Value);
        var emptyNumber = Sql.LiteralExpr(defaultLiteralValue);
        // A binary-marked '' becomes the literal '00' cast to BINARY instead of an uncast string.
        if (literalDatatype.Value.IsBinary())
        {
            // TO_VARBINARY('', 'HEX') could be also used but the format is 00 instead of ''
            return Sql.ExplicitCast(emptyNumber, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.BINARY)), default);
        }
        return emptyNumber;
    }

    /// <summary>
    /// Timestamp is tested first and always maps to 0, whatever the later tests would say. Other
    /// cases: numeric gives 0, date-time gives '1900-01-01', binary gives '00', string keeps '' and
    /// character gives 'A'. The string test runs before the character test. A missing marker or any
    /// other type gives null, which makes IsApplicable false.
    /// </summary>
    private static LiteralValue? GetLiteralValue(SqlSymbolType literalDataType)
    {
        var literalType = literalDataType?.Value;
        if (literalType.HasValue)
        {
            var type = literalType.Value;
            if (type == SqlType.Timestamp)
            {
                return ZeroNumber;
            }
            if (type.IsIsNumeric()) {
                return ZeroNumber;
            }
            if (type.IsDateTime()) {
                return DateTimeDefaultValue;
            }
            if(type.IsBinary()) {
                return DefaultBinary;
            }
            if (type.IsString()) {
                return EmptyLiteral;
            }
            if (type.IsCharacter())
            {
                return CharacterDefaultValue;
            }

            return default;
        }
        return default;
    }
}
