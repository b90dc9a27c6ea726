using System.Collections.Generic;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Represents the execution information of the external rules for a node type
/// </summary>
public class ExternalRuleInfo : IReportField
{
    /// <summary>
    /// Not a report column, although it takes part in equality and in ToString.
    /// </summary>
    public string NodeType { get; set; } = string.Empty;

    /// <summary>
    /// A new entry stands for one rule of its node type, and Executed says how many of them ran.
    /// </summary>
    public ExternalRuleInfo(string nodeType, int executed)
    {
        this.NodeType = nodeType;
        this.Executed = executed;
        this.Amount = 1;
    }

    public ExternalRuleInfo()
    {
    }

    /// <summary>
    /// Total count
    /// </summary>
    public int Amount { get; set; }

    /// <summary>
    /// Executed Count
    /// </summary>
    public int Executed { get; set; }

    #region Overrides
    ///<inheritdoc/>
    public override bool Equals(object? obj)
    => obj is ExternalRuleInfo other
        && this.NodeType.Equals(other.NodeType)
        && this.Amount == other.Amount
        && this.Executed == other.Executed;

    ///<inheritdoc/>
    public override int GetHashCode() => EqualityComparer<object>.Default.GetHashCode(this.ToString());

    /// <inheritdoc/>
    public override string ToString()
    => $"{this.Executed}/{this.Amount} executed rules for {this.NodeType} node";

    #endregion
}
