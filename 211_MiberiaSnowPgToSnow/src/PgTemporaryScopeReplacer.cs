/*
 * Replaces a temporary-scope node that carries a keyword with a new one using the TEMPORARY
 * keyword, for Pg, GP and Nz conversions to Snow. Nodes without a keyword are left unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgTemporaryScopeReplacer : SingleReplaceAstDelegate<SqlTemporaryScope, SqlTemporaryScope, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlTemporaryScope node, ToSnowContext context) => node.Keyword.HasValue;

    protected override SqlTemporaryScope NewNode(SqlTemporaryScope node, ToSnowContext ctx) => Sql.TemporaryScope(TempOrTemporaryKeyword.Temporary);
}
