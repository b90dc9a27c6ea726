using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    /// <summary>
    /// Converts a <c>CAST(expr AS binary-type)</c> whose operand is a character
    /// literal or a character-typed name into Snowflake's native
    /// <c>TO_BINARY(expr, 'UTF-8')</c>.
    ///
    /// The operand passes through <see cref="PadToDeclaredWidth"/> (<c>RPAD</c> with
    /// spaces to the declared width) before encoding when it is a fixed-length
    /// character name with a known width, because T-SQL has already space-padded
    /// such values.
    ///
    /// When the target carries a byte length, the encoded value is truncated to it
    /// via <c>TSqlCastToBinaryExpressionBuilder.BuildTruncation</c>; a bare target
    /// without a size truncates to 30 bytes, T-SQL's absent-length default.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCastCharacterToBinaryReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlFunctionExpr, TSqlToSnowContext, TSqlCastToBinaryLocalContext>
    {
        private const string Utf8Encoding = "UTF-8";
        private const int BareVarbinaryDefaultLength = 30;
        private const string BlankPad = " ";

        private static readonly HashSet<SqlType> ConvertibleOperandTypes = new HashSet<SqlType>
        {
            SqlType.Char,
            SqlType.Varchar,
            SqlType.Text,
            SqlType.NChar,
            SqlType.NVarchar,
            SqlType.NText
        };

        // Operand character types whose declared width is a fixed, space-padded
        // length; their values are padded to that width before encoding.
        private static readonly HashSet<SqlType> FixedLengthOperandTypes = new HashSet<SqlType>
        {
            SqlType.Char,
            SqlType.NChar
        };

        // Binary targets whose byte length is honored: an explicit precision is used
        // as is, a bare form truncates to 30 bytes, and MAX leaves the value untruncated.
        private static readonly HashSet<SqlType> LengthBearingBinaryTargets = new HashSet<SqlType>
        {
            SqlType.Binary,
            SqlType.Varbinary,
            SqlType.BinaryVarying
        };

        // Binary targets that carry no length; they apply only when written without a size.
        private static readonly HashSet<SqlType> UnboundedBinaryTargets = new HashSet<SqlType>
        {
            SqlType.Image,
            SqlType.Blob,
            SqlType.BinaryLargeObject
        };

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(
            SqlCastSpecification node,
            TSqlToSnowContext context,
            out TSqlCastToBinaryLocalContext localCtx)
        {
            // Cleared before any early return so a rejected node never carries a stale width or
            // length.
            localCtx = default(TSqlCastToBinaryLocalContext);
            // Literal or symbol-resolved operand of a character type, capturing the
            // declared width when it is known; the width drives the space pad.
            if (!node.CastOperand.Operand.HasValue1
                || !TryGetEffectiveByteLength(node, out var effectiveByteLength)
                || !TryGetConvertibleCharacterOperand(node.CastOperand.Operand.Value1, context, out var declaredLength))
            {
                return false;
            }
            // A null byte length here means no truncation; a null pad width means no RPAD.
            localCtx.EffectiveByteLength = effectiveByteLength;
            localCtx.PadToCharacterLength = declaredLength;
            return true;
        }

        protected override SqlFunctionExpr NewNode(
            SqlCastSpecification node,
            TSqlToSnowContext ctx,
            ref TSqlCastToBinaryLocalContext localCtx
        )
        {
            // TO_BINARY(operand, 'UTF-8'), truncated to the target's byte length when one applies.
            var padded = PadToDeclaredWidth(node.CastOperand.Operand.Value1, localCtx.PadToCharacterLength);
            List<SqlArgumentBase> list = new List<SqlArgumentBase>()
            {
                Sql.Argument(padded),
                Sql.Argument(Sql.LiteralExpr(Utf8Encoding)),
            };
            var call = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_BINARY"),
                Sql.ArgumentList(list));
            // Truncation applies to the encoded bytes, so for multi-byte UTF-8 text the cut may
            // land inside a character.
            return localCtx.EffectiveByteLength is { } byteLen
                ? TSqlCastToBinaryExpressionBuilder.BuildTruncation(call, byteLen)
                : call;
        }

        private static bool TryGetEffectiveByteLength(SqlCastSpecification node, out int? effectiveLength)
        {
            effectiveLength = null;
            if (node.Target is not SqlCastTargetType castTarget
                || castTarget.TypeTarget is not SqlSimpleDataType simpleTarget)
            {
                return false;
            }
            var rawLength = simpleTarget.DataTypeSize;
            // IMAGE and BLOB forms carry no length, so they match only when written bare and then
            // leave the value untruncated (null length).
            if (UnboundedBinaryTargets.Contains(simpleTarget.Value))
            {
                // A sized unbounded target is rejected rather than truncated, since its size has
                // no byte-length meaning here.
                return !rawLength.HasValue;
            }

            if (!LengthBearingBinaryTargets.Contains(simpleTarget.Value))
            {
                return false;
            }

            // A bare BINARY or VARBINARY defaults to 30 bytes, so CAST(x AS VARBINARY) keeps at
            // most the first 30 encoded bytes.
            if (!rawLength.HasValue)
            {
                effectiveLength = BareVarbinaryDefaultLength;
                return true;
            }

            var precision = rawLength.Value.Precision;
            if (!precision.HasValue)
            {
                return false;
            }
            var precVal = precision.Value;
            switch (precVal)
            {
                // MAX matches but leaves the length null, so no truncation is wrapped around
                // TO_BINARY.
                case SqlMaxArgument _:
                    return true;
                // Only a positive integer precision is honored; zero, negative or non-numeric
                // sizes reject the cast so it is left untouched.
                case { } unknown
                    when int.TryParse(unknown.GetPrecisionValue(), out var intVal) && intVal > 0:
                    effectiveLength = intVal;
                    return true;
                default:
                    return false;
            }
        }

        private static bool TryGetConvertibleCharacterOperand(SqlExpr operand, TSqlToSnowContext context, out int? padToLength)
        {
            padToLength = null;
            switch (operand)
            {
                // Literal operand: string and national string literals convert as is.
                case SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NlString }:
                    // Literals carry no declared width, so they are never padded.
                    return true;
                // Expression operand: resolve its type through the symbol table.
                case SqlExprName:
                    // Passing null and true are kept as they stand; an unresolvable name yields
                    // null and rejects the cast.
                    var type = TSqlTypeSolver.Instance.GetType(
                        operand,
                        key => context.SymbolResolver.GetSymbol(key),
                        null,
                        true);
                    if (type == null || !ConvertibleOperandTypes.Contains(type.Value))
                    {
                        return false;
                    }
                    // VARCHAR/TEXT/NVARCHAR/NTEXT: leave unpadded -- their occupied
                    // length is per-row.
                    if (!FixedLengthOperandTypes.Contains(type.Value))
                    {
                        return true;
                    }
                    // CHAR/NCHAR: require the symbol's declared width.
                    if (type.Size is null
                        || !type.Size.HasPrecision
                        || type.Size.Precision <= 0)
                    {
                        return false;
                    }
                    // Example: a CHAR(5) holding 'ab' becomes RPAD(col, 5, ' '), then TO_BINARY of
                    // 'ab   ', five bytes.
                    padToLength = (int)type.Size.Precision;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Wraps an operand expression in its declared width's space pad --
        /// <c>RPAD(operand, width, ' ')</c> -- when the width is known, so the
        /// operand carries T-SQL's space pad before it is encoded.
        /// </summary>
        private SqlExpr PadToDeclaredWidth(SqlExpr operand, int? padToLength)
        {
            // Null means the operand is a literal or a variable-length type, which is encoded as
            // is.
            if (padToLength is null)
            {
                return operand;
            }
            List<SqlArgumentBase> list = new List<SqlArgumentBase>()
            {
                Sql.Argument(operand),
                Sql.Argument(Sql.LiteralExpr(padToLength.Value)),
                Sql.Argument(Sql.LiteralExpr(BlankPad)),
            };
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("RPAD"),
                Sql.ArgumentList(list));
        }
    }
}
