using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Static helpers for cursor declarations: removes unused cursor variables, records each removal as
/// a porting warning and marks cursor options that cannot be carried over.
/// </summary>
public static class TSqlToSSCursorUtils
{
    /// <summary>
    /// The updatability clause named in the warning for a cursor declared
    /// <c>FOR READ_ONLY</c>/<c>FOR UPDATE</c>.
    /// </summary>
    private const string UpdatabilityClause = "FOR UPDATE";

    /// <summary>
    /// Drops the procedure's unreferenced cursor variable declarations and decorates
    /// every remaining <c>CURSOR</c>-typed variable declaration with an error.
    /// </summary>
    public static void MarkUninitializedCursorsAsError(TSqlToSnowContext context)
    {
        MarkUninitializedCursorsAsError(
            context,
            context.SnowScriptProcedureDeclarations);
    }

    /// <summary>
    /// A null declarations list returns at once. The removal pass runs before the decoration loop,
    /// so only cursor declarations that are kept receive the error.
    /// </summary>
    internal static void MarkUninitializedCursorsAsError(
        TSqlToSnowContext context,
        List<SqlDeclarationItemWithSemiColon>? declarations,
        List<ISqlStatement>? body = null)
    {
        if (declarations == null)
        {
            return;
        }

        // An unreferenced cursor variable *declaration* is dropped rather than
        // decorated.
        RemoveUnreferencedCursorVariables(context, declarations, body);

        foreach (SqlDeclarationItemWithSemiColon declaration in declarations)
        {
            if (declaration.Item is not SqlLocalVariableDeclare variableDeclaration)
            {
                continue;
            }

            // The data type is read through a cast that tolerates null, so a declaration with no
            // data type is skipped. The name check ignores case, like IsCursorType in
            // the scan.
            SqlDataType? dataType = ((SqlDataTypeAttribute?)variableDeclaration.DataType)?.DataType;
            if (dataType != null && string.Equals(dataType.GetName(), "CURSOR", System.StringComparison.OrdinalIgnoreCase))
            {
                context.EwiManager.AddEwiDecoration(declaration, context, IssueName.ErrorParsingAllProgressEvent);
            }
        }
    }

    /// <summary>
    /// Removes `DECLARE <name> CURSOR` declarations whose variable no other code
    /// references. The declarations are dropped from <paramref name="declarations"/>
    /// and a porting warning records each removed variable: attached to the next
    /// declaration kept, to the last declaration kept for trailing removals, or to the
    /// routine-body anchor when every declaration is removed. When every declaration
    /// would be removed and the body has no anchor, nothing is removed.
    /// </summary>
    private static void RemoveUnreferencedCursorVariables(
        TSqlToSnowContext context,
        List<SqlDeclarationItemWithSemiColon> declarations,
        List<ISqlStatement>? body)
    {
        // The unreferenced check runs once here for counting and again in the loop below, so it
        // must give the same answer for the same declaration both times.
        int removeCount = declarations.Count(declaration =>
            GetUnreferencedCursorVariableName(declaration, context.ItemInstance) != null);
        if (removeCount == 0)
        {
            return;
        }

        int anchorIndex = FindRemovalNoteAnchorIndex(body);
        // Example: three declarations, all unreferenced, and a body with no compound non-SET
        // statement. All three are kept, because nothing could carry their notes.
        if (removeCount == declarations.Count && anchorIndex < 0)
        {
            // No declaration survives and no body statement can carry the removal
            // note, so the declarations are kept.
            return;
        }

        // Removed declarations are collected in pending until the next kept declaration appears,
        // which then carries their notes. This keeps each note next to where the removed code
        // stood.
        List<SqlDeclarationItemWithSemiColon> kept = new();
        List<(SqlDeclarationItemWithSemiColon Declaration, string Name)> pending = new();
        foreach (SqlDeclarationItemWithSemiColon declaration in declarations)
        {
            string? name = GetUnreferencedCursorVariableName(declaration, context.ItemInstance);
            if (name != null)
            {
                pending.Add((declaration, name));
                continue;
            }

            // AttachRemovalNotes may return a different node than it was given, so the returned
            // value is what gets kept.
            kept.Add(AttachRemovalNotes(declaration, pending, context, removedPrecedeAnchor: true));
            pending.Clear();
        }

        // Example: declarations A (kept), B (removed) and C (removed). B and C have no later kept
        // declaration, so their notes attach to A with A's comments left first.
        if (pending.Count > 0 && kept.Count > 0)
        {
            // Trailing removals ride on the final kept declaration.
            kept[^1] = AttachRemovalNotes(kept[^1], pending, context, removedPrecedeAnchor: false);
        }
        else if (pending.Count > 0 && anchorIndex >= 0 && body != null)
        {
            // Nothing survives: carry the removals on the body's anchor statement.
            if (body[anchorIndex] is Compound anchor
                && AttachRemovalNotes(anchor, pending, context, removedPrecedeAnchor: true) is ISqlStatement decorated)
            {
                body[anchorIndex] = decorated;
            }
        }

        // The list is refilled in place so that callers holding a reference to the same list see
        // the removals.
        declarations.Clear();
        declarations.AddRange(kept);
    }

