/*
 * Holds the settings of a connected Normal stored-procedure transformation: the procedure name,
 * connection text, call text and an optional database/schema pair. Its ports are split into input,
 * output and input-output lists, plus one optional return-value port.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// A Connected Stored Procedure transformation of the Database Stored Procedure Configurable Option (Normal SP).
/// </summary>
public class InfPcConnectedNormalSpTransformation : Transformation
{
    public const string NormalSpType = "Normal";

    public string StoredProcedureName { get; set; } = string.Empty;

    public string ConnectionInformation { get; set; } = string.Empty;

    public string CallText { get; set; } = string.Empty;
    /// <summary>
    /// Starts at the NormalSpType constant, so a new instance reports the Normal type until
    /// something else is assigned.
    /// </summary>
    public string StoredProcedureType { get; set; } = NormalSpType;

    public (string StoredProcedureDatabase, string StoredProcedureSchema)? ConnectionMapping { get; set; }

    public List<Column> InputParameterPorts { get; set; } = [];

    public Column? ReturnValuePort { get; set; }

    public List<Column> OutputParameterPorts { get; set; } = [];

    public List<Column> InputOutputParameterPorts { get; set; } = [];
}
