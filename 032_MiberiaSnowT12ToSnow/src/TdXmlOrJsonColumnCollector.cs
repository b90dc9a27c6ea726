/*
 * Counts data type nodes that are JSON or XML types, reporting them under
 * "ColumnsOfTypeXmlOrJson".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdXmlOrJsonColumnCollector : TdBaseTableElementCollector<SqlDataType>
    {
        protected override string Key => "ColumnsOfTypeXmlOrJson";

        protected override bool IsApplicable(SqlDataType node, TdPreConversionAssessmentContext ctx)
        {
            // The type test comes after the base check, so both must hold; every other SqlDataType
            // subtype is rejected.
            return base.IsApplicable(node, ctx) && (node is TdJsonType || node is TdXmlType);
        }
    }
}
