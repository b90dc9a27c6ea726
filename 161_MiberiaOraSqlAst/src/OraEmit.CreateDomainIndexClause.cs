/*
 * Builds a domain index clause node from an index type name and three optional parts: a local
 * domain index clause, a parallel clause and ODCI parameters.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// Null optional arguments become empty Options through Option.New. The index type name is
        /// passed through as given, with no wrapping.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDomainIndexClause DomainIndexClause(SqlName indexTypeName, OraLocalDomainIndexClause localDomainIndexClause = default, OraParallelClause parallerlClause = default, OraODCIParameters oDCIParameters = default)
            => CreateDomainIndexClause(indexTypeName, Option.New(localDomainIndexClause), Option.New(parallerlClause), Option.New(oDCIParameters));
        [ExcludeFromCodeCoverage]
        internal OraDomainIndexClause CreateDomainIndexClause(SqlName indexTypeName, Option<OraLocalDomainIndexClause> localDomainIndexClause, Option<OraParallelClause> parallerlClause, Option<OraODCIParameters> oDCIParameters)
            => new OraDomainIndexClause(indexTypeName, localDomainIndexClause, parallerlClause, oDCIParameters);
    }
}
