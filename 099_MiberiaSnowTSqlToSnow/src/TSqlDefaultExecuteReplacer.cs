/*
 * Runs over SQL EXECUTE nodes during T-SQL to Snowflake conversion, under both the 'Sy->Snow' and
 * 'TSql->Snow' keys, and returns each node unchanged. Its only effect is to pass the node and the
 * context to the missing-dependency check when a helper was imported.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Checks 'SqlExecute' nodes of a T-SQL script for missing dependencies.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDefaultExecuteReplacer : TSqlSingleReplaceAstDelegate<Miberia.AnsiSql.AST.SqlExecute, Miberia.AnsiSql.AST.SqlExecute, TSqlToSnowContext>
{
    /// <summary>
    /// May be null, because the constructor import allows a default; NewNode then skips the
    /// dependency check.
    /// </summary>
    private readonly MissingDependenciesHelper MissingDependenciesHelper;

    public override PriorityLevel SCPriority => (PriorityLevel)(-100);

    [ImportingConstructor]
    public TSqlDefaultExecuteReplacer([Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper)
    {
        MissingDependenciesHelper = missingDependenciesHelper;
    }

    /// <summary>
    /// The node is returned as it came in, whether or not the check ran.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlExecute NewNode(Miberia.AnsiSql.AST.SqlExecute node, TSqlToSnowContext ctx)
    {
        var replaced = node;
        if (MissingDependenciesHelper is not null)
            MissingDependenciesHelper.CheckForMissingDependencies(replaced, ctx);

        return replaced;
    }
}
