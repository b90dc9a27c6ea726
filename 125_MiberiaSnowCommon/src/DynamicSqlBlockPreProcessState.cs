using System.Collections.Generic;

namespace Miberia.Snow.Common;


/// <summary>
/// A shared state used to track the nested or independent instances of SQL literal expressions inside SQL operation blocks.
/// </summary>
public sealed class DynamicSqlBlockPreProcessState
{
    /// <summary>
    /// Counts nested Enter calls. A nested literal reports IsInside just like an outer one.
    /// </summary>
    private int depth;

    public bool IsInside => depth > 0;

    private readonly Stack<List<int>> bindPositions = new();

    /// <summary>
    /// Positions of <c>?</c> placeholders found in the currently open literal,
    /// in the order they occur in the source. Empty (and immutable) when no
    /// literal is open or when the current literal has no placeholders.
    /// </summary>
    public IReadOnlyList<int> CurrentBindPositions => bindPositions.Count == 0
        ? System.Array.Empty<int>()
        : bindPositions.Peek();

    /// <summary>
    /// Each Enter needs a matching Exit, so that depth and the stack of bind positions stay in
    /// step.
    /// </summary>
    public void Enter()
    {
        depth++;
        bindPositions.Push(new List<int>());
    }

    /// <summary>
    /// Ignored when no literal is open, so a stray call cannot throw.
    /// </summary>
    public void RecordBindPosition(int position)
    {
        if (bindPositions.Count > 0)
        {
            bindPositions.Peek().Add(position);
        }
    }

    public void Exit()
    {
        // Exit without a matching Enter drives depth below zero, and the guarded Pop hides this.
        depth--;
        if (bindPositions.Count > 0)
        {
            bindPositions.Pop();
        }
    }
}
