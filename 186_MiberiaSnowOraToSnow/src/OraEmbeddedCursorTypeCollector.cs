/*
 * Names the EmbeddedCursorTypes key for the inherited type collector on REF CURSOR type
 * definitions; no filter is overridden.
 */
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraEmbeddedCursorTypeCollector : OraBaseTypeCollector<OraPlRefCursorTypeDefinition>
    {
        protected override string Key
            => "EmbeddedCursorTypes";
    }
}
