/*
 * Holds a Java transformation's scope, activity and transaction flags, class path, and the code
 * blocks run per input row, at end of data and per transaction. The three port lists are created
 * once and never replaced. Code outside the assembly sees them only through read-only views, while
 * code inside it fills them through the Mutable properties.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// A PowerCenter Java Transformation.
/// </summary>
public class InfPcJavaTransformation : Transformation
{
    public const string ScopeRow = "Row";
    public const string ScopeTransaction = "Transaction";
    public const string ScopeAllInput = "All Input";

    private readonly List<Column> passThroughPorts = [];
    private readonly List<Column> outputOnlyPorts = [];
    private readonly List<Column> inputOnlyPorts = [];

    /// <summary>
    /// Starts at the Row scope; the other two constants name the remaining scope values.
    /// </summary>
    public string TransformationScope { get; set; } = ScopeRow;
    public bool IsActive { get; set; }

    /// <summary>
    /// Indicates if this Java transformation acts as an Update Strategy.
    /// </summary>
    public bool IsUpdateStrategyTransformation { get; set; }

    public bool GeneratesTransaction { get; set; }
    public string JavaClasspath { get; set; } = string.Empty;
    public string OnInputRowCode { get; set; } = string.Empty;
    public string OnEndOfDataCode { get; set; } = string.Empty;
    public string OnTransactionCode { get; set; } = string.Empty;
    public string ImportPackagesCode { get; set; } = string.Empty;
    public string HelperCode { get; set; } = string.Empty;
    public string InfaFunctionsCode { get; set; } = string.Empty;

    public IReadOnlyList<Column> PassThroughPorts => passThroughPorts;
    public IReadOnlyList<Column> OutputOnlyPorts => outputOnlyPorts;
    public IReadOnlyList<Column> InputOnlyPorts => inputOnlyPorts;

    /// <summary>
    /// Returns the same list object that PassThroughPorts exposes, so items added here show up at
    /// once through the read-only view; the same holds for the two properties below.
    /// </summary>
    internal List<Column> MutablePassThroughPorts => passThroughPorts;
    internal List<Column> MutableOutputOnlyPorts => outputOnlyPorts;
    internal List<Column> MutableInputOnlyPorts => inputOnlyPorts;
}
