/*
 * Collects function calls in views whose name is in OracleXmlFunctions.XmlFunctions, under
 * "XMLFunctionInViews". It uses the same function-expression collector base as the composite OLAP
 * collector.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Functions;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewXmlFunctionsCollector : OraViewSqlExprCollector<SqlFunctionExpr>
    {
        protected override string Key => "XMLFunctionInViews";

        protected override bool IsApplicable(SqlFunctionExpr node)
        {
            // Only the function's name is checked, so any call whose name is in the list matches.
            return OracleXmlFunctions.XmlFunctions.Contains(node.GetFunctionName(NameFormat.Normal));
        }
    }
}
