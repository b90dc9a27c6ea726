using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

/// <summary>
/// Context provided by the main ETL to DBT conversion process that is transversal
/// to different translation processes
/// </summary>
public interface IEtlIrContext
{
    /// <summary>
    /// A Dag representation of the transformations navigable in MS SSIS syntax 
    /// </summary>
    DagPipeline<Transformation> DagPipeline { get; }

    /// <summary>
    /// The logger used to log information about the transformation process.
    /// </summary>
    ILogger Logger { get; }

    /// <summary>
    /// It retrieves the previous Transformation that belongs to the input of the parameter transformation
    /// </summary>
    DagNode<Transformation> GetIncomingEntity(Transformation transformation);

    /// <summary>
    /// It indicates if the input column is connected with any column of the upstream entity
    /// </summary>
    bool IsInputColumnConnected(Transformation transformation, Column inputColumn);

    /// <summary>
    /// It indicates if the output column is connected with any column of the downstream entity
    /// </summary>
    bool IsOutputColumnConnected(Transformation transformation, Column outputColumn);

    /// <summary>
    /// It retrieves the name of the column in the origin.
    /// It does not return the name of the transformation it belongs.
    /// </summary>
    string GetOriginColumnName(Transformation fromEntity, Transformation toEntity, string toColumnName);
}
