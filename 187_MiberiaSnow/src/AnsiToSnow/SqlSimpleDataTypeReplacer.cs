/*
 * Maps simple source SQL types to target type aliases through a fixed table and caps oversized
 * binary types. The Mappings override supplies the alias for each source type to the base
 * TypeReplaceDelegate. CreateTypeSize only steps in for BinaryVarying and BinaryType when their
 * precision exceeds the cap, and otherwise defers to the base size logic. Several source types
 * share one alias, for example Clob, Text and Record all become Varchar.
 */
namespace Miberia.Snow.AnsiToSnow
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;


    [Export(typeof(ITypeReplaceDelegate))]
    public class SqlSimpleDataTypeReplacer : TypeReplaceDelegate
    {
        /// <summary>
        /// The same value serves as the threshold and as the replacement precision.
        /// </summary>
        private const int MaxBinaryTypePrecision = 8_388_608;

        protected override SqlDataTypeSize? CreateTypeSize(IType type, ToSnowContext context)
        {
            var sqlType = type.Value;
            // Only the two binary types are capped, so a large Varchar size goes to the base
            // unchanged. For example, BinaryVarying(10000000) becomes precision 8388608, while
            // BinaryVarying(100) falls through to the base.
            if (sqlType is SqlType.BinaryVarying or SqlType.BinaryType
                && IsUnsupportedSize(type.GetSize()))
            {
                return Sql.DataTypeSize(Sql.LiteralPrecision(MaxBinaryTypePrecision));
            }

            return base.CreateTypeSize(type, context);
        }

        private static bool IsUnsupportedSize(ITypeSize? size)
        {
            // A type with no size is never capped.
            if (size is null)
            {
                return false;
            }

            // The test is strictly greater than, so a precision of exactly 8388608 is kept as it
            // is.
            return size.Precision > MaxBinaryTypePrecision;
        }

        /// <summary>
        /// Adding a key twice with a different alias would make ImmutableDictionary.Add throw when
        /// the table is built. Binary and BinaryType are separate keys that share the Binary alias.
        /// </summary>
        protected override IDictionary<SqlType, SqlTypeAlias> Mappings { get; } =
            System.Collections.Immutable.ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
                .Add(SqlType.Bigint, SqlTypeAlias.Bigint)
                .Add(SqlType.Binary, SqlTypeAlias.Binary)
                .Add(SqlType.BinaryLargeObject, SqlTypeAlias.Binary)
                .Add(SqlType.Bit, SqlTypeAlias.Boolean)
                .Add(SqlType.Blob, SqlTypeAlias.Binary)
                .Add(SqlType.Bool, SqlTypeAlias.Boolean)
                .Add(SqlType.Boolean, SqlTypeAlias.Boolean)
                .Add(SqlType.Byteint, SqlTypeAlias.Byteint)
                .Add(SqlType.Char, SqlTypeAlias.Char)
                .Add(SqlType.Character, SqlTypeAlias.Character)
                .Add(SqlType.CharacterVarying, SqlTypeAlias.Varchar)
                .Add(SqlType.Clob, SqlTypeAlias.Varchar)
                .Add(SqlType.Date, SqlTypeAlias.Date)
                .Add(SqlType.Datetime, SqlTypeAlias.Timestamp)
                .Add(SqlType.DateTimeOffset, SqlTypeAlias.Varchar)
                .Add(SqlType.Dec, SqlTypeAlias.Dec)
                .Add(SqlType.Double, SqlTypeAlias.Double)
                .Add(SqlType.FloatType, SqlTypeAlias.Real)
                .Add(SqlType.Float, SqlTypeAlias.Float)
                .Add(SqlType.Float4, SqlTypeAlias.Float4)
                .Add(SqlType.Float8, SqlTypeAlias.Float8)
                .Add(SqlType.Geography, SqlTypeAlias.Geography)
                .Add(SqlType.Geometry, SqlTypeAlias.Geometry)
                .Add(SqlType.Int, SqlTypeAlias.Int)
                .Add(SqlType.IntType, SqlTypeAlias.Integer)
                .Add(SqlType.Integer, SqlTypeAlias.Integer)
                .Add(SqlType.NChar, SqlTypeAlias.NChar)
                .Add(SqlType.NClob, SqlTypeAlias.Varchar)
                .Add(SqlType.Record, SqlTypeAlias.Varchar)
                .Add(SqlType.NationalCharacter, SqlTypeAlias.NChar)
                .Add(SqlType.NationalCharacterVarying, SqlTypeAlias.Varchar)
                .Add(SqlType.NCharVarying, SqlTypeAlias.Varchar)
                .Add(SqlType.Real, SqlTypeAlias.Real)
                .Add(SqlType.Smallint, SqlTypeAlias.Smallint)
                .Add(SqlType.Text, SqlTypeAlias.Varchar)
                .Add(SqlType.Time, SqlTypeAlias.Time)
                .Add(SqlType.TimeWithoutTimeZone, SqlTypeAlias.Time)
                .Add(SqlType.Tinyint, SqlTypeAlias.Tinyint)
                .Add(SqlType.BinaryVarying, SqlTypeAlias.Varbinary)
                .Add(SqlType.BinaryType, SqlTypeAlias.Binary)
                .Add(SqlType.Varchar, SqlTypeAlias.Varchar);
    }
}
