/*
 * Registers the inherited scope-assessment visitor for PL procedure definitions; the class adds no
 * members of its own.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraProcedureDefinitionScopeVisitor : OraBaseScopeAssessmentVisitor<OraPlProcedureDefinition>
    {
    }
}
