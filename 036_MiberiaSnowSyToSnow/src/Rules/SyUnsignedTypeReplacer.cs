/*
 * Drops the unsigned marker from a data type by putting the wrapped type in its place.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyUnsignedTypeReplacer : SingleReplaceAstDelegate<SqlUnsignedDataType, SqlDataType, SyToSnowContext >
    {
        /// <summary>
        /// The unsigned wrapper node is discarded.
        /// </summary>
        protected override SqlDataType NewNode(SqlUnsignedDataType node, SyToSnowContext ctx) => node.DataType;
    }
}
