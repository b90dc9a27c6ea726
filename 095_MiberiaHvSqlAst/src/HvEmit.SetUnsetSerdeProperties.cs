/*
 * Builds a set-or-unset SERDEPROPERTIES node from the keyword made by SetUnsetKeyword, the dialect
 * SERDEPROPERTIES keyword and a parenthesized expression holding the properties.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSetUnsetSerdeProperties SetUnsetSerdeProperties(HvSetUnsetKeyword setUnset, SqlParenthesizedExpr? properties = null, Comments comments = default)
        {
            HvSetUnsetKeyword setUnsetKeyword = setUnset;
            // Only SERDEPROPERTIES is created here, and only it receives the comments.
            HvKeyword serdePropertiesHiveKeyword = Instance.Keyword(Ast.Keyword.Serdeproperties, comments);
            SqlParenthesizedExpr propertiesSqlFieldsOptions = properties;
            // A null properties argument is replaced with SqlEmit.Instance.ParenthesizedExpr()
            // called with no arguments, so the node always holds a parenthesized part, as
            // WithSerdeProperties also ensures.
            if (properties == null)
            {
                propertiesSqlFieldsOptions = SqlEmit.Instance.ParenthesizedExpr();
            }
            return CreateSetUnsetSerdeProperties(setUnsetKeyword, serdePropertiesHiveKeyword, propertiesSqlFieldsOptions);
        }
        [ExcludeFromCodeCoverage]
        internal HvSetUnsetSerdeProperties CreateSetUnsetSerdeProperties
        (
            HvSetUnsetKeyword setUnset, HvKeyword serdeproperties, SqlParenthesizedExpr properties)
        {
            return new HvSetUnsetSerdeProperties
            (
                setUnset: setUnset, 
                serdeproperties: serdeproperties, 
                properties: properties
            );
        }
    }
}
