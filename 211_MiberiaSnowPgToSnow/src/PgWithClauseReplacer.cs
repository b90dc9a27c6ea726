using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Removes all PgWithClause nodes
    /// container for a set of storage parameter
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]

    public class PgWithClauseReplacer : BaseRemoveNodeReplacer<PgWithClause, PgToSnowContext>
    {
    }
}
