/*
 * Folds four timestamp variants into a plain TIMESTAMP of the source size. All of them report
 * Timestamp as their return type. Three variants also get a timestamp decoration tied to the
 * current item instance, so the converted node still carries their origin.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.AnsiToSnow.ITypeReplaceDelegate;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to create a TypeReplaceDelegate to convert the TIMESTAMP type (TIMESTAMP, TIMESTAMP WITH TIME ZONE, TIMESTAMP WITH LOCAL TIME ZONE).
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdTimestampTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // Each of these four source types is routed to this replacer.
                yield return SqlType.Timestamp;
                yield return SqlType.Timestamptz;
                yield return SqlType.Timestamp_LTZ;
                yield return SqlType.TimestampNs;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            return SqlType.Timestamp;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            var timestamp = Sql.Timestamp(size, null);
            // Only the time-zone and nanosecond variants are decorated; plain Timestamp matches no
            // case and passes through unmarked.
            switch (type.Value)
            {
                case SqlType.Timestamp_LTZ:
                case SqlType.Timestamptz:
                case SqlType.TimestampNs:
                    // The decoration goes on the new timestamp node, using ctx.ItemInstance.
                    Decorations.SetDecorationTimestamp(timestamp, ctx.ItemInstance);
                    break;
            }
            // Every variant is returned in the same date-time wrapper with the size kept.
            return Sql.DateTimeType(timestamp);
        }
    }
}
