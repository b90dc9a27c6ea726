using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

public partial class CodeDeploymentOrchestrator
    : JobOrchestratorBase<
        CodeDeploymentOptions,
        CodeDeploymentResult,
        CodeDeploymentStateData
    >,
        ICodeDeploymentOrchestrator
{
    /// <summary>
    /// Key of a deployment layer: its order and the priority of the object type it holds.
    /// </summary>
    private readonly partial record struct DeploymentLayerKey
    {
        /// <summary>
        /// Only the priority half of the key is defined here; the layer order lives in the other
        /// part of this record struct.
        /// </summary>
        public int TypePriority
        {
            // Reads and writes the backing field directly, so equality and hashing of the key see
            // the same value that init stored.
            get => field;
            init => field = value;
        } = TypePriority;
    }

    /// <summary>
    /// An ETL package together with the database it is placed in and the binding it lacks.
    /// </summary>
    private sealed record EtlPackagePlacement(
        EtlDeploymentObject Etl,
        string Database,
        string MissingBinding
    );

    /// <summary>
    /// An object whose deployment is retried later, with the statements it holds back.
    /// </summary>
    private sealed record DeferredRetry(
        CodeDeploymentOptions.CodeDeploymentObject Object,
        string Definition,
        string ResolvedTarget,
        ObjectDeploymentResult Result,
        ForeignKeyDeferral.Split? HeldBackForeignKeys = null,
        SourceTriggerStateDeferral.Split? HeldBackTriggerStates = null
    )
    {
        /// <summary>
        /// True when either held-back split is present, meaning the retry must also deploy
        /// statements it kept out of the first attempt; false when both are null.
        /// </summary>
        public bool HoldsBackStatements => HeldBackForeignKeys is not null || HeldBackTriggerStates is not null;
    }

    /// <summary>
    /// The outcome of one deployment attempt and, when it is deferred, its retry.
    /// </summary>
    private readonly record struct ObjectAttempt(ObjectOutcome Outcome, DeferredRetry? Retry = null);

    /// <summary>
    /// Statements of a created object that are deployed once the object exists.
    /// </summary>
    private sealed record PendingAfterCreate(
        CodeDeploymentOptions.CodeDeploymentObject Object,
        ForeignKeyDeferral.Split ForeignKeys,
        SourceTriggerStateDeferral.Split TriggerStates,
        string SelectedDatabase,
        ObjectDeploymentResult Entry
    );

    /// <summary>
    /// The renames a dbt deployment applies and the deploy name of each part.
    /// </summary>
    private readonly partial record struct DbtDeployPlan(
        string SoleRename,
        IReadOnlyDictionary<string, string> Renames,
        Dictionary<string, string> DeployNameByPartId
    );
}
