/*
 * Maps the T12 ST_Geometry type to the target GEOMETRY type. TypesToReplace names that single
 * source type, and GetReturnType reports Geometry. CreateType builds a simple GEOMETRY data type.
 */
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Miberia.Snow.AnsiToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to create a TypeReplaceDelegate to convert the T12 ST_Geometry type to SnowFlake Geometry.
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdStGeometryTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // The T12 type constant is cast to SqlType so it fits the shared list of
                // replaceable types.
                yield return (SqlType)Miberia.T12Data.Sql.Ast.TdType.STGeometry;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            return SqlType.Geometry;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // The size is passed as null, so any size on the source type is dropped.
            return Sql.SimpleDataType((SqlTypeAliasKeyword)SqlTypeAlias.Geometry, null);
        }
    }
}
