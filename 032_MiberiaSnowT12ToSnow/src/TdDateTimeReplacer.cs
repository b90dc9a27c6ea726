/*
 * Replaces standalone SqlDateTime nodes by running them through the Teradata data type mapper and
 * keeping the date-time part of the mapped type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDateTimeReplacer : SingleReplaceAstDelegate<SqlDateTime, SqlDateTime, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so it is null when no mapper is exported under
        /// "T12-&gt;SqlSnow".
        /// </summary>
        private readonly ISqlDataTypeMapper DataTypeMapper;

        [ImportingConstructor]
        public TdDateTimeReplacer(
            [Import("T12->SqlSnow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
        {
            DataTypeMapper = dataTypeMapper;
        }

        /// <summary>
        /// Date-time nodes whose direct parent is a SqlDataType are left untouched here.
        /// </summary>
        protected override bool IsApplicable(SqlDateTime node, T12ToSnowReplacerContext context)
            => context.Parent is not SqlDataType;

        /// <summary>
        /// If the mapper returns anything other than a SqlDateTimeType, the as-cast yields null and
        /// so does the new node.
        /// </summary>
        protected override SqlDateTime NewNode(SqlDateTime node, T12ToSnowReplacerContext ctx)
            => (DataTypeMapper.Transform(node, ctx, false) as SqlDateTimeType)?.DateTime;
    }
}
