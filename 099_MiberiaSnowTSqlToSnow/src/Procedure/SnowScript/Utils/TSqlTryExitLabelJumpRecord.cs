using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// What the jump counter records while it walks the body: whether the body declares a nested
/// batch, every jump target, and for each try-catch block holding a jump the targets of the
/// jumps inside it, outermost block first.
/// </summary>
public sealed class TSqlTryExitLabelJumpRecord
{
    private readonly List<TSqlTryCatchStatement> tryBlocks = new();
    private readonly Dictionary<TSqlTryCatchStatement, List<string>> targetsInside = new(ReferenceEqualityComparer.Instance);
    private readonly List<string> targets = new();

    /// <summary>
    /// Whether a nested batch was recorded.
    /// </summary>
    public bool HoldsNestedBatch { get; private set; }

    /// <summary>
    /// Every try-catch block holding a jump, in the order they were first recorded.
    /// </summary>
    public IReadOnlyList<TSqlTryCatchStatement> TryBlocks => tryBlocks;

    /// <summary>
    /// Every named target a jump reached, in order and with repeats.
    /// </summary>
    public IReadOnlyList<string> Targets => targets;

    public void RecordNestedBatch()
    {
        HoldsNestedBatch = true;
    }

    public void RecordJump(SqlGoto jump, ArrayList<Compound>.Array parents)
    {
        // A jump without a label is not recorded at all, not even in Targets.
        if (jump.Label == null)
        {
            return;
        }
        var label = jump.Label.GetName(NameFormat.FullyQualifiedName);
        targets.Add(label);
        var enclosing = new List<TSqlTryCatchStatement>();
        ICompound child = jump;
        // Parents are walked from the innermost outward; the walk stops at the routine body so
        // outer routines are never scanned.
        foreach (var parent in parents)
        {
            if (parent is TSqlRoutineBody)
            {
                break;
            }
            if (parent is TSqlTryCatchStatement tryCatch
                && tryCatch.TryStatement.Any(statement => ReferenceEquals(statement, child)))
            {
                enclosing.Add(tryCatch);
            }

            child = parent;
        }

        // Walked backwards so the outermost enclosing block is recorded first, keeping TryBlocks
        // outermost first.
        for (var index = enclosing.Count - 1; index >= 0; index--)
        {
            var tryCatch = enclosing[index];
            if (!targetsInside.TryGetValue(tryCatch, out var inside))
            {
                inside = new List<string>();
                targetsInside[tryCatch] = inside;
                tryBlocks.Add(tryCatch);
            }

            // The label is added to every enclosing block, so a jump nested in two try blocks is
            // counted in both.
            inside.Add(label);
        }
    }

    /// <summary>
    /// Every named target of a jump inside the block, with repeats.
    /// </summary>
    public IReadOnlyList<string> TargetsInside(TSqlTryCatchStatement tryCatch)
        => targetsInside.TryGetValue(tryCatch, out var inside) ? inside : Array.Empty<string>();
}
