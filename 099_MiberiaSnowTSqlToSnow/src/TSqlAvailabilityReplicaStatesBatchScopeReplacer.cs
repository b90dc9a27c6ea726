#nullable disable
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// For batches migrated to Snowflake Scripting that need no anonymous block, checks the
/// batch for missing dependencies and, once its children have been visited, stops binding
/// the remaining batch statements as scripting variables.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAvailabilityReplicaStatesBatchScopeReplacer :
    TSqlSingleReplaceAstDelegate<TSqlsBatch, TSqlsBatch, TSqlToSnowContext>
{
    private readonly MissingDependenciesHelper missingDependenciesHelper;
    private readonly Utils.IDefaultConstraintHelper defaultConstraintHelper;

    [ImportingConstructor]
    public TSqlAvailabilityReplicaStatesBatchScopeReplacer(
        [Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper,
        [Import(AllowDefault = true)] Utils.IDefaultConstraintHelper defaultConstraintHelper = null)
    {
        this.missingDependenciesHelper = missingDependenciesHelper;
        this.defaultConstraintHelper = defaultConstraintHelper;
    }

    /// <summary>
    /// Runs at the lowest priority. The batch node itself changes only through the default-constraint helper.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    public override bool AutoPreserveComments => false;

    protected override bool IsApplicable(TSqlsBatch node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript)
        {
            return false;
        }

        // Batches that need an anonymous block are left to other handling.
        return !Decorations.IsAnonymousBlockNeeded(node, context.ItemInstance);
    }

    protected override void AfterChildren(TSqlsBatch node, TSqlToSnowContext ctx)
    {
        // Cleared only after the children have been rewritten, so the statements inside this batch
        // are converted with the setting that was already in effect.
        ctx.BindRemainingBatchAsScriptingVariables = false;
    }

    protected override TSqlsBatch NewNode(TSqlsBatch node, TSqlToSnowContext ctx)
    {
        // The helper is an optional import and may be null. The node is returned unchanged unless
        // the default-constraint helper rewrote a CREATE TABLE of the batch or added its masking
        // policy ALTERs.
        missingDependenciesHelper?.CheckForMissingDependencies(node, ctx);
        var statements = defaultConstraintHelper?.HasToChangeCreateTable(node.Statements, ctx);
        return statements is null || statements.SequenceEqual(node.Statements, ReferenceEqualityComparer.Instance)
            ? node
            : node.Copy(statements: statements, trackerTokenSource: ctx);
    }
}
