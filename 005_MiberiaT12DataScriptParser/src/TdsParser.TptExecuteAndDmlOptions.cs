/*
 * Parses token fragments into the AST nodes for an execute statement and for a DML options clause.
 * The execute statement is one of EXEC or EXECUTE, then a table name, an operation keyword and a
 * semicolon. The options clause is one or more "mark/ignore or insert-for ... ROWS" choices,
 * followed by optional array-support, serialize-on and use-column-names parts. Each method
 * allocates a cursor over its fragment, matches keywords with MλMatch and hands sub-rules child
 * fragments made by CreateFragment. On success it calls SyncParent, then builds the node or
 * returns the matched alternative; on failure it returns default. Ordered alternatives are reached
 * through goto labels, with bits in jump__s marking alternatives already tried so backtracking
 * moves on instead of looping.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
    /// <summary>
    /// Matches (EXEC | EXECUTE) tableName (UPDATE | UPD | INSERT | INS | DELETE | DEL | UPSERT |
    /// UPS) ';'. For "EXEC t INS ;", UPDATE fails, and the LHopQ_3 ladder tests UPD, then INSERT,
    /// then INS. INS matches and jumps back to LLoop__1 to read the semicolon.
    /// </summary>
    protected TdsTptExecuteStatement ExecuteStatement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        // Bit flags for the alternatives already tried: 128 stands for EXECUTE, and 1 to 64 stand
        // for UPD through UPS in ladder order.
        uint jump__s = 0u;
        // Root index of the cursor, kept so LBacktrack__0 can reset to the rule's starting
        // position when every alternative fails.
        int jump_s = 0;

        Token sExec = default;
        TdsTableName tableName = default;
        TdsTableName tableName__q2 = default;
        Token operation = default;
        Token semicolon = default;

        if(!s.MλAlloc(ref c)) goto LNoAdvance;
        jump_s = c.c.RootIndex;
        if(!c.c.MoveNext()) goto LBacktrack__0;
        c.c.Save();

        // Bit 128 is cleared here so that EXECUTE is still available as the fallback if EXEC fails
        // now or the rest of the statement fails later.
        jump__s &= ~128u;
        if((c.c.Value is not Token)||!c.c.Value.MλMatch(Tokens._EXEC, this, default(RObjectType))) { MλFailed(c.c.Value); goto LHopQ_2; }

        MλMatched(c.c.Value);
      // Shared landing point for EXEC and for EXECUTE (reached from LHopQ_2), so both keywords
      // feed the same table-name and operation steps.
      LLoop__0:
        sExec = c.c.Value;
        c.c.Save();

        var lExec = c.c.CreateFragment();
        tableName = TableName(in lExec);
        // A failed table name unwinds to LHopQ_2. If EXEC had matched, bit 128 is still clear and
        // EXECUTE is tried against the same token; otherwise the rule fails.
        if(tableName.MλIsFail()) { c.c.Rollback(); goto LUnwindC_2; }

        c.c.Sync();
        c.c.Commit();
        // Only the committed copy tableName__q2 is passed to the factory, so the value is taken
        // only after TableName succeeded.
        tableName__q2 = tableName;

        if(!c.c.MoveNext()) goto LUnwindC_2;
        c.c.Save();

        // All operation bits are cleared each time this group is entered, so a retry through
        // EXECUTE tests every operation keyword again.
        jump__s &= ~2u;
        jump__s &= ~4u;
        jump__s &= ~8u;
        jump__s &= ~16u;
        jump__s &= ~32u;
        jump__s &= ~64u;
        jump__s &= ~1u;
        if((c.c.Value is not Token)||!c.c.Value.MλMatch(Tokens._UPDATE, this, default(RObjectType))) { MλFailed(c.c.Value); goto LHopQ_3; }

        MλMatched(c.c.Value);
      LLoop__1:
        operation = c.c.Value;
        // A missing token or a missing semicolon goes to LNoAdvance. That Restore lets LHopQ_3
        // test the remaining operation keywords at the same position.
        if(!c.c.MoveNext()) goto LNoAdvance;

        if((c.c.Value is not Token)||!c.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType))) { MλFailed(c.c.Value); goto LNoAdvance; }

        MλMatched(c.c.Value);
        semicolon = c.c.Value;
        goto LPush;

      LNoAdvance:
        c.c.Restore();

      // Each line runs at most once per entry into the group, since it sets its bit before
      // testing; a match jumps back to LLoop__1 to record the token as operation.
      LHopQ_3:
        if((jump__s & 1u) == 0u) { jump__s |= 1u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._UPD, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }
        if((jump__s & 2u) == 0u) { jump__s |= 2u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._INSERT, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }
        if((jump__s & 4u) == 0u) { jump__s |= 4u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._INS, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }
        if((jump__s & 8u) == 0u) { jump__s |= 8u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._DELETE, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }
        if((jump__s & 16u) == 0u) { jump__s |= 16u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._DEL, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }
        if((jump__s & 32u) == 0u) { jump__s |= 32u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._UPSERT, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }
        if((jump__s & 64u) == 0u) { jump__s |= 64u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._UPS, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }

        // Reached when none of the eight operation keywords can be followed by a semicolon;
        // control falls back to the EXEC/EXECUTE choice.
        c.c.Rollback();

      LUnwindC_2:
        c.c.Restore();

      LHopQ_2:
        if((jump__s & 128u) == 0u) { jump__s |= 128u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._EXECUTE, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__0; } MλFailed(c.c.Value); }

        c.c.Rollback();
      LBacktrack__0:
        c.c.Reset(jump_s);

        goto LNoMatch;

      LPush:
        c.c.SyncParent();
        // sExec holds whichever of EXEC or EXECUTE matched, and operation holds the short or long
        // operation keyword as written.
        return CreateTptExecuteStatement(sExec, tableName__q2, operation, semicolon);

      LNoMatch:
        return default;

    }

    /// <summary>
    /// Matches one or more DmlOptionsChoice items, then optional ArraySupport, SerializeOn and
    /// UseColumnNames in that fixed order. A part that is absent is left at its default value in
    /// the created node.
    /// </summary>
    protected TdsTptDmlOptions DmlOptions(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint jump__s = 0u;
        int jump_s = 0;
        int jump__lst_1 = 0;
        Slice<Token> __lst_1 = default;

        TdsTptDmlOptionsChoice dml_options_choice = default;
        // Stays null until the first choice matches; AddBinding is what creates and grows the
        // list.
        System.Collections.Generic.IList<TdsTptDmlOptionsChoice> dml_options_choice__q1 = default;
        TdsTptArraySupport arrSupport = default;
        TdsTptArraySupport arrSupport__q3 = default;
        TdsTptSerializeOn serializeOn = default;
        TdsTptSerializeOn serializeOn__q5 = default;
        TdsTptUseColumnNames use_column_names = default;
        TdsTptUseColumnNames use_column_names__q7 = default;

        // Snapshot copies of each optional part's committed value, taken before the part is
        // attempted and written back by the LUnwind blocks when it fails.
        var serializeOn__q14 = serializeOn__q5;
        var use_column_names__q16 = use_column_names__q7;
        var arrSupport__q17 = arrSupport__q3;
        int content__length = 0;
        if(!s.MλAlloc(ref c)) goto LUnwind__3;
        jump_s = c.c.RootIndex;
        jump__lst_1 = c.c.RootIndex + 1;
        // Count of committed choices, 0 while the list is still null; it is refreshed after every
        // successful AddBinding.
        content__length = (dml_options_choice__q1 is not null ? (dml_options_choice__q1).Count : 0);
      LLoopTop__1:
        c.c.Save();
        var lDmlOptionsChoice__q1 = c.c.CreateFragment();
        // Loop body: the choice is parsed repeatedly until one fails, and that failed attempt is
        // rolled back so the next part starts right after the last good choice.
        dml_options_choice = DmlOptionsChoice(in lDmlOptionsChoice__q1);
        if(dml_options_choice.MλIsFail()) { c.c.Rollback(); goto LLoopEnd__1; }

        c.c.Sync();
        c.c.Commit();
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dml_options_choice__q1, dml_options_choice);

        c.c.CreateSlice(jump__lst_1, ref __lst_1);

        content__length = (dml_options_choice__q1 is not null ? (dml_options_choice__q1).Count : 0);
        goto LLoopTop__1;

      LLoopEnd__1:
        Zenletia.Matchine.Runtime.MatcherOps.SetLength((dml_options_choice__q1), content__length);
        // A null list means not even one choice matched, so the whole rule fails and resets to the
        // start.
        if(dml_options_choice__q1 is null) goto LBacktrack__0;
        c.c.Save();

        jump__s &= ~4u;
        // The snapshot is refreshed before each attempt, so an unwind restores exactly the value
        // held on entry to this optional part.
        arrSupport__q17 = arrSupport__q3;
        c.c.Save();
        var largrSupport = c.c.CreateFragment();
        arrSupport = ArraySupport(in largrSupport);
        if(arrSupport.MλIsFail()) { c.c.Rollback(); goto LUnwind__1; }

        c.c.Sync();
        c.c.Commit();
        arrSupport__q3 = arrSupport;
      // Reached either after ArraySupport succeeds or from LUnwind__1 after it fails, so
      // SerializeOn is always attempted next.
      LHopQ_4:
        c.c.Save();

        jump__s &= ~2u;
        serializeOn__q14 = serializeOn__q5;
        c.c.Save();
        var lserializeOn = c.c.CreateFragment();
        serializeOn = SerializeOn(in lserializeOn);
        if(serializeOn.MλIsFail()) { c.c.Rollback(); goto LUnwind__2; }

        c.c.Sync();
        c.c.Commit();
        serializeOn__q5 = serializeOn;
      LHopQ_3:
        c.c.Save();

        jump__s &= ~1u;
        use_column_names__q16 = use_column_names__q7;
        c.c.Save();
        var luseColumnNames = c.c.CreateFragment();
        use_column_names = UseColumnNames(in luseColumnNames);
        // Success jumps straight to LPush; failure falls into LUnwind__3, which restores the
        // position and the prior (default) value and then also pushes, so this last part never
        // makes the rule fail.
        if(use_column_names.MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();
            use_column_names__q7 = use_column_names;
            goto LPush;
        }

      LUnwind__3:
        if((jump__s & 1u) == 0u)
        {
            jump__s |= 1u;
            c.c.Restore();
            use_column_names__q7 = use_column_names__q16;
            goto LPush;
        }

        c.c.Rollback();
      // On SerializeOn failure, bit 2 ensures the restore happens once and then continues at
      // LHopQ_3 with UseColumnNames. For example, choices followed only by use-column-names leave
      // both arrSupport__q3 and serializeOn__q5 at their defaults.
      LUnwind__2:
        if((jump__s & 2u) == 0u)
        {
            jump__s |= 2u;
            c.c.Restore();
            serializeOn__q5 = serializeOn__q14;
            goto LHopQ_3;
        }

        c.c.Rollback();
      // The same pattern for ArraySupport: restore once, then continue at LHopQ_4 with
      // SerializeOn.
      LUnwind__1:
        if((jump__s & 4u) == 0u)
        {
            jump__s |= 4u;
            c.c.Restore();
            arrSupport__q3 = arrSupport__q17;
            goto LHopQ_4;
        }

        c.c.Rollback();
      LBacktrack__0:
        c.c.Reset(jump_s);

        goto LNoMatch;

      LPush:
        c.c.SyncParent();
        // Receives the trimmed choice list and the committed copies of the optional parts, not the
        // raw per-attempt variables.
        return CreateTptDmlOptions(dml_options_choice__q1, arrSupport__q3, serializeOn__q5, use_column_names__q7);

      LNoMatch:
        return default;

    }

    /// <summary>
    /// Matches a mark-ignore or insert-for item followed by the ROWS keyword; without ROWS the
    /// choice fails and resets.
    /// </summary>
    protected TdsTptDmlOptionsChoice DmlOptionsChoice(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int jump_s = 0;

        Choice<TdsTptMarkIgnore, TdsTptInsertFor> markOrInsert = default;
        Choice<TdsTptMarkIgnore, TdsTptInsertFor> markOrInsert__q0 = default;
        Token rows = default;

        if(s.MλAlloc(ref c))
        {
            jump_s = c.c.RootIndex;
            c.c.Save();

            var lmarkIgnoreOrInsertFor = c.c.CreateFragment();
            markOrInsert = MarkIgnoreOrInsertFor(in lmarkIgnoreOrInsertFor);
            if(markOrInsert.MλIsFail())
            {
                c.c.Rollback();
                goto LBacktrack__0;
            }

            c.c.Sync();
            c.c.Commit();
            markOrInsert__q0 = markOrInsert;

            // Requires one side of the Choice to be set, so a default Choice that passed the fail
            // check still cannot count as a match.
            if((markOrInsert__q0.Value1 is not null) ||(markOrInsert__q0.Value2 is not null))
            {
                if(!c.c.MoveNext()) goto LBacktrack__0;

                // ROWS must be the very next token after the sub-rule; any other token rejects
                // this choice, which ends DmlOptions' loop.
                if((c.c.Value is not Token)||!c.c.Value.MλMatch(Tokens._ROWS, this, default(RObjectType))) { MλFailed(c.c.Value); goto LBacktrack__0; }

                MλMatched(c.c.Value);
                rows = c.c.Value;
                goto LPush;
            }
        }

      LBacktrack__0:
        c.c.Reset(jump_s);

        goto LNoMatch;

      LPush:
        c.c.SyncParent();
        return CreateTptDmlOptionsChoice(markOrInsert__q0, rows);

      LNoMatch:
        return default;

    }

    /// <summary>
    /// Ordered choice: TptMarkIgnore is tried first, and InsertFor only when it fails. The result
    /// holds whichever alternative matched first, or default when neither does.
    /// </summary>
    protected Choice<TdsTptMarkIgnore, TdsTptInsertFor> MarkIgnoreOrInsertFor(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int jump_s = 0;

        TdsTptMarkIgnore mark_ignore = default;
        TdsTptMarkIgnore mark_ignore__q2 = default;
        TdsTptInsertFor insert_for = default;
        TdsTptInsertFor insert_for__q4 = default;

        if(s.MλAlloc(ref c))
        {
            jump_s = c.c.RootIndex;
            c.c.Save();

            var lmarkIgnore = c.c.CreateFragment();
            mark_ignore = TptMarkIgnore(in lmarkIgnore);
            if(mark_ignore.MλIsFail())
            {
                c.c.Rollback();
                goto LBacktrack__0;
            }

            c.c.Sync();
            c.c.Commit();
            mark_ignore__q2 = mark_ignore;
            goto LPush__0;
        }

      LBacktrack__0:
        c.c.Reset(jump_s);

        goto LNoMatch__0;

      LPush__0:
        c.c.SyncParent();
        // The cast wraps the mark-ignore node as the first alternative of the Choice that callers
        // test through Value1 and Value2.
        return 
#nullable disable
            (Choice<TdsTptMarkIgnore, TdsTptInsertFor>)mark_ignore__q2;
#nullable enable

      LNoMatch__0:;
        // A new cursor is allocated from the same fragment s, so InsertFor starts at the same
        // token that TptMarkIgnore began on.
        if(s.MλAlloc(ref c))
        {
            jump_s = c.c.RootIndex;
            c.c.Save();

            var linsertFor = c.c.CreateFragment();
            insert_for = InsertFor(in linsertFor);
            if(insert_for.MλIsFail())
            {
                c.c.Rollback();
                goto LBacktrack__1;
            }

            c.c.Sync();
            c.c.Commit();
            insert_for__q4 = insert_for;
            goto LPush__1;
        }

      LBacktrack__1:
        c.c.Reset(jump_s);

        goto LNoMatch__1;

      LPush__1:
        c.c.SyncParent();
        return 
#nullable disable
            (Choice<TdsTptMarkIgnore, TdsTptInsertFor>)insert_for__q4;
#nullable enable

      LNoMatch__1:;

        return default;

    }

    /// <summary>
    /// Matches (MARK | IGNORE_) followed by a missing/extra or duplicate clause; the keyword token
    /// is kept as mark.
    /// </summary>
    protected TdsTptMarkIgnore TptMarkIgnore(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint jump__s = 0u;
        int jump_s = 0;

        Token mark = default;
        Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> missing_extra_or_duplicate = default;
        Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> missing_extra_or_duplicate__q1 = default;

        if(!s.MλAlloc(ref c)) goto LUnwindC_3;
        jump_s = c.c.RootIndex;
        if(!c.c.MoveNext()) goto LBacktrack__0;
        c.c.Save();

        jump__s &= ~1u;
        // Bit 1 records that IGNORE_ has been tried, so the fallback at LHopQ_2 runs at most once.
        if((c.c.Value is not Token)||!c.c.Value.MλMatch(Tokens._MARK, this, default(RObjectType))) { MλFailed(c.c.Value); goto LHopQ_2; }

        MλMatched(c.c.Value);
      LLoop__0:
        mark = c.c.Value;
        c.c.Save();

        var lmissingExtraOrDuplicate = c.c.CreateFragment();
        missing_extra_or_duplicate = MissingExtraOrDuplicate(in lmissingExtraOrDuplicate);
        // If the clause after MARK fails, LUnwindC_3 restores the position and IGNORE_ is tested
        // on the same keyword token; IGNORE_ always fails this test there, so the rule fails.
        if(missing_extra_or_duplicate.MλIsFail()) { c.c.Rollback(); goto LUnwindC_3; }

        c.c.Sync();
        c.c.Commit();
        missing_extra_or_duplicate__q1 = missing_extra_or_duplicate;

        // Accepts only a Choice holding one side; a default Choice falls through to the IGNORE_
        // retry or to failure.
        if((missing_extra_or_duplicate__q1.Value1 is not null) ||(missing_extra_or_duplicate__q1.Value2 is not null)) goto LPush;

      LUnwindC_3:
        c.c.Restore();

      // A match here re-enters LLoop__0, so IGNORE_ goes through the same clause parsing as MARK.
      LHopQ_2:
        if((jump__s & 1u) == 0u) { jump__s |= 1u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._IGNORE_, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__0; } MλFailed(c.c.Value); }
        c.c.Rollback();
      LBacktrack__0:
        c.c.Reset(jump_s);

        goto LNoMatch;

      LPush:
        c.c.SyncParent();
        return CreateTptMarkIgnore(mark, missing_extra_or_duplicate__q1);

      LNoMatch:
        return default;

    }

    /// <summary>
    /// Ordered choice between DmlMissingExtra and DmlDuplicate, with each attempt starting from the
    /// same fragment start.
    /// </summary>
    protected Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> MissingExtraOrDuplicate(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int jump_s = 0;

        TdsTptDmlMissingExtra dml_missing_extra = default;
        TdsTptDmlMissingExtra dml_missing_extra__q0 = default;
        TdsDmlDuplicate dml_duplicate = default;
        TdsDmlDuplicate dml_duplicate__q1 = default;

        if(s.MλAlloc(ref c))
        {
            jump_s = c.c.RootIndex;
            c.c.Save();

            var ldmlMissingExtra = c.c.CreateFragment();
            dml_missing_extra = DmlMissingExtra(in ldmlMissingExtra);
            if(dml_missing_extra.MλIsFail())
            {
                c.c.Rollback();
                goto LBacktrack__0;
            }

            c.c.Sync();
            c.c.Commit();
            dml_missing_extra__q0 = dml_missing_extra;
            goto LPush__0;
        }

      LBacktrack__0:
        c.c.Reset(jump_s);

        goto LNoMatch__0;

      LPush__0:
        c.c.SyncParent();
        return 
#nullable disable
            (Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate>)dml_missing_extra__q0;
#nullable enable

      LNoMatch__0:;
        // Only reached when DmlMissingExtra did not match; a fresh cursor from s re-reads the same
        // tokens for DmlDuplicate.
        if(s.MλAlloc(ref c))
        {
            jump_s = c.c.RootIndex;
            c.c.Save();

            var ldmlDuplicate = c.c.CreateFragment();
            dml_duplicate = DmlDuplicate(in ldmlDuplicate);
            if(dml_duplicate.MλIsFail())
            {
                c.c.Rollback();
                goto LBacktrack__1;
            }

            c.c.Sync();
            c.c.Commit();
            dml_duplicate__q1 = dml_duplicate;
            goto LPush__1;
        }

      LBacktrack__1:
        c.c.Reset(jump_s);

        goto LNoMatch__1;

      LPush__1:
        c.c.SyncParent();
        return 
#nullable disable
            (Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate>)dml_duplicate__q1;
#nullable enable

      LNoMatch__1:;

        return default;

    }

    /// <summary>
    /// Matches (MISSING | EXTRA) with an optional trailing (UPDATE | DELETE). The result keeps the
    /// first keyword as missing and the optional keyword as update, or default when it is absent.
    /// </summary>
    protected TdsTptDmlMissingExtra DmlMissingExtra(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint jump__s = 0u;
        int jump_s = 0;

        Token missing = default;
        Token update = default;

        // Prior value of update, written back when the optional keyword is absent, so update ends
        // up default in that case.
        Token update__q6 = update;
        if(!s.MλAlloc(ref c)) goto LNoAlloc;
        jump_s = c.c.RootIndex;
        if(!c.c.MoveNext()) goto LBacktrack__0;
        c.c.Save();

        jump__s &= ~4u;
        if((c.c.Value is not Token)||!c.c.Value.MλMatch(Tokens._MISSING, this, default(RObjectType))) { MλFailed(c.c.Value); goto LHopQ_2; }

        MλMatched(c.c.Value);
      LLoop__0:
        missing = c.c.Value;
        c.c.Save();

        // At the end of the fragment the optional keyword is absent. Bit 2 is set and the rule
        // succeeds with only MISSING or EXTRA.
        if(!c.c.MoveNext())
        {
            c.c.Restore();
            jump__s |= 2u;
            goto LPush;
        }

        jump__s &= ~2u;
        update__q6 = update;

        jump__s &= ~1u;
        // Bit 1 guards the DELETE fallback; UPDATE is tested first.
        if((c.c.Value is not Token)||!c.c.Value.MλMatch(Tokens._UPDATE, this, default(RObjectType))) { MλFailed(c.c.Value); goto LHopQ_3; }

        MλMatched(c.c.Value);
      LLoop__1:
        update = c.c.Value;
        goto LPush;

      // For "EXTRA DELETE", UPDATE fails, DELETE matches at this line and jumps to LLoop__1, which
      // stores it in update.
      LHopQ_3:
        if((jump__s & 1u) == 0u) { jump__s |= 1u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._DELETE, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__1; } MλFailed(c.c.Value); }
        // When neither UPDATE nor DELETE follows, the position is restored to just after
        // MISSING/EXTRA and the rule still succeeds. The next token is then left for the caller.
        if((jump__s & 2u) == 0u)
        {
            jump__s |= 2u;
            c.c.Restore();
            update = update__q6;
            goto LPush;
        }

        c.c.Rollback();
      LUnwindC_1:
        c.c.Restore();

      // EXTRA is tried only when MISSING did not match the first token.
      LHopQ_2:
        if((jump__s & 4u) == 0u) { jump__s |= 4u; if((c.c.Value is Token)&&c.c.Value.MλMatch(Tokens._EXTRA, this, default(RObjectType))) { MλMatched(c.c.Value); goto LLoop__0; } MλFailed(c.c.Value); }

        c.c.Rollback();
      LBacktrack__0:
        c.c.Reset(jump_s);

        goto LNoMatch;

      LNoAlloc:
        if((jump__s & 2u) == 0u)
        {
            c.c.Restore();
            goto LHopQ_3;
        }

        c.c.Rollback();
        goto LUnwindC_1;

      LPush:
        c.c.SyncParent();
        // missing holds whichever of MISSING or EXTRA matched, so the node's field name does not
        // tell which keyword was written.
        return CreateTptDmlMissingExtra(missing, update);

      LNoMatch:
        return default;

    }
}
