/*
 * Maps Teradata BYTE and VARBYTE to Snowflake binary, and is exported under the "T12->SqlSnow"
 * contract alongside the other type replacers.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using SnowFlakeAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converts Teradata byte types to Snowflake BINARY.
    /// <code>
    /// Teradata                       Snowflake
    /// ---------------------------    --------
    /// BYTE(n)                        BINARY
    /// VARBYTE(n)                     BINARY
    /// </code>
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdByteTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // The cast lets a Teradata-specific TdType member be listed among plain SqlType
                // values.
                yield return (SqlType)Miberia.T12Data.Sql.Ast.TdType.Byte
                    ;
                yield return SqlType.Varbyte;
            }
        }

        /// <summary>
        /// The resolved type is reported as BYTEA, while CreateType builds a Snowflake binary node.
        /// </summary>
        protected override SqlType GetReturnType(IType type, ToSnowContext context)
            => SqlType.Bytea;

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // The incoming size is not passed on, so any length n from BYTE(n) or VARBYTE(n) is
            // absent from the result.
            SnowFlakeAst.SfBinaryType dataType = Sf.BinaryType();
            return dataType;
        }
    }
}
