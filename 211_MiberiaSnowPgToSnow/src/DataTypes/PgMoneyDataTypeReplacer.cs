/*
 * Maps the PostgreSQL MONEY type to the Snow number type for the GP, Nz, Pg and RS to Snow
 * conversions.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow.DataTypes
{
    /// <summary>
    /// PG money data type replacer
    /// </summary>
    [Export("GP->Snow", typeof(ITypeReplaceDelegate))]
    [Export("Nz->Snow", typeof(ITypeReplaceDelegate))]
    [Export("Pg->Snow", typeof(ITypeReplaceDelegate))]
    [Export("RS->Snow", typeof(ITypeReplaceDelegate))]
    public class PgMoneyDataTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // MONEY is the only type claimed, so any other type reaching this delegate is not
                // matched.
                yield return PgSql.MONEY;
            }
        }
        /// <summary>
        /// Size, source type and context are all ignored: every MONEY column becomes the one type
        /// built by NumberDataTypeUtilities.GetNumberDataType, whatever was declared.
        /// </summary>
        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            return NumberDataTypeUtilities.GetNumberDataType();
        }
    }
}
