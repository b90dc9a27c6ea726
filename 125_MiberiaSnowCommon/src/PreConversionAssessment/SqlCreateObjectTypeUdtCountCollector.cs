/*
 * Counts CREATE TYPE statements whose definition body is an element list under TypeObjectCount.
 * Bodies that are not SqlCreateTypeBody are skipped, and predefined definitions go to the alias or
 * array collectors instead.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlCreateObjectTypeUdtCountCollector : BaseAssessmentCollector<SqlCreateType, PreConversionAssessmentContext>
    {
        protected override string Key => "TypeObjectCount";

        protected override bool IsApplicable(SqlCreateType node, PreConversionAssessmentContext ctx)
        {
            if (node.CreateTypeBody.Value is not SqlCreateTypeBody body)
            {
                return false;
            }
            return body.TypeDefinition.Value.DefinitionBody is SqlCreateTypeElementList;
        }
    }
}
