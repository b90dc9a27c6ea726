/*
 * Builds a constraints-options node from a choice between an out-of-line column constraint and an
 * identifier-with-constraint sequence. The public and internal methods pass the choice straight to
 * the constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraConstraintsOptions ConstraintsOptions(Choice<OraColumnOutOfLineConstraint, OraIdentWithColumnConstraintSeq> constraints)
            => CreateConstraintsOptions(constraints);
        [ExcludeFromCodeCoverage]
        internal OraConstraintsOptions CreateConstraintsOptions(Choice<OraColumnOutOfLineConstraint, OraIdentWithColumnConstraintSeq> constraints)
            => new OraConstraintsOptions(constraints);
    }
}
