using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// Common interface for both mapping and mapplet processing contexts
/// Defines the contract that both contexts must implement
/// </summary>
public interface IInfPcMappingProcessingContext
{
    /// <summary>
    /// The mapping to be processed
    /// </summary>
    InfPcMapping Mapping { get; }

    /// <summary>
    /// The sequenced transformations ready for processing
    /// </summary>
    ExecutionOrderResult<Transformation> ExecutionOrder { get; }

    /// <summary>
    /// The transformation DAG with proper port connections
    /// </summary>
    DagPipeline<Transformation> TransformationDag { get; }

    /// <summary>
    /// Assessment builder for tracking all conversion elements (transformations, expressions, functions, tables)
    /// </summary>
    IEtlAssessmentBuilderForPipelineContainer ReportsBuilder { get; }

    /// <summary>
    /// Path information for this mapping (repository, folder, and mapping names specific to this context)
    /// </summary>
    MigrationPathInfo PathInfo { get; }

    /// <summary>
    /// File system service for accessing file system operations
    /// </summary>
    IFileSystemService FileSystemService { get; }

    /// <summary>
    /// Read-only snapshot of every variable registered during XML parsing. The builder-backed
    /// <c>etlContext.VariablesDefinitions</c> is populated lazily by its consumers; strategies
    /// must read from here when they need the full set at construction time.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; }

    /// <summary>
    /// Logger for progress reporting during mapping/mapplet processing.
    /// </summary>
    ILogger Logger { get; }
}
