/*
 * Counts CREATE TYPE statements whose definition is a predefined type other than Table under
 * TypeAliasCount; the array collector counts the Table case, so no type matches both the alias and
 * the array test.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlCreateAliasTypeUdtCountCollector : BaseAssessmentCollector<SqlCreateType, PreConversionAssessmentContext>
    {
        protected override string Key => "TypeAliasCount";

        protected override bool IsApplicable(SqlCreateType node, PreConversionAssessmentContext ctx)
        {
            if (node.CreateTypeBody.Value is not SqlCreateTypeBody body)
            {
                return false;
            }
            if (body.TypeDefinition.Value.DefinitionBody is SqlCreateTypePredefinedDefinition body2)
            {
                return body2.Type.Value != SqlType.Table;
            }
            return false;
        }
    }
}
