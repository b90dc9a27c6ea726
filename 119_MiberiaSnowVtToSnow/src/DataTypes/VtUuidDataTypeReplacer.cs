/*
 * Replaces the Vertica UUID type with a Snowflake VARCHAR of fixed length, so every UUID column or
 * cast ends up as the same string type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow.DataTypes
{
    [Export("Vt->Snow", typeof(ITypeReplaceDelegate))]
    public class VtUuidDataTypeReplacer : TypeReplaceDelegate
    {
        private const int VarcharPrecision = 36;

        /// <summary>
        /// The Vertica enum value is cast to SqlType so that the base class can match it with
        /// ordinary SQL types.
        /// </summary>
        public override IEnumerable<SqlType> TypesToReplace
        {
            get { yield return (SqlType)Miberia.Vt.Sql.Ast.VtType.Uuid; }
        }

        /// <summary>
        /// Ignores the incoming type, size and context. Each call builds the same
        /// VARCHAR(VarcharPrecision) node.
        /// </summary>
        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            return Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                Sql.DataTypeSize(
                    Sql.LiteralPrecision(VarcharPrecision)));
        }
    }
}
