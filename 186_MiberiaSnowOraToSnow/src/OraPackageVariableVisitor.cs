/*
 * Marks the current package as stateful for any variable declaration inside a package, relying
 * only on the inherited check.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraPackageVariableVisitor : OraStatefulPackageVisitor<OraPlVariableDeclaration>
{
}
