/*
 * Hands T12 data type rewriting to an imported ISqlDataTypeMapper. IsApplicable asks the mapper
 * whether a node should change, and NewNode returns the mapper's transformed node. The mapper is
 * the only state, set once in the constructor.
 */
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Substitute the T12 specific datatypes with more suitable aliases when possible.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToOtherDataTypeReplacer : SingleReplaceAstDelegate<SqlDataType, SqlDataType, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// The mapper is imported under the same export name as this delegate and may be left at
        /// its default.
        /// </summary>
        private readonly ISqlDataTypeMapper DataTypeMapper;

        [ImportingConstructor]
        public TdToOtherDataTypeReplacer(
            [Import("T12->SqlSnow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
        {
            DataTypeMapper = dataTypeMapper;
        }

        protected override bool IsApplicable(SqlDataType node, T12ToSnowReplacerContext context)
        {
            // The same mapper decides applicability, so nodes it declines never reach NewNode.
            return DataTypeMapper.ShouldBeTransformed(node);
        }

        protected override SqlDataType NewNode(SqlDataType node, T12ToSnowReplacerContext ctx)
        {
            // The context and a literal false are passed straight through to the mapper.
            return DataTypeMapper.Transform(node, ctx, false);
        }
    }
}
