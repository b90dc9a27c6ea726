/*
 * Registers a type replacement that turns the RS TABLE type into a Snowflake VARIANT.
 * CreateTypeSize returns null, so the replacement carries no size.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow.DataTypes
{
    [Export("RS->Snow", typeof(ITypeReplaceDelegate))]
    public class RSToVariantReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // TABLE is the only type yielded, so it is the only type that reaches CreateType.
                yield return SqlType.Table;
            }
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            return Sql.VariantType();
        }

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            return null;
        }
    }
}
