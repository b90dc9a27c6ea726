/*
 * Replaces every TIMESTAMP type with a timestamp-with-time-zone type and produces no size. Any
 * incoming type and size arguments are ignored.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.DataTypes
{
    [Export("BQ->Snow", typeof(ITypeReplaceDelegate))]
    public class BQTimestampReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Timestamp;
            }
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx) => Sql.DateTimeType(Sf.TimestampTZ(null));

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context) => null;
    }
}
