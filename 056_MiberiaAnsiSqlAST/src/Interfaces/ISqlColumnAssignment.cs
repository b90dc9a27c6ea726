// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A SET element assigning a column (UPDATE ... SET column = value, column += value).</summary>
public interface ISqlColumnAssignment : ISqlCompound
{
    /// <summary>The column assigned.</summary>
    ISqlName GetAssignedColumn();

    /// <summary>The value assigned.</summary>
    SqlExpr GetAssignedValue();

    /// <summary>The compound operator (e.g. "+="), or null for a plain assignment.</summary>
    string GetCompoundOperator();
}
