/*
 * Replaces user-defined data types with the variant type during translation. It is exported under
 * the "BQ->Snow" contract as a type replacer.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("BQ->Snow", typeof(ITypeReplaceDelegate))]
    public class BQToVariantReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // User-defined is the only type listed, so only that type is handed to CreateType.
                yield return SqlType.UserDefined;
            }
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            return Sql.VariantType();
        }

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            // The replacement type is built without a size.
            return null;
        }
    }


}
