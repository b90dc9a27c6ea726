/*
 * Oracle-to-Snowflake variant of the XMLTABLE replacer; it runs the base replacement only on table
 * factors that XmlTableCommaSplitIdiom does not match.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSqlXmlTableFactorReplacer : SqlXmlTableFactorReplacer
    {
        protected override bool IsApplicable(SqlXmlTableFactor node, ToSnowContext ctx)
        {
            return !XmlTableCommaSplitIdiom.TryGetParts(node, out _, out _);
        }
    }
}
