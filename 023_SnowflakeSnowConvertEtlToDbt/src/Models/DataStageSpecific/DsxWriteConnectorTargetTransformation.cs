using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// Shared writer model for DataStage connector targets that expose the standard
/// schema/data/key properties. Bridges curate the connector-specific property names
/// and post-processing rules before handing off to the shared writer pipeline.
/// </summary>
public abstract class DsxWriteConnectorTargetTransformation : Transformation
{
    /// <summary>
    /// Unqualified table name; empty by default. SchemaName and Database stay null when the stage
    /// does not supply them.
    /// </summary>
    public string TableName { get; set; } = string.Empty;
    public string SchemaName { get; set; }
    public string Database { get; set; }
    /// <summary>
    /// Set when the table name came from a job-parameter binding rather than a literal, so it
    /// should not be treated as a fixed identifier.
    /// </summary>
    public bool IsTableNameParameterized { get; set; }
    /// <summary>
    /// WriteMode and TableActionValue keep the raw connector codes, or null when the stage omits
    /// them.
    /// </summary>
    public int? WriteMode { get; set; }
    public int? TableActionValue { get; set; }

    /// <summary>
    /// True when the <c>schema</c> property is parameter-driven (a job-parameter
    /// binding rather than a literal table schema). <see cref="SchemaName"/>
    /// retains the placeholder for diagnostics but never becomes a literal table
    /// qualifier.
    /// </summary>
    public bool SchemaIsParameterDriven { get; set; }

    /// <summary>
    /// Raw token between <c>[</c> and <c>]</c> (e.g. <c>UseSchema</c>) extracted from
    /// a parameter-driven <see cref="SchemaName"/> for diagnostics. Null on the
    /// literal-schema path.
    /// </summary>
    public string SchemaRawToken { get; set; }

    /// <summary>
    /// True when the <c>database</c> property is also parameter-driven.
    /// </summary>
    public bool DatabaseIsParameterDriven { get; set; }

    /// <summary>
    /// Raw parameter token, if <see cref="DatabaseIsParameterDriven"/> is true.
    /// </summary>
    public string DatabaseRawToken { get; set; }

    /// <summary>
    /// True when the source stage's <c>AccessMethod</c> property declared a
    /// dynamic-access mode (such as DataStage's <c>Mixed</c>) which has no static
    /// Snowflake translation.
    /// </summary>
    public bool AccessMethodHasNoSnowflakeEquivalent { get; set; }

    /// <summary>
    /// When <see cref="AccessMethodHasNoSnowflakeEquivalent"/> is true, identifies
    /// which non-translatable mode was declared.
    /// </summary>
    public string AccessMethodDisplayValue { get; set; }

    /// <summary>
    /// When the stage uses a custom <c>update_insertStatement</c> property (a multi-line
    /// atomic upsert the operator authored as raw SQL), this carries the raw text.
    /// </summary>
    public string CustomUpdateStatementSql { get; set; }

    /// <summary>
    /// The source dialect decoded from the connector's StageType. Null when the
    /// stage does not declare one.
    /// </summary>
    public SourceLanguage? Dialect { get; set; }
}
