using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.ObjectModel;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

/// <summary>
/// Result of <see cref="SourceTargetLinearizer.Linearize{TContainer}"/>.
/// </summary>
/// <typeparam name="TContainer">The container type.</typeparam>
public class LinearizationResult<TContainer> where TContainer : IInfPcPipelineContainer
{
    /// <summary>
    /// Gets or sets the linearized pipeline container with reordered transformations.
    /// </summary>
    public TContainer LinearizedContainer { get; set; }

    /// <summary>
    /// Gets or sets the compiled <see cref="DagPipeline{TVertex}"/> representing the execution graph.
    /// </summary>
    public DagPipeline<InfPcInstanceElement> Dag { get; set; }

    /// <summary>
    /// Gets or sets the carry column mappings keyed by expression name. Each entry contains the LAG-based
    /// column expressions to be added as select columns in the generated dbt model.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> CarryColumns { get; set; }
        = ReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>.Empty;
}
