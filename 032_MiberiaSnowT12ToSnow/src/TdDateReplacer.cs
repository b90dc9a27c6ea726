/*
 * Maps DATE to a date-time type node that wraps a DATE keyword, and reports DATE as the resolved
 * type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdDateReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get { yield return SqlType.Date; }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            return SqlType.Date;
        }

        /// <summary>
        /// Size is ignored, so the output type never carries a precision or length.
        /// </summary>
        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            return Sql.DateTimeType(Sql.Date());
        }
    }
}
