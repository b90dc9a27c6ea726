/*
 * Maps Teradata JSON to the Snowflake VARIANT type, and is exported under the "T12->SqlSnow"
 * contract.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdJsonTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get { yield return SqlType.Json; }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
            => SqlType.VARIANT;

        /// <summary>
        /// Any JSON size or character-set details in the source type are dropped.
        /// </summary>
        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
            => Sql.VariantType();
    }
}
