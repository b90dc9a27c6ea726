/*
 * Counts CREATE TYPE statements whose definition is the predefined Table type under
 * TypeArrayCount, the exact complement of the alias collector's test within predefined
 * definitions.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlCreateArrayTypeUdtCountCollector : BaseAssessmentCollector<SqlCreateType, PreConversionAssessmentContext>
    {
        protected override string Key => "TypeArrayCount";

        protected override bool IsApplicable(SqlCreateType node, PreConversionAssessmentContext ctx)
        {
            // Bodies that are not SqlCreateTypeBody, and definitions that are not predefined, such
            // as element lists, are not counted.
            if (node.CreateTypeBody.Value is not SqlCreateTypeBody body)
            {
                return false;
            }
            if (body.TypeDefinition.Value.DefinitionBody is SqlCreateTypePredefinedDefinition body2)
            {
                return body2.Type.Value == SqlType.Table;
            }
            return false;
        }
    }
}
