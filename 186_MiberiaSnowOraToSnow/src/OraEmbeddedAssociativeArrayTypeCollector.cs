/*
 * Names the EmbeddedAssociativeArrayTypes key for the inherited type collector on
 * associative-array INDEX BY clauses; no filter is overridden.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraEmbeddedAssociativeArrayTypeCollector : OraBaseTypeCollector<OraPlAssociateArrayIndexByClause>
    {

        protected override string Key
            => "EmbeddedAssociativeArrayTypes";
    }
}
