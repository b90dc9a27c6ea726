using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Snow.Common;

/// <summary>
/// Utils that help us to understand if a SQLCursor has it's cursor-like operations  
/// in a nested way inside of a Stored Procedure or function
/// </summary>
public class NestedCursorUtils
{
    /// <summary>
    /// Number of nested cursor inside of a cursor
    /// </summary>
    public int NestedCursorsCount { get; set; }

    /// <summary>
    /// Boolean that represents that there is a loop that has a second cursor inside
    /// </summary>
    /// <example>
    /// FOR myCursor IN someCursor LOOP
    ///  FOR myCursor IN someOtherCursor LOOP
    ///  END LOOP;
    /// END LOOP;
    /// </example>
    public bool HasNestedCursors { get; set; }

    /// <summary>
    /// Boolean that enforces that we are into a cursor FOR-LOOP
    /// </summary>
    public bool HasCursorForLoop { get; set; }

    /// <summary>
    /// Boolean that represents that there is a bloc (="begin..end" block really)) that happens into a cursor forloop, but that must be 
    /// tranformed in case it has found to be a nested cursor forloop
    /// </summary>
    public bool IsNestedCursorForLoop { get; set; }

    /// <summary>
    /// The Statement that represents the original cursor forloop 
    /// </summary>
    public ISqlCompound MainCursor { get; set; }

    /// <summary>
    /// A function that allows us to check if that is a cursor forloop nested behavior
    /// </summary>
    /// <returns>true if that is a nested cursor forloop behavior</returns>
    public bool IsNestedCursor()
    {
        // True only while no nested cursor has been counted, and only once a nested cursor or a
        // cursor FOR loop has been seen.
        return (NestedCursorsCount == 0) && (HasNestedCursors || HasCursorForLoop);
    }

    /// <summary>
    /// Check a statement if it was a PlCursorForLoop (not nested)
    /// </summary>
    /// <returns>true if is is a cursor forloop, false if it is not</returns>
    public bool IsCursorForLoop()
    {
        // Only an Oracle cursor FOR loop counts; a null main cursor gives false.
        return MainCursor is OraPlCursorForLoop;
    }

    /// <summary>
    /// Resets the state of the nested cursor forloop variables 
    /// </summary>
    public void Reset()
    {
        // Every flag goes back to its starting value so state from one cursor loop does not carry
        // into the next.
        MainCursor = null;
        NestedCursorsCount = 0;
        HasNestedCursors = false;
        HasCursorForLoop = false;
        IsNestedCursorForLoop = false;
    }
}
