using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacer for T12 LOCKING query statement.
/// It manages unwrapping the LOCKING clause from the query statement.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdLockingQueryReplacer
    : TdSingleReplaceAstDelegate<TdLockingQuery, ISqlStatement, T12ToSnowReplacerContext>
{
    public override Miberia.Snow.Common.PriorityLevel SCPriority => Common.PriorityLevel.High;

    protected override ISqlStatement NewNode(TdLockingQuery node, T12ToSnowReplacerContext ctx)
    {
        ISqlStatement result = node;
        if (ctx.IsInsideProcedureOrEmbeddedProcedure() && !ctx.ShouldMigrateToSnowScript)
        {
            // we need to unwrap the LOCKING clause
            var query = node.Query;
            if (query.HasValue)
            {
                result = query.Value;
            }
        }

        return result;
    }
}
