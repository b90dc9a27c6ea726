/*
 * Registers the inherited scope-assessment visitor for package bodies; the class adds no members,
 * so all of its behavior comes from OraBaseScopeAssessmentVisitor.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreatePackageScopeVisitor : OraBaseScopeAssessmentVisitor<OraCreatePackageBody>
    {
    }
}
