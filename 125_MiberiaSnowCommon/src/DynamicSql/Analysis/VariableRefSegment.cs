using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

/// <summary>
/// A lightweight segment that carries a variable name and its resolved state.
/// Used to pass variable information through the Flatten pipeline for proper
/// dependency attribution when the variable resolves to something unresolvable.
/// </summary>
public class VariableRefSegment : IDynamicSqlSegment, IBackPropOrigin
{
    public VariableRefSegment(string variableName, IExpressionEvalResult state,
        int originAssignmentId = 0)
    {
        this.VariableName = variableName;
        this.State = state;
        // Zero is the default when no assignment location is known.
        this.OriginAssignmentId = originAssignmentId;
    }

    /// <summary>
    /// Kept beside State so an unresolvable result can still be traced to the variable it came
    /// from.
    /// </summary>
    public string VariableName { get; }

    public IExpressionEvalResult State { get; }

    /// <summary>
    /// The SARF location ID of the assignment that resolved this variable.
    /// Used for precise back-propagation: when this segment is Unresolvable,
    /// the error is attributed to this specific SQL token in the SarfReport.
    /// </summary>
    public int OriginAssignmentId { get; }

    public virtual void Accept(IDynamicSqlSegmentVisitor visitor)
    {
        // Only the name and state reach the visitor; OriginAssignmentId is read by
        // back-propagation code, not by this call.
        visitor.VisitVariableRef(this.VariableName, this.State);
    }
}
