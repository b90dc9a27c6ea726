/*
 * Names the ObjectTypeBodies key for the inherited type collector on object type definitions; no
 * filter is overridden here.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTypeObjectBodyCollector : OraBaseTypeCollector<OraCreateTypeObjectDefinition>
    {
        protected override string Key
            => "ObjectTypeBodies";
    }
}
