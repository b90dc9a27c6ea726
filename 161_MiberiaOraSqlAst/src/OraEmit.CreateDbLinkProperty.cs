/*
 * Builds a database-link property node that holds either a CONNECT TO clause or an authentication
 * clause. The choice passes unchanged through both methods to the constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraDbLinkProperty DbLinkProperty(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property)
            => CreateDbLinkProperty(property);
        [ExcludeFromCodeCoverage]
        internal OraDbLinkProperty CreateDbLinkProperty(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property)
            => new OraDbLinkProperty(property);
    }
}
