/*
 * Replaces a two-argument CONVERT whose target names the xml type with the XML parse expression
 * that TSqlXmlValueEmit.ParseXml builds from the value argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConvertToXmlReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object[] GetSelectionKeys() => new object[] { "CONVERT", "[CONVERT]" };

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Calls with a third argument are not matched, and the value must be non-null because
            // NewNode passes it straight to ParseXml.
            return node.ArgumentList.Arguments.Count == 2 &&
                TSqlXmlConvertTarget.NamesXmlType(node.ArgumentList) &&
                node.ArgumentList.Arguments[1].GetExpr() != null;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            return TSqlXmlValueEmit.ParseXml(node.ArgumentList.Arguments[1].GetExpr());
        }
    }
}
