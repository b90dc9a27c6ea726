/*
 * Collects collection type definitions under "EmbeddedNestedTableTypes" through the shared type
 * collector base. It accepts only definitions whose start is the first alternative and that have
 * no INDEX BY clause.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraEmbeddedNestedTableTypeCollector : OraBaseTypeCollector<OraPlCollectionTypeDefinition>
    {
        protected override string Key => "EmbeddedNestedTableTypes";

        protected override bool IsApplicable(OraPlCollectionTypeDefinition node, OraPreConversionAssessmentContext ctx)
        {
            // 1. Not VARRAY
            if (node.DefinitionValue.DefinitionStart.HasValue1)
            {
                //2. Not INDEX BY
                return !node.IndexByClause.HasValue;
            }

            // Any other definition start is rejected here; the varray collector accepts the second
            // alternative instead.
            return false;
        }
    }
}
