using System.Collections.Generic;
namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
/// <summary>
/// Dynamic SQL transformation.
/// </summary>
public class InfPcSqlTransformation : Transformation
{
    /// <summary>
    /// Gets or sets the SQL transformation mode.
    /// </summary>
    public SqlTransformMode SqlMode { get; set; }
    /// <summary>
    /// Gets the tilde-named SQL variable references used by this SQL transformation body.
    /// </summary>
    public IReadOnlyList<string> TildeVariables => tildeVariables;
    /// <summary>
    /// Gets the mutable tilde-variable storage used by normalization.
    /// </summary>
    internal List<string> MutableTildeVariables => tildeVariables;
    /// <summary>
    /// Gets ports a downstream router/filter/expression/lookup may inspect for SQL status.
    /// </summary>
    public IReadOnlyList<string> DownstreamStatusPorts => downstreamStatusPorts;
    /// <summary>
    /// Gets the mutable downstream status-port storage used by control-flow normalization.
    /// </summary>
    internal List<string> MutableDownstreamStatusPorts => downstreamStatusPorts;
    /// <summary>
    /// Each public read-only view and its internal Mutable twin return this same list, so
    /// normalization changes show up through TildeVariables. The field is readonly, so the list can
    /// be changed but never swapped, and it starts empty, never null.
    /// </summary>
    private readonly List<string> tildeVariables = new();
    /// <summary>
    /// The same sharing applies here: edits through MutableDownstreamStatusPorts are what
    /// DownstreamStatusPorts returns.
    /// </summary>
    private readonly List<string> downstreamStatusPorts = new();
    /// <summary>
    /// SQL template from the PowerCenter SQL override.
    /// </summary>
    public string SqlQuery { get; set; } = string.Empty;
}
