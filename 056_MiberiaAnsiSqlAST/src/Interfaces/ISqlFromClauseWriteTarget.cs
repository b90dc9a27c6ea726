// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A statement that writes a table and reads a FROM clause of its own (DELETE/UPDATE ... FROM).</summary>
public interface ISqlFromClauseWriteTarget : ISqlCompound
{
    /// <summary>The table written.</summary>
    ISqlName GetWriteTarget();
}
