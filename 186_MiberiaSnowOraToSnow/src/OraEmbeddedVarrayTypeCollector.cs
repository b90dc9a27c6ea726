/*
 * Collects collection type definitions under "EmbeddedVarrayTypes" through the shared type
 * collector base. It accepts only those whose definition start is the second alternative, with no
 * INDEX BY check.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraEmbeddedVarrayTypeCollector : OraBaseTypeCollector<OraPlCollectionTypeDefinition>
    {
        protected override string Key => "EmbeddedVarrayTypes";

        protected override bool IsApplicable(OraPlCollectionTypeDefinition node, OraPreConversionAssessmentContext ctx)
        {
            return node.DefinitionValue.DefinitionStart.HasValue2;
        }
    }
}
