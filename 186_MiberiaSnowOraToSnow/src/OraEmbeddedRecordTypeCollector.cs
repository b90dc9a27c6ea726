/*
 * Collects every record type definition under "EmbeddedRecordTypes" through the shared type
 * collector base. It has no extra filter.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraEmbeddedRecordTypeCollector : OraBaseTypeCollector<OraPlRecordTypeDefinition>
    {
        protected override string Key => "EmbeddedRecordTypes";
    }
}
