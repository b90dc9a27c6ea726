/*
 * Keeps UPPER function calls for the UppercaseInTables key of the inherited table-element
 * collector.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraUpperCollector : OraBaseTableElementCollector<SqlFunctionExpr>
    {
        private const string Upper = "UPPER";

        protected override string Key
            =>  "UppercaseInTables";

        /// <summary>
        /// The name test runs first and ignores case, so upper(x) and UPPER(x) both pass;
        /// base.IsApplicable must then also hold.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, OraPreConversionAssessmentContext ctx)
            => FunctionArgumentUtils.GetFunctionName(node, NameFormat.WithSchemaAndNoQuotes).Equals(Upper, System.StringComparison.OrdinalIgnoreCase)
            && base.IsApplicable(node, ctx);
    }
}
