using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
/// <summary>
/// Defines the contract for a context used to detect inventory usages.
/// </summary>
public interface ICollectorContext : IContext, ISearchContext, IExtensibleAstDelegateContext, ICompositeAwareContext
{
    /// <summary>
    /// Gets the storage for the inventory usages.
    /// </summary>
    IInventoryStorage<NotebookCellsInventoryItem> NotebookCellsInventoryStorage { get; }

    /// <summary>
    /// Session id generated for this execution.
    /// </summary>
    string SessionId { get; }

    /// <summary>
    /// Gets the current execution id.
    /// </summary>
    public string ExecutionId { get; }

    /// <summary>
    /// Gets the current version deployed for the snow convert core.
    /// </summary>
    public string SnowConvertCoreVersion { get; }

    /// <summary>
    /// Gets or sets the code sizings for the current executions.
    /// The purpose of this value is to be a support value to lines of codes
    /// </summary>
    public ISizingStats AuxSizingStat { get; set; }

    /// <summary>
    /// Resets the auxSizingStat to the default value
    /// </summary>
    public void ResetAuxSizingStat();
}
