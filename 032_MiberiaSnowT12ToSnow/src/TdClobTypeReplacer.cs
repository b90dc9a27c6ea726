/*
 * Handles CLOB only, and is exported under the "T12->SqlSnow" contract for the Teradata data type
 * mapper.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converts <see cref="SqlType.Clob"/> (Teradata <c>CLOB</c>) to Snowflake
    /// <c>VARCHAR</c> and raises an EWI on the converted type.
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdClobTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Clob;
            }
        }

        /// <summary>
        /// Later type checks on the converted expression see VARCHAR.
        /// </summary>
        protected override SqlType GetReturnType(IType type, ToSnowContext context)
            => SqlType.Varchar;

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // A null size gives a VARCHAR with no length, and the source CLOB length is dropped.
            var varcharType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), null);

            // The EWI is attached to the new type node itself, so it stays with the type wherever
            // that node is emitted.
            AddEwi(varcharType, ctx, Issue.CLOB_TYPE_NOT_SUPPORTED);

            return varcharType;
        }
    }
}
