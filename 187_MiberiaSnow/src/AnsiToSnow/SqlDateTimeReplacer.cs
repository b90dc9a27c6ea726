/*
 * Replaces datetime-family types through a fixed lookup table. TypesToReplace exposes the table's
 * keys, and CreateType calls the factory mapped to the source type with the size, then wraps the
 * result in a datetime data type.
 */
namespace Miberia.Snow.AnsiToSnow
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;

    using static Miberia.Snow.AnsiToSnow.TypeReplaceDelegate;

    [Export(typeof(ITypeReplaceDelegate))]
    public class SqlDateTimeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace => this.Mappings.Keys;

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // Only keys listed by TypesToReplace are expected here, and any other value makes the
            // indexer throw.
            var datetime = this.Mappings[type.Value](size);

            return Sql.DateTimeType(datetime);
        }

        /// <summary>
        /// Only Timestamptz and Timestamp pass the size along, and the other two entries ignore it.
        /// </summary>
        private IDictionary<SqlType, Func<SqlDataTypeSize, SqlDateTime>> Mappings { get; } =
            System.Collections.Immutable.ImmutableDictionary.Create<SqlType, Func<SqlDataTypeSize, SqlDateTime>>()
                .Add(SqlType.Timestamptz, size => Sf.TimestampTZ(size))
                .Add(SqlType.Timestamp_LTZ, _ => Sql.TimestampNTZ())
                .Add(SqlType.Date, _ => Sql.DateTimeDataType())
                .Add(SqlType.Timestamp, size => Sql.Timestamp(size));
    }
}
