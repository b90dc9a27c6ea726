using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

/// <summary>
/// Defines how the tool should identify checkpoints in the source code
/// </summary>
public interface ICheckpointsIdentificationSettings
{
    /// <summary>
    /// Whether to collect user defined methods or not
    /// </summary>
    bool CollectUserDefinedMethods { get; set; }

    /// <summary>
    /// Which methods to associate with checkpoint creation.
    /// </summary>
    ICollection<string> RelevantCreationFunctions { get; set; }

    /// <summary>
    /// Which methods to associate with checkpoint transformations (result: a checkpointed dataframe)
    /// </summary>
    ICollection<string> RelevantTransformationFunctions { get; set; }

    /// <summary>
    /// Allows user defines additional functions that it considers relevant to checkpoints but are
    /// not identified automatically
    /// </summary>
    ICollection<string> AdditionalRelevantFunctions { get; set; }

    /// <summary>
    /// Tells us if we should collect a call to a method
    /// </summary>
    /// <param name="fullName">
    /// The fullname of the invocation
    /// </param>
    /// <returns>
    /// Wether or not to collect such invocation
    /// </returns>
    bool IsRelevantFunction(string fullName);
}
