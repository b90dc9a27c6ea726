/*
 * Exported through MEF into nine conversion pipelines, this delegate uses its base class to tag
 * each SqlCreateIndex node with one fixed issue. Before the node is replaced, it runs an optional
 * missing-dependency check on it.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow.CreateIndex;

[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class SqlCreateIndexReplacer : BaseCommentOutEwiReplacer<SqlCreateIndex, ToSnowContext>
{
    /// <summary>
    /// Null when no MissingDependenciesHelper export exists, because the import allows a default
    /// value.
    /// </summary>
    private readonly MissingDependenciesHelper missingDependenciesHelper;

    [ImportingConstructor]
    public SqlCreateIndexReplacer(
        [Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper)
    {
        this.missingDependenciesHelper = missingDependenciesHelper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override IssueName IssueToApply(SqlCreateIndex node, ToSnowContext ctx)
    {
        // Every node gets the same issue, whatever its content or the context.
        return IssueName.CreateIndexNotSupportedInSnowflake;
    }

    protected override void BeforeNodeReplaced(ref SqlCreateIndex result, ToSnowContext ctx)
    {
        // The null-conditional call skips the check when no helper was composed.
        missingDependenciesHelper?.CheckForMissingDependencies(result, ctx);
    }
}