    /// <summary>
    /// Finds the body statement that carries the removal note for a dropped cursor
    /// variable declaration: the first compound statement that is not a
    /// <c>SET</c> statement.
    /// </summary>
    /// <returns>The index of the anchor statement, or -1 when none can carry a note.</returns>
    private static int FindRemovalNoteAnchorIndex(List<ISqlStatement>? body)
    {
        if (body == null)
        {
            return -1;
        }

        for (int statementIndex = 0; statementIndex < body.Count; statementIndex++)
        {
            // A wrapped statement is unwrapped first, so a terminated SET statement is still
            // skipped as an anchor.
            if (body[statementIndex] is Compound)
            {
                ISqlStatement statement = body[statementIndex];
                if (statement is ISqlStatementWithTermination terminated)
                {
                    statement = terminated.GetStatement()!;
                }

                if (statement is not TSqlSetStatement)
                {
                    return statementIndex;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Substitutes removal-note carriers into a rebuilt Sequence: returns a new
    /// sequence of <paramref name="emitted"/> when it differs from
    /// <paramref name="original"/>, otherwise the original unchanged.
    /// <paramref name="emitted"/> is copied so the sequence does not alias the list.
    /// </summary>
    [return: NotNullIfNotNull(nameof(original))]
    public static Sequence<ISqlStatement>? WithAnchoredRemovalNotes(
        Sequence<ISqlStatement>? original,
        List<ISqlStatement> emitted)
    {
        // A null or empty emitted list returns the original sequence unchanged.
        if (original == null || emitted == null || emitted.Count == 0)
        {
            return original;
        }

        // Returning the same instance when every child is the same object lets callers tell by
        // reference that nothing was rebuilt.
        if (original.Count == emitted.Count)
        {
            // Same children, same order: substitute only when a carrier was replaced.
            for (int i = 0; i < emitted.Count; i++)
            {
                if (!ReferenceEquals(emitted[i], original[i]))
                {
                    return Sequence.Create(emitted.ToArray());
                }
            }

            return original;
        }

        return Sequence.Create(emitted.ToArray());
    }

    /// <summary>
    /// Transfers the replaced statement's decorations and comments onto the node that
    /// replaced it, so the removal stays visible where in-place rebuilds splice the
    /// replacement node into the tree.
    /// </summary>
    public static ISqlStatement MoveRemovalNotes(
        ISqlStatement replaced,
        ISqlStatement target,
        IDecorable instance)
    {
        // Only statements that carry a porting warning have their notes moved. Any other
        // replacement, or a target that is not a Compound, is returned as it is.
        if (!CarriesRemovalNote(replaced, instance)
            || target is not Compound anchor)
        {
            return target;
        }

        // The target's own comments are cut first and put back after the replaced statement's
        // comments, so the moved comments come first.
        Dictionary<CommentPos, List<IComment>> removedComments =
            CommentUtils.CutNodeComments(ref anchor, EmbeddedCommentsBehavior.All);
        anchor = NodeCommentsUtils.AddOriginalComments(anchor,
            CommentUtils.CopyNodeComments(replaced, EmbeddedCommentsBehavior.All));
        anchor = NodeCommentsUtils.AddOriginalComments(anchor, removedComments);

        foreach (Ewi ewi in AssessmentDecorations.GetDecorationEwis(replaced, instance))
        {
            AssessmentDecorations.SetDecorationEwi(anchor, instance, ewi);
        }

        return (ISqlStatement)anchor;
    }

    /// <summary>
    /// Whether a rebuilt <see cref="ISqlStatement"/> carries the cursor
    /// variable-removal note, so the Sequence that contains it must be pinned via
    /// <see cref="WithAnchoredRemovalNotes"/> and the note moved via
    /// <see cref="MoveRemovalNotes"/> with the patched statement as its anchor.
    /// </summary>
    public static bool CarriesRemovalNote(ISqlStatement statement, IDecorable instance)
    {
        return AssessmentDecorations.GetDecorationEwis(statement, instance)
            .Exists(ewi => (int)ewi.IssueName == (int)IssueName.PortingWarning);
    }

    private static string? GetUnreferencedCursorVariableName(
        SqlDeclarationItemWithSemiColon declaration,
        IDecorable instance)
    {
        return declaration.Item is SqlLocalVariableDeclare
            ? TSqlUnreferencedCursorVariableDecorations.GetUnreferencedCursorVariable(declaration, instance)
            : null;
    }

    /// <summary>
    /// Attaches the removal note for the given removed declarations to anchor:
    /// the removed nodes' comments are re-homed onto the anchor (the anchor's own
    /// comments are cut first and put back after them when the removals precede it),
    /// and a porting warning names each removed variable.
    /// </summary>
    private static T AttachRemovalNotes<T>(
        T anchor,
        List<(SqlDeclarationItemWithSemiColon Declaration, string Name)> removed,
        TSqlToSnowContext context,
        bool removedPrecedeAnchor)
        where T : Compound
    {
        if (removed.Count == 0)
        {
            return anchor;
        }

        // Only when the removed nodes lead the anchor are the anchor's comments
        // moved behind theirs: trailing removals keep the anchor's comments in place.
        Dictionary<CommentPos, List<IComment>>? anchorComments = null;
        if (removedPrecedeAnchor)
        {
            anchorComments = CommentUtils.CutNodeComments(ref anchor, EmbeddedCommentsBehavior.All);
        }

        foreach ((SqlDeclarationItemWithSemiColon declaration, _) in removed)
        {
            anchor = NodeCommentsUtils.AddOriginalComments(
                anchor,
                CommentUtils.CopyNodeComments(
                    declaration,
                    EmbeddedCommentsBehavior.All));
        }

        anchor = NodeCommentsUtils.AddOriginalComments(anchor, anchorComments);

        // One warning is added per removed variable, with the variable name as its details. A name
        // removed twice gives two warnings.
        foreach ((_, string name) in removed)
        {
            context.EwiProcessor.AddEwiDecoration(
                anchor,
                context,
                IssueName.PortingWarning,
                args: name);
        }

        return anchor;
    }

    /// <summary>
    /// Marks a cursor declaration whose options cannot be represented faithfully on
    /// Snowflake. Each flag is independent, so a cursor can raise more than one
    /// message; when none apply the declaration is returned unchanged.
    /// </summary>
    public static T MarkCursorPropertiesErrors<T>(
        T declaration,
        TSqlToSnowContext context,
        SqlCursorProperties properties,
        SqlUpdatabilityClause updatabilityClause,
        bool cursorRowsAreMaterialized = false)
        where T : class, ICompound
    {
        bool isLocal = false;
        bool isForwardOnly = false;
        bool hasStatic = false;
        bool hasScroll = false;
        // HasValue1 and HasValue2 are treated as the two alternatives of the FOR clause. The first
        // marks a FOR UPDATE-style clause, and the second, read further down, marks read-only.
        bool hasUpdatabilityClause = updatabilityClause?.ForValue.HasValue1 == true;
        bool hasForwardReadOnly = false;

        if (properties is TSqlCursorProperties tsql)
        {
            foreach (SqlCursorOption option in tsql.CursorOptions)
            {
                switch (option)
                {
                    // Each option overwrites its flag, so when an option kind repeats, the last
                    // one wins.
                    case TSqlCursorDynamism dynamism:
                        hasStatic = dynamism.Static.HasValue;
                        break;
                    case TSqlCursorForwardScroll forwardScroll:
                        hasScroll = forwardScroll.Scroll.HasValue;
                        break;
                    // A GLOBAL option sets the flag that AddWarnings receives as localCursor.
                    case TSqlCursorGlobal:
                        isLocal = true;
                        break;
                    case TSqlCursorReadOnly:
                        hasForwardReadOnly = true;
                        break;
                }
            }

            // A cursor stays out of forward-only only when it is STATIC together with READ_ONLY,
            // or STATIC with materialized rows. Example: STATIC alone with rows not materialized
            // still counts as forward-only.
            bool hasStaticReadOnly = hasStatic && hasForwardReadOnly;
            bool isMaterialized = cursorRowsAreMaterialized && hasStatic;
            isForwardOnly = !hasStaticReadOnly && !isMaterialized;
        }
        else
        {
            // Properties that are not T-SQL are always treated as forward-only, and only their
            // scrollability is read.
            isForwardOnly = true;
            hasScroll = properties.Scrollability.HasValue;
        }

        // An updatability clause cancels the forward-only flag whichever branch set it.
        if (hasUpdatabilityClause)
        {
            isForwardOnly = false;
        }

        if (hasScroll && TSqlDecorations.IsCursorReadOnlyForward(
                properties, context.ItemInstance))
        {
            hasScroll = false;
        }

        bool hasReadOnly = updatabilityClause?.ForValue.HasValue2 == true;
        // Arguments are passed by position. hasScroll goes to the forwardOnly parameter,
        // isForwardOnly to notModifiable and hasReadOnly to updatability, so each flag raises the
        // warning of the parameter it lands in.
        return AddWarnings(declaration, context, isLocal, hasScroll, isForwardOnly, hasReadOnly);
    }

    /// <summary>
    /// Attaches the reason a bind-style cursor is not supported, when there is one,
    /// to the declaration it was lifted to.
    /// </summary>
    /// <returns>
    /// <paramref name="declaration"/> with the warning attached.
    /// </returns>
    public static SqlDeclarationItemWithSemiColon MarkCursorBindNotSupported(
        SqlDeclarationItemWithSemiColon declaration,
        TSqlToSnowContext context,
        ICompound originalCursor)
    {
        string? reason = TSqlDecorations.GetCursorBindNotSupportedReason(originalCursor, context.ItemInstance);
        // Without a reason, which means null or empty, the declaration is returned with no
        // warning.
        if (!string.IsNullOrEmpty(reason))
        {
            context.EwiProcessor.AddEwiDecoration(
                declaration,
                context,
                IssueName.EverywhereCursorUsage,
                args: reason);
        }

        return declaration;
    }

    /// <summary>
    /// Attaches one warning per set flag to the declaration. The declaration is
    /// returned unchanged when no flag is set.
    /// </summary>
    private static T AddWarnings<T>(
        T declaration,
        TSqlToSnowContext context,
        bool localCursor,
        bool forwardOnly,
        bool notModifiable,
        bool updatability)
        where T : class, ICompound
    {
        // All warnings go onto the same node, so one declaration can carry up to four of them.
        T tagged = declaration;
        if (localCursor)
        {
            context.EwiProcessor.AddEwiDecoration(
                tagged,
                context,
                IssueName.LocalCursor);
        }

        if (forwardOnly)
        {
            context.EwiProcessor.AddEwiDecoration(
                tagged,
                context,
                IssueName.FowardOnlyCursor);
        }

        if (notModifiable)
        {
            context.EwiProcessor.AddEwiDecoration(
                tagged,
                context,
                IssueName.ReadOnlyCursor);
        }

        if (updatability)
        {
            context.EwiProcessor.AddEwiDecoration(
                tagged,
                context,
                IssueName.EverywhereCursorUsage,
                args: UpdatabilityClause);
        }

        return tagged;
    }
}
