/*
 * Rewrites Teradata NUMBER types for Snowflake. A bare NUMBER becomes DECIMAL unless the current
 * table has a column type converter. Otherwise the output is NUMBER, with defaults of 38 and 18
 * filled in for an undefined precision or scale.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdNumberTypeReplacer : TypeReplaceDelegate
    {
        /// <summary>
        /// Precision and scale defaults, used whenever the source leaves either one undefined.
        /// </summary>
        private const int DefaultPrecisionValue = 38;
        private const int DefaultScaleValue = 18;

        public override IEnumerable<SqlType> TypesToReplace
        {
            get { yield return SqlType.Number; }
        }

        /// <summary>
        /// Must agree with CreateType, which uses the same test to choose DECIMAL or NUMBER.
        /// </summary>
        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            if (TdDecfloatLiteral.IsBareNumber(type) && !UsesAlternateColumnType(context))
                return SqlType.Decimal;

            return SqlType.Number;
        }

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            var sourceTypeSize = type.GetSize() as SqlDataTypeSize;

            // No size, or an undefined precision with no scale, both yield null, which gives a
            // generic NUMBER. With a column type converter they yield (38, 18) instead.
            if (sourceTypeSize == null)
                return FixedDefaultSizeOrNone(context);

            if (sourceTypeSize.TypePrecision is TdPrecisionIntegerUndefined
                && sourceTypeSize.TypeScale == null)
                return FixedDefaultSizeOrNone(context);

            // When Precision.Value is undefined, the result is (38, 18) and any scale that was
            // given is replaced.
            if (sourceTypeSize.Precision.Value is TdPrecisionIntegerUndefined)
            {
                return Sql.DataTypeSize(
                    Sql.LiteralPrecision(DefaultPrecisionValue), comma: true,
                    Sql.LiteralPrecision(DefaultScaleValue));
            }

            // An undefined scale keeps the precision, so a precision of 10 becomes (10, 18).
            if (sourceTypeSize.TypeScale is TdPrecisionIntegerUndefined)
            {
                return Sql.DataTypeSize(
                    sourceTypeSize.Precision.Value, comma: true,
                    Sql.LiteralPrecision(DefaultScaleValue));
            }

            // An explicit precision and scale pass through unchanged.
            return sourceTypeSize;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // The bare case builds DECIMAL with no size and ignores the computed size.
            if (TdDecfloatLiteral.IsBareNumber(type) && !UsesAlternateColumnType(ctx))
                return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.DECIMAL), null);

            return Sql.SimpleDataType(
                T12Data.Sql.Ast.TdEmit.Instance.TypeAliasKeyword(TdTypeAlias.Number),
                size);
        }

        /// <summary>
        /// True when the current table conversion resources include a column type converter. A
        /// missing resources object counts as false.
        /// </summary>
        private static bool UsesAlternateColumnType(ToSnowContext context)
            => context.CurrentTableConversionResources?.ColumnTypeConverter is not null;

        private static SqlDataTypeSize FixedDefaultSizeOrNone(ToSnowContext context)
            => UsesAlternateColumnType(context)
                ? Sql.DataTypeSize(
                    Sql.LiteralPrecision(DefaultPrecisionValue), comma: true,
                    Sql.LiteralPrecision(DefaultScaleValue))
                : null; // Snowflake generic NUMBER.
    }
}
