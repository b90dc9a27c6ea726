using Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using MiberiaCommon = Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Renders Oracle object/collection attribute types that have a fixed
    /// Snowflake form: ANYDATA and XMLTYPE become VARIANT.
    /// </summary>
    public static class OraNestedBuiltInTypeRenderer
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Renders the type, or returns null when it is not a recognized builtin
        /// (user-defined / declared-type references go through the resolver's
        /// other branches).
        /// </summary>
        public static SqlDataType TryRender(SqlUserDefinedType userDefinedType, OraToSnowContext ctx)
        {
            // XMLTYPE/ANYDATA map to Snowflake VARIANT.
            var customTypeKind = (OraCustomTypeUsageTransformationUtils.CustomTypeKind)
                MiberiaCommon.Decorations.GetDecorationCustomTypeKind(userDefinedType, ctx.ItemInstance);
            if (customTypeKind == OraCustomTypeUsageTransformationUtils.CustomTypeKind.ANYDATA
                || customTypeKind == OraCustomTypeUsageTransformationUtils.CustomTypeKind.XMLTYPE)
            {
                return Sql.VariantType();
            }

            // Null, not the input, signals "not a built-in", so the resolver can tell a rendered
            // type from an unrendered one.
            return null;
        }
    }
}
