/*
 * Hands every top-level set operation back unchanged through the top-level query delegate,
 * returning true, so UNION-style queries pass the T12->SqlSnow conversion with their original
 * node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.TdToSnow
{
    /// <summary>
    /// Keeps top-level set operations unchanged.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSetOperationReplacer : TdBaseTopLevelQueryAstDelegate<SqlSetOperation, SqlSetOperation>
    {
        protected override bool ReplaceTopLevel(SqlSetOperation node, T12ToSnowReplacerContext ctx, out SqlSetOperation result)
        {
            result = node;
            return true;
        }
    }
}
