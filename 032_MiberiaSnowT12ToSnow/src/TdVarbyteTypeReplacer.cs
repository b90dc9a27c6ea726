/*
 * Converts VARBYTE to BINARY. The source size is carried over unchanged.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using static Miberia.Snow.AnsiToSnow.ITypeReplaceDelegate;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to create a TypeReplaceDelegate to convert the VarBYTE type to SqlType.Binary in SnowFlake.
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdVarbyteTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Varbyte;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            // The reported type is Binary, matching the keyword built below.
            return SqlType.Binary;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // The size goes through as is, so VARBYTE(100) becomes BINARY(100), and a missing size
            // stays missing.
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Binary), size);
        }
    }
}
