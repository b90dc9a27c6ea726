/*
 * Maps VARIANT and AnyData types to Snowflake VARIANT by listing them in TypesToReplace for the
 * TypeReplaceDelegate base class. CreateType ignores its inputs and always emits VARIANT.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(ITypeReplaceDelegate))]
    public class OraToVariantReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.VARIANT;
                yield return (SqlType)Miberia.Ora.Sql.Ast.OraType.AnyData;
            }
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            return Sql.VariantType();
        }

        /// <summary>
        /// Returning null means no size is attached, so a sized source type still comes out as a
        /// bare VARIANT.
        /// </summary>
        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            return null;
        }
    }
}
