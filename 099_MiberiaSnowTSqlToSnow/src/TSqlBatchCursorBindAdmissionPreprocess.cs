/*
 * After a batch's children are visited, collects its top-level statements, skipping any that
 * contain a routine body, and walks each one together with its nested compound statements. It
 * records cursor declarations, non-global OPENs with their key and top-level index, and non-global
 * CLOSEs with their key. Each declaration is then passed to
 * TSqlCursorBindAdmissionPreprocess.Admit with a refusal callback. For every admitted declaration,
 * a variable snapshot is configured and its OPEN and CLOSE statements are admitted. A snapshot is
 * built only when other statements sit between the declaration and its next OPEN and may change
 * variables the declaration uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Admits all occurrences of a batch-owned cursor name as one cursor binding, rejecting overlapping lifetimes.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlBatchCursorBindAdmissionPreprocess : BaseSearchAstDelegate<TSqlsBatch, TSqlPreProcessContext>
{
    protected override void AfterChildren(TSqlsBatch node, TSqlPreProcessContext context)
    {
        // Indexes stored below refer to positions in this filtered list, not in node.Statements.
        var statements = node.Statements
            .OfType<TSqlsStat>()
            .Where(statement => !statement.Descendants(includeSelf: false).OfType<TSqlRoutineBody>().Any())
            .Select(statement => statement.Statement)
            .OfType<ICompound>()
            .ToList();
        var declarations = new List<(int Index, SqlCursorDeclare Node)>();
        var opens = new List<(int Index, string Key, TSqlOpen Node)>();
        var closes = new List<(string Key, TSqlClose Node)>();
        // Counts are case-insensitive per cursor key, so Admit can see when the same cursor is
        // declared more than once in the batch.
        var declarationCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (int index = 0; index < statements.Count; index++)
        {
            // Nested statements take the index of their enclosing top-level statement, so an OPEN
            // inside a block right after the declaration still counts as adjacent.
            foreach (var nested in SelfAndDescendants(statements[index]))
            {
                switch (nested)
                {
                    case SqlCursorDeclare declaration:
                    {
                        var key = TSqlToSSCursorBindingUtils.GetCursorKey(declaration.CursorName);
                        declarations.Add((index, declaration));
                        declarationCounts.TryGetValue(key, out var previousCount);
                        declarationCounts[key] = previousCount + 1;
                        break;
                    }
                    // OPEN and CLOSE nodes whose Global has a value are not collected at all.
                    case TSqlOpen { Global.HasValue: false } open:
                    {
                        opens.Add((index, TSqlToSSCursorBindingUtils.GetCursorKey(open.CursorName), open));
                        break;
                    }
                    case TSqlClose { Global.HasValue: false } close:
                    {
                        closes.Add((TSqlToSSCursorBindingUtils.GetCursorKey(close), close));
                        break;
                    }
                }
            }
        }
        // Holds the keys of cursors whose declaration is followed by an OPEN of the same key in
        // the very next statement. For example, DECLARE c at index 2 with OPEN c at index 3 puts c
        // in the set; an OPEN at index 4 alone does not.
        var adjacentlyOpened = declarations
            .Where(declaration => opens.Any(open =>
                open.Index == declaration.Index + 1
                && TSqlToSSCursorBindingUtils.GetCursorKey(declaration.Node.CursorName)
                    .Equals(open.Key, StringComparison.OrdinalIgnoreCase)))
            .Select(declaration => TSqlToSSCursorBindingUtils.GetCursorKey(declaration.Node.CursorName))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        foreach (var declaration in declarations)
        {
            // The callback closes over this declaration and the adjacency set and passes true to
            // RefuseAllButSoleFollowingOpen. Snapshot setup and statement admission run only when
            // Admit returns true.
            if (TSqlCursorBindAdmissionPreprocess.Admit(
                declaration.Node,
                declarationCounts,
                opens,
                context,
                (cursorKey, openCount) => TSqlCursorBindAdmissionPreprocess.RefuseAllButSoleFollowingOpen(
                    declaration.Node,
                    cursorKey,
                    openCount,
                    adjacentlyOpened,
                    true)))
            {
                ConfigureSnapshot(node, statements, declaration.Index, declaration.Node, opens, context);
                TSqlCursorBindAdmissionPreprocess.AdmitStatements(
                    TSqlToSSCursorBindingUtils.GetCursorKey(declaration.Node.CursorName),
                    declaration.Index,
                    opens,
                    closes,
                    context);
            }
        }
        base.AfterChildren(node, context);
    }

    private static void ConfigureSnapshot(
        TSqlsBatch batch,
        IReadOnlyList<ICompound> statements,
        int declarationIndex,
        SqlCursorDeclare declaration,
        IReadOnlyCollection<(int Index, string Key, TSqlOpen Node)> opens,
        TSqlPreProcessContext context)
    {
        var cursorKey = TSqlToSSCursorBindingUtils.GetCursorKey(declaration.CursorName);
        // The opens list is in statement order, so First gives the earliest later OPEN of this
        // cursor, or -1 when there is none.
        var nextOpenIndex = opens
            .Where(open => open.Index > declarationIndex
                && cursorKey.Equals(open.Key, StringComparison.OrdinalIgnoreCase))
            .Select(open => open.Index)
            .DefaultIfEmpty(-1)
            .First();
        // Returns when there is no later OPEN (-1) or the OPEN is adjacent. For example, a
        // declaration at 2 with an OPEN at 3 gives 3 <= 3, so nothing is snapshotted.
        if (nextOpenIndex <= declarationIndex + 1)
        {
            return;
        }

        // Takes only the statements strictly between the two. A declaration at 2 and an OPEN at 5
        // give Skip 3 and Take 2, which covers indexes 3 and 4.
        var assignedNames = statements.Skip(declarationIndex + 1).Take(nextOpenIndex - declarationIndex - 1)
            .SelectMany(TSqlCursorBindAdmissionPreprocess.GetPotentiallyMutatedVariableNames)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // Keeps only the variables used inside the declaration that may also be assigned in that
        // gap.
        var referencedVariableNames = declaration.Descendants(includeSelf: false)
            .OfType<TSqlAtNameExpr>()
            .Select(variable => variable.GetName(NameFormat.Normalized))
            .Where(name => !string.IsNullOrEmpty(name) && assignedNames.Contains(name))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        if (referencedVariableNames.Count == 0)
        {
            return;
        }
        // Every variable name in the whole batch is passed to the allocator as the reserved set.
        var reservedNames = batch.Descendants(includeSelf: false)
            .OfType<TSqlAtNameExpr>()
            .Select(variable => variable.GetName(NameFormat.Normalized))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var snapshotMappings = TSqlToSSCursorBindingUtils.AllocateSnapshotVariableMappings(
            referencedVariableNames,
            reservedNames,
            name => name);
        // The mappings are attached to the declaration as a decoration scoped to the context's
        // ItemInstance.
        TSqlDecorations.SetCursorBindSnapshotVariables(declaration, context.ItemInstance, snapshotMappings);
    }

    /// <summary>
    /// Yields the statement itself first, then its compound descendants in the order Descendants
    /// returns them.
    /// </summary>
    private static IEnumerable<ICompound> SelfAndDescendants(ICompound statement)
    {
        yield return statement;
        foreach (var descendant in statement.Descendants(includeSelf: false).OfType<ICompound>())
        {
            yield return descendant;
        }
    }
}
