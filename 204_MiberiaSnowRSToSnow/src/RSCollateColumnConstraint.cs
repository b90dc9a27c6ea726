/*
 * Exported through MEF as the ICollateColumnConstraint implementation, naming RSCollateAttribute's
 * full type name and falling back to the simple name when FullName is null.
 */
using System.ComponentModel.Composition;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow;

[Export(typeof(ICollateColumnConstraint))]
public class RSCollateColumnConstraint : ICollateColumnConstraint
{
    public string ConstraintTypeName => typeof(RSCollateAttribute).FullName ?? "RSCollateAttribute";
}
