/*
 * Plugs DataTypeCustomizationReplacer into the Oracle-to-Snowflake rewrite for simple data types,
 * at medium priority. Both the applicability test and the new node come from that replacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCustomizationSimpleDataTypeReplacer : OraSingleReplaceAstDelegate<SqlSimpleDataType, SqlSimpleDataType, OraToSnowContext>
    {
        private readonly DataTypeCustomizationReplacer TypeCustomizationReplacer;

        [ImportingConstructor]
        public OraCustomizationSimpleDataTypeReplacer([Import(AllowDefault = true)] DataTypeCustomizationReplacer typeCustomizationReplacer)
        {
            TypeCustomizationReplacer = typeCustomizationReplacer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlSimpleDataType node, OraToSnowContext context)
            => TypeCustomizationReplacer.IsApplicable(node, context);

        /// <summary>
        /// Returns the same node when the customization produces no new type, and in that case
        /// nothing is reported.
        /// </summary>
        protected override SqlSimpleDataType NewNode(SqlSimpleDataType node, OraToSnowContext ctx)
            => TypeCustomizationReplacer.NewNode(node, ctx);
    }
}
