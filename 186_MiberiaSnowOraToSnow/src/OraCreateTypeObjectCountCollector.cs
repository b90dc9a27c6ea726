/*
 * Uses the same node type as the object-body collector but the key TypeObjectCount, so one object
 * type definition can feed both keys.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTypeObjectCountCollector : OraBaseTypeCollector<OraCreateTypeObjectDefinition>
    {
        protected override string Key 
            => "TypeObjectCount";
    }
}
