/*
 * Builds a reference to a named object with an optional OraArrobaDblink part. A null dblink
 * becomes an empty Option before the internal method calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraDataBaseLinkRef DataBaseLinkRef(SqlName name, OraArrobaDblink dblink = default)
            => CreateDataBaseLinkRef(name, Option.New(dblink));
        [ExcludeFromCodeCoverage]
        internal OraDataBaseLinkRef CreateDataBaseLinkRef(SqlName name, Option<OraArrobaDblink> dblink)
            => new OraDataBaseLinkRef(name, dblink);
    }
}
