/*
 * Rewrites a BigQuery COMMIT for Snowflake. It is exported under "BQ->Snow" so composition can
 * find it. ReplaceTopLevel returns either the original node or a copy of it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof (IExtensibleAstDelegate))]
public class BQCommitReplacer
    : TopLevelUnitReplaceAstDelegate<SqlCommit, SqlCommit, BQToSnowContext>
{
    protected override bool ReplaceTopLevel(
        SqlCommit node,
        BQToSnowContext ctx,
        out SqlCommit result)
    {
        // The incoming node is the default result, so a COMMIT with no keyword, or with any other
        // kind, passes through unchanged. True is returned whether or not a copy was made.
        result = node;

        // Snowflake only needs a plain COMMIT, so the optional
        // WORK / TRANSACTION keyword is removed.
        if (node.WorkTransaction.Value?.Kind is Keyword.Work or Keyword.Transaction)
        {
            result = node.Copy(workTransaction: Option<SqlWorkTransactionKeyword>.Empty, null, ctx);
        }

        return true;
    }
}
