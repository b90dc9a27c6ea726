/*
 * Renames simple BigQuery types through a fixed lookup table and decides their sizes. DECIMAL and
 * NUMERIC without a declared size get precision 38 and scale 9, and BIGDECIMAL and BIGNUMERIC
 * never get a size.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.DataTypes
{
    [Export("BQ->Snow", typeof(ITypeReplaceDelegate))]
    public class BQSimpleDataTypeReplacer : TypeReplaceDelegate
    {
        private const int MaxNumberPrecision = 38;
        private const int DefaultBigQueryNumericScale = 9;

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            switch (type.Value)
            {
                case SqlType.Decimal:
                case SqlType.Numeric:
                    // For example, a bare NUMERIC column gets size (38, 9) from the two constants,
                    // while NUMERIC(10, 2) breaks out of the switch and is sized by the base
                    // class.
                    if (type.GetSize() == null)
                    {
                        return Sql.DataTypeSize(
                            Sql.LiteralPrecision(MaxNumberPrecision),
                            true,
                            Sql.LiteralPrecision(DefaultBigQueryNumericScale));
                    }

                    break;
                // BIGDECIMAL and BIGNUMERIC map to NUMBER, and returning null drops any declared
                // precision or scale.
                case (SqlType)Miberia.BQ.Sql.Ast.BQType.Bigdecimal:
                case (SqlType)Miberia.BQ.Sql.Ast.BQType.Bignumeric:
                    return null;
                default:
                    break;
            }

            // Every other type, including sized DECIMAL and NUMERIC, keeps the base sizing.
            return base.CreateTypeSize(type, context);
        }

        /// <summary>
        /// Maps JSON to VARIANT, INT64 to INTEGER, BYTES to BINARY, and both BIGDECIMAL and
        /// BIGNUMERIC to NUMBER, while STRING, NUMERIC and DECIMAL keep their own alias.
        /// </summary>
        protected override IDictionary<SqlType, SqlTypeAlias> Mappings { get; } = ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
                .Add(SqlType.Json, SqlTypeAlias.Variant)
                .Add((SqlType)Miberia.BQ.Sql.Ast.BQType.Int64, SqlTypeAlias.Integer)
                .Add((SqlType)Miberia.BQ.Sql.Ast.BQType.Bigdecimal, SqlTypeAlias.Number)
                .Add((SqlType)Miberia.BQ.Sql.Ast.BQType.Bignumeric, SqlTypeAlias.Number)
                .Add((SqlType)Miberia.BQ.Sql.Ast.BQType.Bytes, SqlTypeAlias.Binary)
                .Add(SqlType.String, SqlTypeAlias.String)
                .Add(SqlType.Numeric, SqlTypeAlias.Numeric)
                .Add(SqlType.Decimal, SqlTypeAlias.Decimal);
    }
}
