/*
 * Recognises layout blocks in a parsed script: a layout statement followed by the field, filler,
 * table or empty statements that belong to it. MatchLayoutPattern walks a fragment of statements
 * and, from each start position, calls MatchLayout repeatedly. MatchLayout checks for an ML or
 * TPump layout header, then calls GetNameAndTypeFromFieldOrFiller once per following statement
 * until that call fails. Each matcher allocates its own cursor from its fragment and resets it to
 * the recorded root index when an alternative fails. Failure is signalled by returning null, which
 * callers test with MλIsFail.
 */
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Holds no state; all matching runs through cursors local to each method call.
    /// </summary>
    public sealed class LayoutStatement
    {
        /// <summary>
        /// The class has no fields, so this one shared instance can serve every caller.
        /// </summary>
        public static LayoutStatement Instance { get; } = new();

        /// <summary>
        /// Both ML and TPump layout statements reach this as TdsCompound, so one information type
        /// covers either kind of header.
        /// </summary>
        private LayoutStatementInformation CreateLayoutStatementInfo(TdsCompound layout, IList<LayoutElement> fields)
        {
            return new LayoutStatementInformation(layout, fields);
        }

        /// <summary>
        /// Returns the layouts found in stats, or null. The outer loop picks a start statement. The
        /// middle loop keeps finding layouts from there, and each search slides forward one
        /// statement at a time until MatchLayout succeeds. The list is returned only if no
        /// statement remains after resetting to the end of the last match. Otherwise the start
        /// moves one statement on and the search repeats. When the starts run out, null is
        /// returned.
        /// </summary>
        public IList<LayoutStatementInformation> MatchLayoutPattern(
            Fragment<ITdsScriptStatement> stats)
        {
            var cursor = default(CursorForFragment<ITdsScriptStatement>);
            var flags = 0u;
            var lastSafeIndex = 0;
            var lastSafeNode = default(LayoutStatementInformation);
            var layoutStatements = default(IList<LayoutStatementInformation>);
            var lastSafeLength = 0;
            var lastSafeEnd = 0;

            // If no cursor can be allocated, skipMatch bypasses the first matching pass.
            var skipMatch = !stats.MλAlloc(ref cursor);
            if (!skipMatch)
            {
                lastSafeIndex = cursor.c.RootIndex;
                cursor.c.Save();
            }

            while (true)
            {
                if (!skipMatch)
                {
                    // Clears bit 0, which records whether at least one layout was matched in the
                    // pass from the current start.
                    flags &= 4294967294u;
                    lastSafeLength = layoutStatements == null ? 0 : layoutStatements.Count;

                    var matched = true;
                    // Repeats while the previous search found a layout, so consecutive layouts are
                    // gathered into the same list.
                    while (matched)
                    {
                        matched = false;
                        cursor.c.Save();
                        while (true)
                        {
                            cursor.c.Save();
                            // Each attempt gets a fragment beginning at the cursor, so MatchLayout
                            // only sees statements from this position on.
                            lastSafeNode = MatchLayout(cursor.c.CreateFragment());
                            if (!FailOps.MλIsFail(lastSafeNode))
                            {
                                // The end of the matched layout is kept in lastSafeEnd, so after
                                // the scan the cursor can be reset to just past the last layout
                                // found.
                                cursor.c.Sync();
                                lastSafeEnd = cursor.c.RootIndex;
                                cursor.c.Commit();
                                MatcherOps.AddBinding<LayoutStatementInformation, LayoutStatementInformation>(ref layoutStatements, lastSafeNode);
                                flags |= 1u;
                                lastSafeLength = layoutStatements == null ? 0 : layoutStatements.Count;
                                matched = true;
                                break;
                            }

                            // Both saves made for this attempt are rolled back before the cursor
                            // steps to the next statement. One is re-established after the step,
                            // so the next attempt starts with the same pair.
                            cursor.c.Rollback();
                            cursor.c.Rollback();
                            if (!cursor.c.MoveNext())
                            {
                                break;
                            }

                            cursor.c.Save();
                        }
                    }

                    // For example, with [LAYOUT A; FIELD x; LAYOUT B; FIELD y], the first search
                    // matches A with x. The next search starts after x and matches B with y.
                    // Resetting to the end of B finds no further statement, so the two-entry list
                    // is returned.
                    if ((flags & 1u) != 0u)
                    {
                        MatcherOps.SetLength(layoutStatements, lastSafeLength);
                        cursor.c.Reset(lastSafeEnd);
                        if (!cursor.c.MoveNext())
                        {
                            cursor.c.SyncParent();
                            return layoutStatements;
                        }
                    }
                }

                // From here on every outer iteration runs a matching pass; the cursor rolls back
                // to the start position, which then advances by one statement.
                skipMatch = false;
                cursor.c.Rollback();
                if (!cursor.c.MoveNext())
                {
                    break;
                }

                cursor.c.Save();
            }

            // A failed scan leaves the cursor at the root index recorded when it was allocated.
            cursor.c.Reset(lastSafeIndex);
            return null;
        }

        /// <summary>
        /// Tries two alternatives: an ML layout header, then a TPump layout header. Each needs at
        /// least one element statement after the header. Each alternative starts from a fresh
        /// allocation of stats, so a failed first try does not disturb the second. Returns null
        /// when neither matches, including when a header has no elements after it.
        /// </summary>
        private LayoutStatementInformation MatchLayout(
           Fragment<ITdsScriptStatement> stats)
        {
            var cursor = default(CursorForFragment<ITdsScriptStatement>);
            var flags = 0u;
            var lastSafeIndex = 0;

            if (stats.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsMLLayout matchLayout)
                {
                    // fields starts null and AddBinding receives it by ref; the null checks around
                    // it cover the case where no element has been added yet.
                    var fields = default(IList<LayoutElement>);
                    flags &= 4294967294u;
                    var lastSafeLength = fields == null ? 0 : fields.Count;
                    // Consumes one statement per element. The loop ends at the first statement
                    // that is not a field, filler, table or empty statement, and that statement is
                    // rolled back so it stays unconsumed. For example, [LAYOUT; FIELD a; FILLER b;
                    // LAYOUT] yields two elements and stops before the second LAYOUT.
                    while (true)
                    {
                        cursor.c.Save();
                        var lastSafeNode = GetNameAndTypeFromFieldOrFiller(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(lastSafeNode))
                        {
                            cursor.c.Rollback();
                            break;
                        }

                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding<LayoutElement, LayoutElement>(ref fields, lastSafeNode);
                        flags |= 1u;
                        lastSafeLength = fields == null ? 0 : fields.Count;
                    }

                    // Bit 0 is set only once an element was added, so a header with nothing after
                    // it does not count as a layout.
                    if ((flags & 1u) != 0u)
                    {
                        MatcherOps.SetLength(fields, lastSafeLength);
                        cursor.c.SyncParent();
                        return CreateLayoutStatementInfo(matchLayout, fields);
                    }
                }
            }

            cursor.c.Reset(lastSafeIndex);

            if (stats.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsTPumpLayout matchTPumpLayout)
                {
                    var fields = default(IList<LayoutElement>);
                    // The TPump branch clears and tests bit 1 instead of bit 0 but otherwise
                    // follows the ML branch step for step.
                    flags &= 4294967293u;
                    var lastSafeLength = fields == null ? 0 : fields.Count;
                    while (true)
                    {
                        cursor.c.Save();
                        var lastSafeNode = GetNameAndTypeFromFieldOrFiller(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(lastSafeNode))
                        {
                            cursor.c.Rollback();
                            break;
                        }

                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding<LayoutElement, LayoutElement>(ref fields, lastSafeNode);
                        flags |= 2u;
                        lastSafeLength = fields == null ? 0 : fields.Count;
                    }

                    if ((flags & 2u) != 0u)
                    {
                        MatcherOps.SetLength(fields, lastSafeLength);
                        cursor.c.SyncParent();
                        return CreateLayoutStatementInfo(matchTPumpLayout, fields);
                    }
                }
            }

            cursor.c.Reset(lastSafeIndex);
            return null;
        }

        /// <summary>
        /// Turns one statement into a layout element, trying six shapes in order: ML field, TPump
        /// field, ML filler, TPump filler, ML table and empty statement. Each shape re-allocates
        /// the cursor from s and, on mismatch, resets to the recorded root index before the next
        /// try. Returns null if none fits.
        /// </summary>
        private LayoutElement GetNameAndTypeFromFieldOrFiller(
            Fragment<ITdsScriptStatement> s)
        {
            var cursor = default(CursorForFragment<ITdsScriptStatement>);
            var lastSafeIndex = 0;

            if (s.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsMLField fieldStatement)
                {
                    // A field needs its name, data type, start position and drop statement to be
                    // present; if any is missing, matching falls through to the next shape.
                    var name = fieldStatement.FieldName;
                    if (!FailOps.MλIsFail(name))
                    {
                        var dataType = fieldStatement.FieldStatement.DataType;
                        if (!FailOps.MλIsFail(dataType))
                        {
                            var position = fieldStatement.FieldStatement.StartPosition;
                            if (!FailOps.MλIsFail(position) && !FailOps.MλIsFail(false))
                            {
                                var dropped = false;
                                var drop = fieldStatement.DropStatement;
                                if (!FailOps.MλIsFail(drop))
                                {
                                    cursor.c.SyncParent();
                                    // Fields are built with dropped set to false. The null-if
                                    // condition is read through a null-conditional, so a field
                                    // without one passes null.
                                    return new LayoutFieldElement(name, dataType, position, dropped, fieldStatement.NullIfExpr.Value?.Condition, drop.Value, fieldStatement);
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(lastSafeIndex);

            if (s.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsTPumpField fieldStatement)
                {
                    var name = fieldStatement.FieldName;
                    if (!FailOps.MλIsFail(name))
                    {
                        var dataType = fieldStatement.FieldStatement.DataType;
                        if (!FailOps.MλIsFail(dataType))
                        {
                            var position = fieldStatement.FieldStatement.StartPosition;
                            if (!FailOps.MλIsFail(position) && !FailOps.MλIsFail(false))
                            {
                                var dropped = false;
                                var drop = fieldStatement.DropStatement;
                                if (!FailOps.MλIsFail(drop))
                                {
                                    cursor.c.SyncParent();
                                    return new LayoutFieldElement(name, dataType, position, dropped, fieldStatement.NullIfExpr.Value?.Condition, drop.Value, fieldStatement);
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(lastSafeIndex);

            if (s.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsMLFiller fillerStatement)
                {
                    // Fillers need only a name and a data type; they carry no position, null-if
                    // condition or drop value.
                    var name = fillerStatement.Filler.FieldName;
                    if (!FailOps.MλIsFail(name))
                    {
                        var dataType = fillerStatement.Filler.DataType;
                        if (!FailOps.MλIsFail(dataType) && !FailOps.MλIsFail(true))
                        {
                            // Every filler element is marked as dropped, unlike fields.
                            var dropped = true;
                            cursor.c.SyncParent();
                            return new LayoutFieldElement(name, dataType, null, dropped, null, null, fillerStatement);
                        }
                    }
                }
            }

            cursor.c.Reset(lastSafeIndex);

            if (s.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsTPumpFiller fillerStatement)
                {
                    var name = fillerStatement.Filler.FieldName;
                    if (!FailOps.MλIsFail(name))
                    {
                        var dataType = fillerStatement.Filler.DataType;
                        if (!FailOps.MλIsFail(dataType) && !FailOps.MλIsFail(true))
                        {
                            var dropped = true;
                            cursor.c.SyncParent();
                            return new LayoutFieldElement(name, dataType, null, dropped, null, null, fillerStatement);
                        }
                    }
                }
            }

            cursor.c.Reset(lastSafeIndex);

            // A table statement inside the layout becomes a LayoutTableElement holding the
            // statement itself.
            if (s.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsMLTable matchTable)
                {
                    cursor.c.SyncParent();
                    return new LayoutTableElement(matchTable);
                }
            }

            cursor.c.Reset(lastSafeIndex);

            // An empty statement is kept as a LayoutErrorElement, so it does not end the element
            // loop in MatchLayout.
            if (s.MλAlloc(ref cursor))
            {
                lastSafeIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && cursor.c.Value is TdsStatementSColon statement
                    && statement.Statement is TdsEmptyStat matchEmptyStatement)
                {
                    cursor.c.SyncParent();
                    return new LayoutErrorElement(matchEmptyStatement);
                }
            }

            // Nothing matched, so the cursor goes back to the last recorded root index, and the
            // null result tells MatchLayout to stop collecting elements.
            cursor.c.Reset(lastSafeIndex);
            return null;
        }
    }
}
