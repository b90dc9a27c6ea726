/*
 * Replaces an end-transaction statement, either the generic SqlEndTransaction or the T12 TdET
 * form, with a Snowflake COMMIT. Other SqlTransaction kinds are not applicable here.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdEndTransactionReplacer
    : TdSingleReplaceAstDelegate<SqlTransaction, SfCommit, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlTransaction node, T12ToSnowReplacerContext context)
    {
        return node is SqlEndTransaction or TdET;
    }

    protected override SfCommit NewNode(SqlTransaction node, T12ToSnowReplacerContext ctx)
    {
        return Sf.Commit();
    }
}
