namespace Miberia.Snow.RSToSnow;

using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using Miberia.Pg.Sql.Ast;

/// <summary>
/// Appends a BEGIN statement after each DDL statement when transaction control statements are present.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSDddlInProcedureReplacer : MultiReplaceAstDelegate<RSStat, RSStat, RSToSnowContext>
{
    private static RSEmit RS => RSEmit.Instance;

    protected override bool IsApplicable(RSStat node, RSToSnowContext context)
    {
        // Only in scripts that contain at least one transaction control statement, and only for
        // DDL statements.
        return context.TransactionControlStatCount > 0
            && node.Stat is SqlDataDefinitionLanguage;
    }

    protected override RSStat[] NewNodes(RSStat node, RSToSnowContext ctx)
    {
        // BEGIN TRANSACTION is emitted as a statement of its own, as the TRUNCATE replacer does.
        var begin = RS.Stat(Sql.BeginTransaction(BeginStartKeywords.Begin),
            semicolon: true);

        // The order matters: the DDL stays first and BEGIN follows it.
        var newNodes = new List<RSStat>() { node, begin };

        return newNodes.ToArray();
    }
}
