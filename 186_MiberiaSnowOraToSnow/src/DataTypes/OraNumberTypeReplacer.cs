/*
 * Normalises Oracle NUMBER and its DEC, DECIMAL and NUMERIC synonyms into sizes Snowflake accepts.
 * IsApplicable selects every NUMBER, plus synonyms whose size has a fractional literal or a scale
 * outside 0..37. NewNode turns a sizeless NUMBER, or an asterisk-precision NUMBER with no scale or
 * a scale of 38..127, into sizeless DECFLOAT. Otherwise it resolves precision and scale through
 * GetPrecisionValue and GetScaleValue, clamps them and rebuilds the size, recording each
 * adjustment as a right-side EWI note. The internal static helpers answer the same DECFLOAT
 * question for declared types, attribute-wrapped types and resolved symbol types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraNumberTypeReplacer : OraSingleReplaceAstDelegate<SqlSimpleDataType, SqlSimpleDataType, OraToSnowContext>
    {
        /// <summary>
        /// Used when the precision is an asterisk, has no text, or cannot be resolved. It is also
        /// the upper precision bound.
        /// </summary>
        private const int DefaultPrecisionValue = 38;
        /// <summary>
        /// Returned by GetScaleValue for an empty size, or for an asterisk precision with no scale.
        /// </summary>
        private const int DefaultScaleValue = 18;

        private const int MinOraclePrecisionValue = 1;
        private const int MaxOraclePrecisionValue = 38;
        /// <summary>
        /// Lower bound for a scale to resolve. A literal such as -90 is reported as unresolved and
        /// then treated as 0.
        /// </summary>
        private const int MinOracleScaleValue = -84;
        /// <summary>
        /// Upper end of the DECFLOAT scale range. NUMBER(*, 127) becomes DECFLOAT, while NUMBER(*,
        /// 128) goes down the normal path and becomes NUMBER(38) with an unresolved-scale note.
        /// </summary>
        internal const int MaxOracleScaleValue = 127;
        // Snowflake NUMBER scale must be in the range [0, precision], at most 37.
        internal const int MaxSnowflakeScaleValue = 37;

        /*
         * This function replaces numeric datatypes as follows:
         * NUMBER | NUMBER(*) | NUMBER(*, scale) with scale above thirty-seven and up to one hundred twenty-seven -> DECFLOAT
         *
         * Any size it is not allowed by Snowflake will be arbitrated as follows:
         * scale below zero -> scale: 0
         * scale greater than precision -> precision: scale (arbitrated before)
         */
        protected override bool IsApplicable(SqlSimpleDataType node, OraToSnowContext context)
        {
            // A synonym is taken only when its size needs normalising. DECIMAL(10,2) passes
            // through untouched, while DECIMAL(10,40) and DECIMAL(10,2.5) are rewritten.
            return node.Value == SqlType.Number ||
                (IsNumberSynonym(node.Value) && NeedsSizeNormalization(node.DataTypeSize));
        }

        protected override SqlSimpleDataType NewNode(SqlSimpleDataType node, OraToSnowContext ctx)
        {
            // Bare NUMBER, NUMBER(*) and NUMBER(*, 38..127) become DECFLOAT with no size; in
            // CREATE TABLE the DECFLOAT column gets the stored-DDL warning.
            if (TryCreateDecfloat(node, ctx, out var decfloatResult))
            {
                if (ctx.IsInCreateTable)
                {
                    AddEwisDecoration(ctx, decfloatResult, new List<IssueName> { IssueName.DecfloatInStoredDDL });
                }

                return decfloatResult;
            }

            // True only for NUMBER. It decides how the result is rebuilt below.
            var isIntegerDataType = node.Value == SqlType.Number;
            var issueNames = new List<IssueName>();
            var precisionValue = GetPrecisionValue(node.DataTypeSize, out var unresolvedPrecision);
            var scaleValue = GetScaleValue(node.DataTypeSize, out var unresolvedScale);

            // Examples: NUMBER(5,-2) gets NegativeScaleArbitrated and becomes NUMBER(5), and
            // NUMBER(3,7) gets PrecisionBelowScale and becomes NUMBER(7,7). The scale is clamped
            // first, so precision is compared against, and raised to, the final scale.
            if (scaleValue < 0)
            {
                issueNames.Add(IssueName.NegativeScaleArbitrated);
                scaleValue = 0;
            }

            if (precisionValue < scaleValue)
            {
                issueNames.Add(IssueName.PrecisionBelowScale);
                precisionValue = scaleValue;
            }

            // A zero scale emits no scale argument, so NUMBER(10,0) comes out as NUMBER(10).
            // Precision is always written, so NUMBER(*, 5) becomes NUMBER(38, 5).
            var scale = EmitScaleInteger(scaleValue);
            var precision = EmitPrecisionInteger(precisionValue);
            SqlDataTypeSize dataTypeSize = scale != null
                ? Sql.DataTypeSize(precision, true, scale)
                : Sql.DataTypeSize(precision);
            // NUMBER is rebuilt from the Ora NUMBER alias keyword. Synonyms are copied with only
            // the size replaced, so they keep their own keyword.
            var result = isIntegerDataType
                ? Sql.SimpleDataType(Ora.TypeAliasKeyword(OraTypeAlias.Number), dataTypeSize)
                : node.Copy(dataTypeSize: dataTypeSize, trackerTokenSource: ctx);

            AddEwisDecoration(ctx, result, issueNames);
            // An argument that could not be resolved has already been replaced by 38 or 0, and
            // here it gets its own UntranslatedDataTypeSizeArgument note after the clamp notes.
            MarkUnresolvedSizeArguments(ctx, result, unresolvedPrecision, unresolvedScale);

            return result;
        }

        private bool TryCreateDecfloat(SqlSimpleDataType node, OraToSnowContext ctx, out SqlSimpleDataType result)
        {
            result = null;

            if (!IsDecfloatSourceNumber(node))
            {
                return false;
            }

            // The copy swaps in the DECFLOAT keyword and an empty size, so NUMBER(*, 50) becomes
            // plain DECFLOAT.
            result = node.Copy(Sql.TypeAliasKeyword(SqlTypeAlias.DecFloat), Option<SqlDataTypeSize>.Empty, ctx);
            return true;
        }

        internal static bool IsDecfloatSourceNumber(ISqlDataType dataType)
        {
            // Accepts a simple type directly or one wrapped in a SqlDataTypeAttribute. Anything
            // else yields null and is never a DECFLOAT source.
            var number = GetSimpleDataType(dataType);
            return number != null &&
                number.Value == SqlType.Number &&
                IsDecfloatSize(number.DataTypeSize);
        }

        internal static bool IsDecfloatDeclaredType(ISqlDataType dataType)
        {
            // Also true for a type already declared as DECFLOAT, so both source NUMBER forms and
            // existing DECFLOAT give the same answer.
            if (IsDecfloatSourceNumber(dataType))
            {
                return true;
            }

            var type = GetSimpleDataType(dataType);
            return type != null && type.Value == SqlType.DecFloat;
        }

        internal static SqlSimpleDataType GetSimpleDataType(ISqlDataType dataType)
        {
            return dataType switch
            {
                SqlSimpleDataType dataTypeValue => dataTypeValue,
                SqlDataTypeAttribute { DataType: SqlSimpleDataType wrappedDataType } => wrappedDataType,
                _ => null
            };
        }

        internal static SqlSimpleDataType CreateDecfloatDataType()
        {
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.DecFloat));
        }

        internal static bool IsDecfloatSymbolNumber(SqlSymbolType type)
        {
            if (type == null)
            {
                return false;
            }

            if (type.Value == SqlType.DecFloat)
            {
                return true;
            }

            // A NUMBER symbol with any precision is never DECFLOAT. One with a null size or no
            // scale is, and otherwise the scale decides: 40 qualifies, 10 does not.
            if (type.Value != SqlType.Number ||
                type.Size is { HasPrecision: true })
            {
                return false;
            }

            if (type.Size is not { HasScale: true } size)
            {
                return true;
            }

            return IsDecfloatScale(size.Scale);
        }

        internal static bool IsDecfloatScale(long scale)
        {
            // Scales 38 through 127 qualify, since 37 still fits a Snowflake NUMBER and 128 lies
            // past the Oracle maximum.
            return scale > MaxSnowflakeScaleValue &&
                scale <= MaxOracleScaleValue;
        }

        private static bool IsDecfloatSize(Option<SqlDataTypeSize> dataTypeSize)
        {
            // No size at all is bare NUMBER, which always becomes DECFLOAT.
            if (!dataTypeSize.HasValue)
            {
                return true;
            }

            var size = dataTypeSize.Value;
            if (!IsAsterisk(size.Precision.Value))
            {
                return false;
            }

            if (!size.Scale.HasValue)
            {
                return true;
            }

            // A scale that is neither a literal nor a negated literal gives null text, which fails
            // to resolve, so the type stays a NUMBER.
            return TryResolveSizeArgument(
                GetScaleLiteralText(size.TypeScale),
                out var scale) &&
                IsDecfloatScale(scale);
        }

        private static bool TryResolveSizeArgument(string text, out int value)
        {
            value = default;
            // Invariant culture with float style accepts text such as "2.5" or "1e1", while null
            // or non-numeric text fails.
            if (!decimal.TryParse(
                text,
                System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture,
                out var parsedValue))
            {
                return false;
            }

            // Halves round away from zero: 2.5 gives 3 and -2.5 gives -3. A value beyond int range
            // returns false instead of reaching the cast.
            var roundedValue = decimal.Round(
                parsedValue,
                MidpointRounding.AwayFromZero);
            if (roundedValue < int.MinValue ||
                roundedValue > int.MaxValue)
            {
                return false;
            }

            value = (int)roundedValue;
            return true;
        }

        private static bool IsNumberSynonym(SqlType type)
        {
            // NUMBER itself is excluded here because IsApplicable accepts it unconditionally.
            return type is SqlType.Dec or SqlType.Decimal ||
                type == SqlType.Numeric;
        }

        private static bool NeedsSizeNormalization(Option<SqlDataTypeSize> dataTypeSize)
        {
            if (!dataTypeSize.HasValue)
            {
                return false;
            }

            var size = dataTypeSize.Value;
            // A fractional literal in either position, such as DECIMAL(10.5, 2), always needs
            // rewriting.
            if (IsFractionalLiteral(size.Precision, size.TypePrecision) ||
                IsFractionalLiteral(size.Scale, size.TypeScale))
            {
                return true;
            }

            // With no scale, the null text fails to resolve, so DECIMAL(10) is not rewritten.
            // Otherwise only a scale below 0 or above 37 triggers a rewrite.
            if (!TryResolveSizeArgument(
                size.Scale.HasValue ? GetScaleLiteralText(size.TypeScale) : null,
                out var scale))
            {
                return false;
            }

            return scale < 0 || scale > MaxSnowflakeScaleValue;
        }

        private static bool IsFractionalLiteral(Option<SqlDataTypeSizeArgument> argument, SqlDataTypeSizeArgument typedArgument)
        {
            // A literal counts as fractional when its text is not an optionally signed whole
            // number. Arguments that are not literals never count.
            return argument.HasValue &&
                typedArgument is SqlLiteralPrecision literal &&
                !long.TryParse(literal.GetPrecisionValue(), System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out _);
        }

        private void MarkUnresolvedSizeArguments(OraToSnowContext ctx, SqlSimpleDataType result, string unresolvedPrecision, string unresolvedScale)
        {
            // Each unresolved argument gets its own note quoting its source text. A literal
            // precision of 40 yields NUMBER(38) plus a note for '40'.
            foreach (var unresolvedSize in new[] { unresolvedPrecision, unresolvedScale })
            {
                if (unresolvedSize != null)
                {
                    EwiProcessor.AddEwiDecoration(
                        result,
                        ctx,
                        IssueName.UntranslatedDataTypeSizeArgument,
                        CommentPos.Right,
                        $"DATA TYPE SIZE ARGUMENT '{unresolvedSize}'");
                }
            }
        }

        private void AddEwisDecoration(OraToSnowContext ctx, SqlSimpleDataType result, List<IssueName> issueNames)
        {
            foreach (var issue in issueNames)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, issue, CommentPos.Right);
            }
        }

        // if data type size is empty we consider it is equivalent to SqlNumberPrecisionUndefined
        // if data type size is not empty and it contains SqlDataTypeSize with scale we use the value for scale
        // if data type size is not empty and it contains SqlDataTypeSize with SqlDataPrecision we use 0 for scale
        // if data type size is not empty and it contains SqlNumberPrecisionUndefined we use the default value for scale
        internal static int GetScaleValue(Option<SqlDataTypeSize> dataTypeSize, out string unresolvedScale)
        {
            unresolvedScale = null;
            if (!dataTypeSize.HasValue)
            {
                return DefaultScaleValue;
            }

            var hasScaleValue = dataTypeSize.Value.Scale.HasValue;
            // Called before the asterisk check, but with no scale it returns 0 and leaves
            // unresolvedScale null, so the early asterisk return never discards a marker.
            var scaleValue = GetScaleIntegerValue(dataTypeSize, hasScaleValue, out unresolvedScale);

            if (IsAsteriskNumberPrecision(dataTypeSize, hasScaleValue))
            {
                return DefaultScaleValue;
            }

            if (!hasScaleValue)
            {
                return 0;
            }

            return scaleValue;
        }

        private static int GetScaleIntegerValue(Option<SqlDataTypeSize> dataTypeSize, bool hasScaleValue, out string unresolvedScale)
        {
            unresolvedScale = null;
            if (!hasScaleValue)
            {
                return 0;
            }

            var text = GetScaleLiteralText(dataTypeSize.Value.TypeScale);
            // A scale that is neither a literal nor a negated literal silently becomes 0, with no
            // unresolved marker.
            if (text == null)
            {
                return 0;
            }

            if (TryGetScaleValue(text, out var value))
            {
                return value;
            }

            // Unparsable or out-of-range scale text, such as '50' or '-90', is passed back for a
            // note while the caller uses 0.
            unresolvedScale = text;
            return 0;
        }

        private static bool TryGetScaleValue(string text, out int value)
        {
            // The accepted range is -84 to 37. Negative values that pass are later raised to 0 by
            // NewNode with a NegativeScaleArbitrated note.
            if (!TryResolveSizeArgument(text, out value) ||
                value < MinOracleScaleValue ||
                value > MaxSnowflakeScaleValue)
            {
                value = 0;
                return false;
            }

            return true;
        }

        private static string GetScaleLiteralText(SqlDataTypeSizeArgument typeScale)
        {
            if (typeScale is SqlLiteralPrecision literalPrecision)
            {
                return literalPrecision.GetPrecisionValue();
            }

            // A negative scale can arrive as a negated literal expression rather than as a
            // literal, so the sign is put back in front of the literal text: -2 gives "-2".
            if (typeScale is OraPrecisionIntegerDefined { Value: SqlNegate { Operator.Kind: Miberia.AnsiSql.AST.Operator.Negative, Expr: SqlLiteralExpr literalExpr } })
            {
                return "-" + literalExpr.Literal.Text;
            }

            return null;
        }

        // if data type size is not empty and it contains SqlNumberPrecisionUndefined and the scale is undefined we use the default value for scale
        private static bool IsAsteriskNumberPrecision(Option<SqlDataTypeSize> dataTypeSize, bool hasScaleValue)
        {
            // Reads Value directly, so callers must already know the size is present.
            return IsAsterisk(dataTypeSize.Value.Precision.Value) && !hasScaleValue;
        }

        // if dataTypeSize is empty we consider it is equivalent with SqlNumberPrecisionUndefined which is equivalent with SqlNumericPrecisionDefined with 38 precision value.
        // if dataTypeSize contains SqlDataTypeSize with precision we use the value for precision. In case the type precision is asterisk we use default value.
        // if dataTypeSize contains other value we use the default value.
        internal static int GetPrecisionValue(Option<SqlDataTypeSize> dataTypeSize, out string unresolvedPrecision)
        {
            unresolvedPrecision = null;
            if (!dataTypeSize.HasValue || IsAsterisk(dataTypeSize.Value.Precision.Value))
            {
                return DefaultPrecisionValue;
            }

            // Only a defined integer or a literal precision has text to resolve. Any other
            // precision form falls through to 38 with no note.
            if (dataTypeSize.Value.Precision.Value is OraPrecisionIntegerDefined || dataTypeSize.Value.TypePrecision is SqlLiteralPrecision)
            {
                // If this text is null the parse fails, but unresolvedPrecision stays null, so no
                // note is added.
                var text = dataTypeSize.Value.TypePrecision?.GetPrecisionValue();
                if (TryGetPrecisionValue(text, out var value))
                {
                    return value;
                }

                unresolvedPrecision = text;
            }

            return DefaultPrecisionValue;
        }

        private static bool TryGetPrecisionValue(string text, out int value)
        {
            // Precision must round into 1..38, so 0 or 39 is reported as unresolved, while 5.5
            // becomes 6.
            if (!TryResolveSizeArgument(text, out value) ||
                value < MinOraclePrecisionValue ||
                value > MaxOraclePrecisionValue)
            {
                value = 0;
                return false;
            }

            return true;
        }

        private static bool IsAsterisk(SqlDataTypeSizeArgument precision)
        {
            return precision is OraPrecisionIntegerUndefined;
        }

        internal static SqlDataTypeSizeArgument EmitPrecisionInteger(int value)
        {
            var literal = Sql.LiteralExpr(value);
            return Ora.PrecisionIntegerDefined(literal);
        }

        internal static SqlDataTypeSizeArgument EmitScaleInteger(int value)
        {
            // Zero maps to no scale argument, which NewNode relies on to emit a precision-only
            // size.
            if (value == 0)
            {
                return null;
            }

            return EmitPrecisionInteger(value);
        }
    }
}
