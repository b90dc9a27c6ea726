/*
 * Parses the table-partition description part of Oracle DDL from a token fragment into AST nodes,
 * using hand-unrolled backtracking matchers that return null when they do not match. Every rule
 * uses the same cursor protocol. It allocates a cursor from the incoming fragment and remembers
 * its root index. Save comes before each attempt. A failed attempt gets Rollback, and a failed
 * rule gets Reset back to the root index. A successful sub-rule gets Sync and Commit, and
 * SyncParent runs just before a node is built. TablePartitionDescription collects one or more
 * items, and each item is tried as an ordered list of alternatives in which the first match wins.
 * One alternative is an option sequence, which is itself one or more LOB, varray or nested-table
 * options.
 */
namespace Miberia.Ora.Parser;
public partial class OraParser : global::Miberia.AnsiSql.Parser.SqlParser
{
#pragma warning disable 0219, 0162, 8981
/// <summary>
/// Matches an optional NOT followed by the four keywords SUBSTITUTABLE AT ALL LEVELS. It first
/// tries with NOT and retries without it from the saved position, so that "NOT SUBSTITUTABLE AT ALL
/// LEVELS" and "SUBSTITUTABLE AT ALL LEVELS" both parse. It returns null when neither attempt
/// matches.
/// </summary>
protected virtual global::Miberia.Ora.Sql.Ast.OraSubstitutableAtAllLevels SubstitutableAtAllLevels(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
{
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
   uint λflags = default(uint);
   int λidx = default(int);
   global::Zenletia.Parsers.Coco.Token λ0 = null; global::Zenletia.Parsers.Coco.Token λ1 = null; global::Zenletia.Parsers.Coco.Token λ2 = null; global::Zenletia.Parsers.Coco.Token λ3 = null; global::Zenletia.Parsers.Coco.Token λ4 = null;
   // λ5 keeps the value λ0 had before the optional NOT was tried, so the retry without NOT can put
   // the binding back to null.
   var λ5 = λ0;
    // If no cursor can be allocated, control jumps straight to the retry logic at λΦ.
    if (!s.MλAlloc(ref  c))
        goto λΦ;
    λidx = c.RootIndex;
    // The saved position sits before the optional NOT, and the retry at λΦ returns the cursor to
    // it with Restore.
    c.Save();
    // Bit 1 of λflags means the attempt without NOT is the one now running. With no first token at
    // all, NOT is skipped and this bit is set at once.
    if (!c.MoveNext())
        λflags |= 1U;
    else
    {
        λflags &= ~1U;
        λ5 = λ0;
        // A first token other than NOT sends control to λΦ, which replays the sequence from the
        // saved position without NOT.
        if ((c.Value == null? (global::Miberia.AnsiSql.Parser.Tokens._NOT, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.AnsiSql.Parser.Tokens._NOT, this))) 
        {
            MλMatched(c.Value);
            λ0 = c.Value;
        }
        else
        {
            MλFailed(c.Value);
            goto λΦ;
        }
    }
    // This is the entry point for the four-keyword sequence, reached both after a matched NOT and
    // from the retry at λΦ.
    λ_0:;
    // The else branches bind to the inner keyword tests. When MoveNext finds no token, MλFailed is
    // not called and control falls through to λΦ.
    if (c.MoveNext())
    if ((c.Value == null? (global::Miberia.Ora.Parser.Tokens._SUBSTITUTABLE, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.Ora.Parser.Tokens._SUBSTITUTABLE, this))) 
    {
        MλMatched(c.Value);
        λ1 = c.Value;
        if (c.MoveNext())
        if ((c.Value == null? (global::Miberia.AnsiSql.Parser.Tokens._AT, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.AnsiSql.Parser.Tokens._AT, this))) 
        {
            MλMatched(c.Value);
            λ2 = c.Value;
            if (c.MoveNext())
            if ((c.Value == null? (global::Miberia.AnsiSql.Parser.Tokens._ALL, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.AnsiSql.Parser.Tokens._ALL, this))) 
            {
                MλMatched(c.Value);
                λ3 = c.Value;
                if (c.MoveNext())
                if ((c.Value == null? (global::Miberia.Ora.Parser.Tokens._LEVELS, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.Ora.Parser.Tokens._LEVELS, this))) 
                {
                    MλMatched(c.Value);
                    λ4 = c.Value;
                    // All four keywords matched, so control skips the failure handling and goes on
                    // to build the node.
                    goto λ_1;
                }
                else
                    MλFailed(c.Value);
            }
            else
                MλFailed(c.Value);
        }
        else
            MλFailed(c.Value);
    }
    else
        MλFailed(c.Value);
    λΦ:;
    // On the first failure bit 1 is clear, so the cursor is restored and the sequence runs again
    // without NOT. For "NOT SUBSTITUTABLE AT ALL LEVELS" whose tail fails, the retry compares NOT
    // against SUBSTITUTABLE, fails with the bit set, and the method returns null.
    if ((λflags & 1U) == 0U)
    {
        c.Restore();
        λflags |= 1U;
        λ0 = λ5;
        goto λ_0;
    }
    else
    {
        // Both attempts have failed, so the cursor is rolled back and reset to where this rule
        // started.
        c.Rollback();
        c.Reset(λidx);
    }
    goto λ_2;
    λ_1:;
    c.SyncParent();
    // λ0 is null when the match came from the attempt without NOT, and is the NOT token otherwise.
    return CreateSubstitutableAtAllLevels(λ0, λ1, λ2, λ3, λ4);
    λ_2:;
    return null;
}
#pragma warning restore 0219, 0162, 8981
#pragma warning disable 0219, 0162, 8981
/// <summary>
/// Matches one or more table-partition description items in a row and wraps the collected list in a
/// single node. It returns null when no item matches at all.
/// </summary>
protected virtual global::Miberia.Ora.Sql.Ast.OraTablePartitionDescription TablePartitionDescription(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
{
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
   uint λflags = default(uint);
   int λidx = default(int);
   global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionItem λ0 = null; System.Collections.Generic.IList<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionItem> λ1 = null; int λ2 = 0;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        λflags &= ~1U;
        // λ2 tracks the list length after the last accepted item. SetLength later trims the list
        // to that count.
        λ2 = λ1 == null? 0 : λ1.Count;
        while (true)
        {
            // Each pass saves the position, so a failed item attempt can be rolled back to the end
            // of the last accepted item.
            c.Save();
            global::Miberia.Ora.Parser.OraParser parser = this;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> λ3 = c.CreateFragment();
            λ0 = parser.TablePartitionDescriptionItem(λ3);
            // The loop ends on the first item that fails, which leaves the cursor just past the
            // last item that matched.
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionItem>(λ0))
            {
                c.Rollback();
                break;
            }
            else
            {
                c.Sync();
                c.Commit();
                // λ1 starts null and is passed by reference, so AddBinding is what fills it as
                // items are accepted.
                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionItem, global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionItem>(ref λ1, λ0);
                // Bit 1 records that at least one item matched, which is the rule's one-or-more
                // requirement.
                λflags |= 1U;
                λ2 = λ1 == null? 0 : λ1.Count;
            }
        }
        // For example, two matching items followed by an unrelated token give λ2 = 2, and the list
        // is passed on with that length.
        if ((λflags & 1U) != 0U)
        {
            global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionItem>(λ1, λ2);
            goto λ_0;
        }
    }
    {
        // This block is reached when no cursor could be allocated or when not even one item
        // matched. The rule then resets and returns null.
        c.Reset(λidx);
        goto λ_1;
    }
    λ_0:;
    c.SyncParent();
    return CreateTablePartitionDescription(λ1);
    λ_1:;
    return null;
}
#pragma warning restore 0219, 0162, 8981
#pragma warning disable 0219, 0162, 8981
/// <summary>
/// Parses one description item by trying alternatives in a fixed order, and the first one that
/// matches is returned. The order is: INTERNAL or EXTERNAL keyword, deferred segment creation,
/// read-only clause, indexing clause, segment attributes, table or prefix compression, in-memory
/// clause, ILM clause, overflow, and an option sequence. Because the search stops at the first
/// match, a later alternative that could match more tokens is never reached once an earlier one
/// succeeds. The method returns null only when all alternatives fail.
/// </summary>
protected virtual global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionItem TablePartitionDescriptionItem(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
{
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
   uint λflags = default(uint);
   int λidx = default(int);
   global::Zenletia.Parsers.Coco.Token λ0 = null;
    // If allocation fails, control goes to λ_0, which restores and then runs the EXTERNAL check at
    // λΦ.
    if (!s.MλAlloc(ref  c))
        goto λ_0;
    λidx = c.RootIndex;
    // With no token at all, the keyword alternative is skipped and the reset at λ_1 leads on to
    // the next alternative.
    if (!c.MoveNext())
        goto λ_1;
    c.Save();
    λflags &= ~1U;
    // Bit 1 is cleared here so that λΦ makes exactly one extra check, for EXTERNAL, against the
    // same current token.
    if ((c.Value == null? (global::Miberia.Ora.Parser.Tokens._INTERNAL, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.Ora.Parser.Tokens._INTERNAL, this)) == false)
    {
        MλFailed(c.Value);
        goto λΦ;
    }
    else
        MλMatched(c.Value);
    // Both keyword branches meet here, so λ0 holds whichever of INTERNAL or EXTERNAL matched.
    λΞ:;
    λ0 = c.Value;
    goto λ_2;
    λΦ:;
    // No MoveNext happens before this test, so EXTERNAL is compared against the same token that
    // failed the INTERNAL test.
    if ((λflags & 1U) == 0U)
    {
        λflags |= 1U;
        if ((c.Value == null? (global::Miberia.AnsiSql.Parser.Tokens._EXTERNAL, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.AnsiSql.Parser.Tokens._EXTERNAL, this))) 
        {
            MλMatched(c.Value);
            goto λΞ;
        }
        else
            MλFailed(c.Value);
    }
    // Neither keyword matched, so the cursor is rolled back and reset before the next alternative
    // is tried.
    c.Rollback();
    λ_1:;
    c.Reset(λidx);
    goto λ_3;
    λ_0:;
    c.Restore();
    goto λΦ;
    λ_2:;
    c.SyncParent();
    // ToInternalExternalKeyword turns the matched token into the keyword value stored on the item
    // node.
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionInternalExternalItem (ToInternalExternalKeyword(λ0));
    λ_3:;
    // From here on, each alternative allocates a cursor afresh from s and sets λidx again, so
    // every alternative starts at the same first token.
    global::Miberia.Ora.Sql.Ast.OraDeferredSegmentCreation λ1 = null; global::Miberia.Ora.Sql.Ast.OraDeferredSegmentCreation λ2 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s1 = c.CreateFragment();
        λ1 = parser.DeferredSegmentCreation(s1);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraDeferredSegmentCreation>(λ1))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ2 = λ1;
            goto λ_4;
        }
    }
    // Reached when allocation fails or when deferred segment creation does not match. The reset at
    // this point lets the read-only alternative start cleanly.
    c.Reset(λidx);
    goto λ_5;
    λ_4:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionDeferredSegmentItem (λ2);
    λ_5:;
    global::Miberia.Ora.Sql.Ast.OraReadOnlyClause λ3 = null; global::Miberia.Ora.Sql.Ast.OraReadOnlyClause λ4 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2 = c.CreateFragment();
        λ3 = parser.ReadOnlyClause(s2);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraReadOnlyClause>(λ3))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ4 = λ3;
            goto λ_6;
        }
    }
    c.Reset(λidx);
    goto λ_7;
    λ_6:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionReadOnlyClauseItem (λ4);
    λ_7:;
    global::Miberia.Ora.Sql.Ast.OraIndexingClause λ5 = null; global::Miberia.Ora.Sql.Ast.OraIndexingClause λ6 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s3 = c.CreateFragment();
        λ5 = parser.IndexingClause(s3);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraIndexingClause>(λ5))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ6 = λ5;
            goto λ_8;
        }
    }
    c.Reset(λidx);
    goto λ_9;
    λ_8:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionIndexingClauseItem (λ6);
    λ_9:;
    global::Miberia.Ora.Sql.Ast.OraSegmentAttributesClause λ7 = null; global::Miberia.Ora.Sql.Ast.OraSegmentAttributesClause λ8 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s4 = c.CreateFragment();
        λ7 = parser.SegmentAttributeClause(s4);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraSegmentAttributesClause>(λ7))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ8 = λ7;
            goto λ_10;
        }
    }
    c.Reset(λidx);
    goto λ_11;
    λ_10:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionSegmentAttributesItem (λ8);
    λ_11:;
    // Compression, overflow and the option sequence are returned as they are, without a wrapper
    // node, unlike the other alternatives.
    global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression λ9 = null; global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression λ10 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s5 = c.CreateFragment();
        λ9 = parser.TableOrPrefixCompression(s5);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression>(λ9))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ10 = λ9;
            goto λ_12;
        }
    }
    c.Reset(λidx);
    goto λ_13;
    λ_12:;
    c.SyncParent();
    // The compression node is returned directly as the item result.
    return λ10;
    λ_13:;
    global::Miberia.Ora.Sql.Ast.OraInmemoryClause λ13 = null; global::Miberia.Ora.Sql.Ast.OraInmemoryClause λ14 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s7 = c.CreateFragment();
        λ13 = parser.InmemoryClause(s7);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraInmemoryClause>(λ13))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ14 = λ13;
            goto λ_16;
        }
    }
    c.Reset(λidx);
    goto λ_17;
    λ_16:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionInmemoryClauseItem (λ14);
    λ_17:;
    global::Miberia.Ora.Sql.Ast.OraIlmClause λ15 = null; global::Miberia.Ora.Sql.Ast.OraIlmClause λ16 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s8 = c.CreateFragment();
        λ15 = parser.IlmClause(s8);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraIlmClause>(λ15))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ16 = λ15;
            goto λ_18;
        }
    }
    c.Reset(λidx);
    goto λ_19;
    λ_18:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionIlmClauseItem (λ16);
    λ_19:;
    global::Miberia.Ora.Sql.Ast.OraOverFlow λ17 = null; global::Miberia.Ora.Sql.Ast.OraOverFlow λ18 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s9 = c.CreateFragment();
        λ17 = parser.OverFlow(s9);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraOverFlow>(λ17))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ18 = λ17;
            goto λ_20;
        }
    }
    c.Reset(λidx);
    goto λ_21;
    λ_20:;
    c.SyncParent();
    // The overflow node is returned directly as the item result.
    return λ18;
    λ_21:;
    // This option-sequence alternative comes last, so it is tried only after every single-clause
    // alternative has failed.
    global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem λ19 = null; global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem λ20 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s10 = c.CreateFragment();
        λ19 = parser.TablePartitionDescriptionOptionSequence(s10);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem>(λ19))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ20 = λ19;
            goto λ_22;
        }
    }
    c.Reset(λidx);
    goto λ_23;
    λ_22:;
    c.SyncParent();
    return λ20;
    λ_23:;
    // None of the alternatives matched. Returning null is what makes the loop in
    // TablePartitionDescription stop.
    return null;
}
#pragma warning restore 0219, 0162, 8981
#pragma warning disable 0219, 0162, 8981
/// <summary>
/// Matches one or more description options in a row and wraps the list in a single item node. It
/// follows the same accumulate-then-trim pattern as TablePartitionDescription and returns null when
/// no option matches.
/// </summary>
protected virtual global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOptionItem TablePartitionDescriptionOptionSequence(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
{
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
   uint λflags = default(uint);
   int λidx = default(int);
   global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOption λ0 = null; System.Collections.Generic.IList<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOption> λ1 = null; int λ2 = 0;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        λflags &= ~1U;
        λ2 = λ1 == null? 0 : λ1.Count;
        while (true)
        {
            c.Save();
            global::Miberia.Ora.Parser.OraParser parser = this;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> λ3 = c.CreateFragment();
            // Each option is parsed from a fresh fragment at the current cursor position. Its
            // failure ends the loop without consuming any tokens.
            λ0 = parser.TablePartitionDescriptionOption(λ3);
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOption>(λ0))
            {
                c.Rollback();
                break;
            }
            else
            {
                c.Sync();
                c.Commit();
                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOption, global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOption>(ref λ1, λ0);
                λflags |= 1U;
                λ2 = λ1 == null? 0 : λ1.Count;
            }
        }
        // Bit 1 is set only after an option has been accepted, so an empty run falls through to
        // the reset and returns null.
        if ((λflags & 1U) != 0U)
        {
            global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOption>(λ1, λ2);
            goto λ_0;
        }
    }
    {
        c.Reset(λidx);
        goto λ_1;
    }
    λ_0:;
    c.SyncParent();
    // CreateTablePartitionDescriptionOption receives the list already trimmed to λ2 entries by
    // SetLength.
    return CreateTablePartitionDescriptionOption(λ1);
    λ_1:;
    return null;
}
#pragma warning restore 0219, 0162, 8981
#pragma warning disable 0219, 0162, 8981
/// <summary>
/// Parses a single description option by trying, in order, a LOB storage clause, varray column
/// properties and nested-table column properties. Each match is wrapped in its own option node, and
/// the method returns null when none matches.
/// </summary>
protected virtual global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionOption TablePartitionDescriptionOption(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
{
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
   int λidx = default(int);
   global::Miberia.Ora.Sql.Ast.OraLobStorageClause λ0 = null; global::Miberia.Ora.Sql.Ast.OraLobStorageClause λ1 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> λ2 = c.CreateFragment();
        λ0 = parser.LobStorageClause(λ2);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraLobStorageClause>(λ0))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ1 = λ0;
            goto λ_0;
        }
    }
    {
        // Reached when allocation fails or when the LOB storage clause does not match, so the
        // varray alternative starts from the rule's root index.
        c.Reset(λidx);
        goto λ_1;
    }
    λ_0:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionLobStorage (λ1);
    λ_1:;
    global::Miberia.Ora.Sql.Ast.OraVarrayColProperties λ3 = null; global::Miberia.Ora.Sql.Ast.OraVarrayColProperties λ4 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s1 = c.CreateFragment();
        λ3 = parser.VarrayColProperties(s1);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraVarrayColProperties>(λ3))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ4 = λ3;
            goto λ_2;
        }
    }
    // Resetting here lets the nested-table alternative start from the same first token as the
    // previous two attempts.
    c.Reset(λidx);
    goto λ_3;
    λ_2:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionVarrayColProperties (λ4);
    λ_3:;
    global::Miberia.Ora.Sql.Ast.OraNestedTableColProperties λ5 = null; global::Miberia.Ora.Sql.Ast.OraNestedTableColProperties λ6 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2 = c.CreateFragment();
        λ5 = parser.NestedTableColProperties(s2);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraNestedTableColProperties>(λ5))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ6 = λ5;
            goto λ_4;
        }
    }
    c.Reset(λidx);
    goto λ_5;
    λ_4:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTablePartitionDescriptionNestedTable (λ6);
    λ_5:;
    return null;
}
#pragma warning restore 0219, 0162, 8981
#pragma warning disable 0219, 0162, 8981
/// <summary>
/// Matches the OVERFLOW keyword followed by zero or more segment attribute items. Unlike the
/// one-or-more loops above, this loop has no flag check, so OVERFLOW on its own is enough to
/// succeed.
/// </summary>
protected virtual global::Miberia.Ora.Sql.Ast.OraOverFlow OverFlow(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
{
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
   int λidx = default(int);
   global::Zenletia.Parsers.Coco.Token λ0 = null; global::Miberia.AnsiSql.AST.SqlClause λ1 = null; System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlClause> λ2 = null; int λ3 = 0;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        if (c.MoveNext())
        if ((c.Value == null? (global::Miberia.AnsiSql.Parser.Tokens._OVERFLOW, false).Item2 : c.Value.MλMatch <global::Zenletia.Matchine.Runtime.Matcher.RObjectType> (global::Miberia.AnsiSql.Parser.Tokens._OVERFLOW, this))) 
        {
            MλMatched(c.Value);
            λ0 = c.Value;
            // λ3 is the running length of the attribute list, and it stays 0 while λ2 is null.
            λ3 = λ2 == null? 0 : λ2.Count;
            while (true)
            {
                c.Save();
                global::Miberia.Ora.Parser.OraParser parser = this;
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s1 = c.CreateFragment();
                λ1 = parser.SegmentAttributeItem(s1);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlClause>(λ1))
                {
                    c.Rollback();
                    // The first attribute that fails ends the loop, and the cursor is left just
                    // after the last attribute that matched.
                    break;
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Miberia.AnsiSql.AST.SqlClause, global::Miberia.AnsiSql.AST.SqlClause>(ref λ2, λ1);
                    λ3 = λ2 == null? 0 : λ2.Count;
                }
            }
            // With no attributes, λ2 is still null here, and that null list with length 0 goes on
            // to SetLength and CreateOverFlow.
            global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<global::Miberia.AnsiSql.AST.SqlClause>(λ2, λ3);
            goto λ_0;
        }
        else
            MλFailed(c.Value);
    }
    {
        // Reached when allocation fails or when the first token is not OVERFLOW, so the rule
        // resets and returns null.
        c.Reset(λidx);
        goto λ_1;
    }
    λ_0:;
    c.SyncParent();
    return CreateOverFlow(λ0, λ2);
    λ_1:;
    return null;
}
#pragma warning restore 0219, 0162, 8981
#pragma warning disable 0219, 0162, 8981
/// <summary>
/// Tries table compression first and prefix compression second. Either result is wrapped in the
/// same node type through the constructor overload that matches its static type. The method returns
/// null if neither matches.
/// </summary>
protected virtual global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression TableOrPrefixCompression(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
{
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
   int λidx = default(int);
   global::Miberia.Ora.Sql.Ast.OraTableCompression λ0 = null; global::Miberia.Ora.Sql.Ast.OraTableCompression λ1 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> λ2 = c.CreateFragment();
        λ0 = parser.TableCompression(λ2);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraTableCompression>(λ0))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ1 = λ0;
            goto λ_0;
        }
    }
    {
        // Reached when allocation fails or when table compression does not match, so the prefix
        // compression attempt starts from the same root index.
        c.Reset(λidx);
        goto λ_1;
    }
    λ_0:;
    c.SyncParent();
    return new global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression (λ1);
    λ_1:;
    global::Miberia.Ora.Sql.Ast.OraPrefixCompression λ3 = null; global::Miberia.Ora.Sql.Ast.OraPrefixCompression λ4 = null;
    if (s.MλAlloc(ref  c))
    {
        λidx = c.RootIndex;
        c.Save();
        global::Miberia.Ora.Parser.OraParser parser = this;
        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s1 = c.CreateFragment();
        λ3 = parser.PrefixCompression(s1);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Ora.Sql.Ast.OraPrefixCompression>(λ3))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            λ4 = λ3;
            goto λ_2;
        }
    }
    c.Reset(λidx);
    goto λ_3;
    λ_2:;
    c.SyncParent();
    // This call goes to the constructor overload that takes a prefix compression, while the one
    // above takes a table compression.
    return new global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression (λ4);
    λ_3:;
    return null;
}
#pragma warning restore 0219, 0162, 8981
}
