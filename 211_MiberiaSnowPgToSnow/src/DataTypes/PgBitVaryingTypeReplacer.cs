/*
 * Replaces bit varying column types with a Snow VARCHAR of the same size, for the GP, Nz, Pg and
 * RS to Snow conversions.
 */
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow.DataTypes
{
    /// <summary>
    /// PG bit varying data type replacer
    /// </summary>
    [Export("GP->Snow", typeof(ITypeReplaceDelegate))]
    [Export("Nz->Snow", typeof(ITypeReplaceDelegate))]
    [Export("Pg->Snow", typeof(ITypeReplaceDelegate))]
    [Export("RS->Snow", typeof(ITypeReplaceDelegate))]
    public class PgBitVaryingTypeReplacer : TypeReplaceDelegate
    {
        /// <summary>
        /// Both the VARBIT spelling and the BIT VARYING type are matched, so either form in the
        /// source yields the same output.
        /// </summary>
        public override IEnumerable<SqlType> TypesToReplace{get{
                yield return PgSql.VARBIT;
                yield return (SqlType)PgType.BitVarying;
        }}


        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // The source size object is passed straight through, so VARBIT(8) becomes VARCHAR(8);
            // the source type and context are not consulted.
            return Sql.CharacterVaryingType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), size);
        }
    }
}
