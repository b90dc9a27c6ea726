/*
 * Replaces TIME with TIME of the same size and adds an EWI before the new type when the source
 * declared a time zone clause. CreateType finds the source time either directly or inside a
 * date-time wrapper.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using static Miberia.Snow.AnsiToSnow.ITypeReplaceDelegate;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to create a TypeReplaceDelegate to convert the TIME type.
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdTimeTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Time;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            return SqlType.Time;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // The new node is built first so the warning can be attached to it.
            var snTime = Sql.Time(size, null);
            // The source may arrive as a date-time wrapper holding the time, or as a bare SqlTime;
            // any other type leaves sqlTime null and adds no warning.
            var sqlTime = type is SqlDateTimeType dt ? dt.DateTime as SqlTime : type as SqlTime;
            if (sqlTime is not null)
            {
                // A value present in either direction, with or without time zone, triggers the
                // warning.
                if (sqlTime.WithWithoutTimeZone.HasValue)
                {
                    AddEwi(snTime, ctx, IssueName.SnowTimeDoesNotSupportTimeZone, CommentPos.Before);
                }
            }
            // The new time is wrapped as a date-time data type, whether or not a warning was
            // added.
            return Sql.DateTimeType(snTime);
        }
    }
}
