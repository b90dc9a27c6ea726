/*
 * Names the SubtypeTypeBodies key for the inherited type collector on subtype definitions; every
 * other behavior comes from OraBaseTypeCollector.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTypeSubtypeBodyCollector : OraBaseTypeCollector<OraCreateTypeSubtypeDefinition>
    {
        protected override string Key
            => "SubtypeTypeBodies";
    }
}
