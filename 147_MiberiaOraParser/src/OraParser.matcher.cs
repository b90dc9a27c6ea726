/*
 * Recognizes a group of Oracle storage clauses from a token fragment by backtracking. Each method
 * matches the grammar rule written above it and returns a node built by a Create… factory, or null
 * when the rule does not match. A method allocates a cursor from the incoming fragment with
 * MλAlloc, records its root index as a mark, and resets to that mark when an alternative fails, so
 * the caller can try its own next choice. Nested rules get a child fragment from CreateFragment
 * after a Save; a failed child is undone with Rollback, a successful one is kept with Sync and
 * Commit, and SyncParent precedes each successful return. Ordered choices return the first
 * alternative that matches, and an optional part is retried as absent by restoring a saved
 * position, with bits in a local uint recording which retries were already made.
 */
namespace Miberia.Ora.Parser
{
    using AST = Miberia.Ora.Sql.Ast;
    using MSql = Miberia.AnsiSql.AST;
    using Coco = Zenletia.Parsers.Coco;
    using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;
    using System.Collections.Generic;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime.Matcher;
    
    /// <summary>
    /// Parse an ORACLE SQL source into a Concrete Syntax Tree (CST).
    /// </summary>
    public partial class OraParser : SqlParser
    {
        /* 
         * mappingPctthresholdPrefix =
         *     mappingTableClause
         *   | pctthresholdInteger
         *   | prefixCompression
         * 
         */

        protected virtual AST.OraMappingPctthresholdPrefix MappingPctthresholdPrefix(in Fragment<Coco::Token> s)
        {
            // mark holds the root index recorded when a cursor is allocated; Reset(mark) returns
            // there before each new alternative so every alternative starts from the same token.
            CursorForFragment<Coco::Token> c = default;
            int mark = 0;
            if (s.MλAlloc(ref c))
            {
                // The for loop with a true condition runs at most once; it is a block that break
                // can leave when mappingTableClause fails, falling through to the reset and the
                // next alternative.
                for (mark = c.c.RootIndex; true;)
                {   //  <a> mappingTableClause 
                    // Save marks the position before the sub-rule so that Rollback can undo
                    // whatever the child fragment consumed if the child fails.
                    c.c.Save();
                    Fragment<Coco::Token> s2 = c.c.CreateFragment();
                    AST.OraMappingTableClause t1 = MappingTableClause(in s2);
                    // Null is the failure value of every rule in this class, so MλIsFail decides
                    // whether the child matched.
                    if (FailTest.MatcherOps.MλIsFail(t1))
                    {
                        c.c.Rollback();
                        break;
                    }
                    // On success the child's progress is carried back into this cursor with Sync
                    // and Commit, then SyncParent passes it on to the caller's fragment before
                    // returning.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    // Exactly one of the three factory arguments is non-null, which tells the node
                    // which alternative matched; here it is the mapping table clause.
                    return CreateMappingPctthresholdPrefix(t1, null, null);
                }
            }
            c.c.Reset(mark);
            {   //  <b> pctthresholdInteger 
                // The cursor is allocated afresh for each alternative, reusing the same variable c
                // and overwriting mark.
                if (s.MλAlloc(ref c))
                {
                    for (mark = c.c.RootIndex; true;)
                    {
                        c.c.Save();
                        Fragment<Coco::Token> s2 = c.c.CreateFragment();
                        AST.OraPctthresholdInteger pctthresholdInt = PctthresholdInteger(in s2);
                        if (FailTest.MatcherOps.MλIsFail(pctthresholdInt))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        // For input such as PCTTHRESHOLD 20 the first alternative fails on its
                        // first keyword, and this second alternative returns with only the middle
                        // argument set.
                        return CreateMappingPctthresholdPrefix(null, pctthresholdInt, null);
                    }
                }
                c.c.Reset(mark);
            }
            {   //  <c> prefixCompression 
                if (s.MλAlloc(ref c))
                {
                    for (mark = c.c.RootIndex; true;)
                    {
                        c.c.Save();
                        Fragment<Coco::Token> s2 = c.c.CreateFragment();
                        AST.OraPrefixCompression t2 = PrefixCompression(in s2);
                        if (FailTest.MatcherOps.MλIsFail(t2))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        // Reached only when both earlier alternatives failed; only the last
                        // argument is set.
                        return CreateMappingPctthresholdPrefix(null, null, t2);
                    }
                }
                c.c.Reset(mark);
            }
            // Null when none of the three alternatives matched, after each reset left the caller's
            // position where it started.
            return null;
        }

        /**
         * pctthresholdInteger =
         *   "PCTTHRESHOLD" "INT_VALUE"
         */

        protected virtual AST.OraPctthresholdInteger PctthresholdInteger(in Fragment<Coco::Token> s)
        {
            CursorForFragment<Coco::Token> c = default;
            int mark = 0;
            Coco::Token pctthreshold = default;
            Coco::Token intValue = default;
            if (s.MλAlloc(ref c))
            {
                for (mark = c.c.RootIndex; true;)
                {
                    // MoveNext failing means the fragment ran out of tokens; breaking leads to the
                    // reset and a null result.
                    if (!c.c.MoveNext())
                        break;
                    // Each token test checks for null before MλMatch, then reports the outcome
                    // through MλFailed or MλMatched before binding the token or giving up.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PCTTHRESHOLD, this, default)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    pctthreshold = c.c.Value;
                    if (!c.c.MoveNext())
                        break;
                    // The integer uses the ANSI SQL token set's _INTCON kind, while the keyword
                    // uses the Oracle Tokens class.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    intValue = c.c.Value;
                    // SyncParent runs only once both tokens are matched, so a lone PCTTHRESHOLD
                    // keyword leaves the caller's position unchanged.
                    c.c.SyncParent();
                    return CreatePctthresholdInteger(pctthreshold, intValue);
                }
            }
            c.c.Reset(mark);
            return null;
        }

        /*
         * mappingTableClause =
         *     mappingTable
         *   | "NOMAPPING"
         */

        protected virtual AST.OraMappingTableClause MappingTableClause(in Fragment<Coco::Token> s)
        {
            CursorForFragment<Coco::Token> c = default;
            int mark = 0;
            if (s.MλAlloc(ref c))
            {
                for (mark = c.c.RootIndex; true;)
                {   //  <a> mappingTable 
                    c.c.Save();
                    Fragment<Coco::Token> s2 = c.c.CreateFragment();
                    AST.OraMappingTable t1 = MappingTable(in s2);
                    if (FailTest.MatcherOps.MλIsFail(t1))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateMappingTableClause(t1, null);
                }
            }
            // The NOMAPPING alternative starts again from the mark, so a partial MAPPING match
            // consumed nothing here.
            c.c.Reset(mark);
            {   //  <b> "NOMAPPING" 
                if (s.MλAlloc(ref c))
                {
                    for (mark = c.c.RootIndex; true;)
                    {
                        if (!c.c.MoveNext())
                            break;
                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NOMAPPING, this, default)))
                        {
                            MλFailed(c.c.Value);
                            break;
                        }
                        MλMatched(c.c.Value);
                        Coco::Token nomapping = c.c.Value;
                        c.c.SyncParent();
                        // The second factory argument is set only for NOMAPPING, the first only
                        // for MAPPING TABLE.
                        return CreateMappingTableClause(null, nomapping);
                    }
                }
                c.c.Reset(mark);
            }
            return null;
        }

        /* 
         * mappingTable =
         *     "MAPPING" "TABLE"
         */

        protected virtual AST.OraMappingTable MappingTable(in Fragment<Coco::Token> s)
        {
            CursorForFragment<Coco::Token> c = default;
            int mark = 0;
            Coco::Token mapping = default;
            Coco::Token table = default;
            if (s.MλAlloc(ref c))
            {
                for (mark = c.c.RootIndex; true;)
                {
                    // The two keywords must appear in order; MAPPING followed by any token other
                    // than TABLE, or by no token, resets to the mark and returns null.
                    if (!c.c.MoveNext())
                        break;
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MAPPING, this, default)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    mapping = c.c.Value;
                    if (!c.c.MoveNext())
                        break;
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    table = c.c.Value;
                    c.c.SyncParent();
                    return CreateMappingTable(mapping, table);
                }
            }
            c.c.Reset(mark);
            return null;
        }

        /*
         * indexOrgOverflowClause =
         *     ["INCLUDING" name] "OVERFLOW" {segmentAttributeItem}
         */

        protected virtual AST.OraIndexOrgOverflowClause IndexOrgOverflowClause(in Fragment<Coco::Token> s)
        {
            CursorForFragment<Coco::Token> c = default;
            // Bit 1 of cp records that the optional INCLUDING name prefix has already been treated
            // as absent, so the retry in the loop below happens at most once.
            uint cp = 0;
            int mark = 0;
            Coco::Token including = default;
            MSql.SqlName t3 = default;
            MSql.SqlName ident = default;
            Coco::Token overflow = default;
            MSql.SqlClause t4 = default;
            IList<MSql.SqlClause> items = default;
            int t5 = 0;
            // t6 keeps a snapshot of the prefix bindings taken before the prefix is tried, so the
            // retry can put them back.
            o<MSql.SqlName, Coco::Token> t6 = null;
            // failed is cleared once a cursor is allocated; a failed INCLUDING keyword or name
            // sets it again so the loop skips straight to the retry.
            bool failed = true;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                // This Save marks the start of the optional prefix; Restore in the loop returns
                // here when the prefix is dropped.
                c.c.Save();
                failed = false;
                if (!c.c.MoveNext())
                {
                    // With no token at all there is nothing to drop, so bit 1 is set now and the
                    // loop will not retry the prefix.
                    cp |= 1;
                }
                else
                {
                    // Clears bit 1 (the mask is ~1 as uint) so the prefix may still be retried as
                    // absent.
                    cp &= 4294967294;
                    // The snapshot holds default values, since nothing has bound ident or
                    // including yet at this point.
                    t6 = new(ident, including);
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INCLUDING, this, default)))
                    {
                        MλFailed(c.c.Value);
                        failed = true;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        including = c.c.Value;
                        c.c.Save();
                        Fragment<Coco::Token> s2 = c.c.CreateFragment();
                        // Name takes the fragment by ref, unlike the other sub-rules here which
                        // take it by in.
                        t3 = Name(ref s2);
                        if (FailTest.MatcherOps.MλIsFail(t3))
                        {
                            c.c.Rollback();
                            failed = true;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            ident = t3;
                        }
                    }
                }
            }
            // Each pass tries OVERFLOW at the current position. For input starting with OVERFLOW,
            // the INCLUDING test fails, failed is set, the loop restores to the saved start, sets
            // bit 1, and on the second pass matches OVERFLOW as the first token.
            while (true)
            {
                if (!failed && c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OVERFLOW, this, default))
                    {
                        MλMatched(c.c.Value);
                        overflow = c.c.Value;
                        // t5 holds the list length after each successful item: AddBinding appends
                        // the item in the increment step and t5 is reread from items, which stays
                        // null until the first item is added.
                        for (t5 = items == null ? 0 : items.Count; true; MatcherOps.AddBinding(ref items, t4), t5 = items == null ? 0 : items.Count)
                        {
                            c.c.Save();
                            Fragment<Coco::Token> s3 = c.c.CreateFragment();
                            t4 = SegmentAttributeItem(in s3);
                            if (FailTest.MatcherOps.MλIsFail(t4))
                            {
                                // A failing item ends the repetition without failing the rule,
                                // since the braces in the grammar allow zero items.
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                        }
                        // SetLength trims items to t5; after two items matched and a third failed,
                        // t5 is 2 and the list keeps those two.
                        MatcherOps.SetLength(items, t5);
                        c.c.SyncParent();
                        // including and ident are still default when the prefix was absent or
                        // dropped.
                        return CreateIndexOrgOverflowClause(including, ident, overflow, items);
                    }
                    MλFailed(c.c.Value);
                }
                // Only if the prefix has not yet been dropped: return to before it, put back the
                // snapshot bindings and try OVERFLOW again.
                if ((cp & 1) == 0)
                {
                    c.c.Restore();
                    cp |= 1;
                    ident = t6.ident;
                    including = t6.inc;
                    failed = false;
                    continue;
                }
                // Both attempts failed, so the saved position is rolled back and the cursor reset
                // to the mark before returning null.
                c.c.Rollback();
                c.c.Reset(mark);
                return null;
            }
        }

        /* 
         * deferredSegmentCreation =
         *     "SEGMENT" "CREATION" ("IMMEDIATE" | "DEFERRED")
         */

        protected virtual AST.OraDeferredSegmentCreation DeferredSegmentCreation(in Fragment<Coco::Token> s)
        {
            CursorForFragment<Coco::Token> c = default;
            int mark = 0;
            Coco::Token segment = default;
            Coco::Token creation = default;
            Coco::Token init = default;
            // matched tells whether IMMEDIATE or DEFERRED was found as the third token.
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                // Any missing token or unmatched keyword in the fixed SEGMENT CREATION prefix
                // resets to the mark and returns null at once.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(mark);
                    return null;
                }
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SEGMENT, this, default)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(mark);
                    return null;
                }
                MλMatched(c.c.Value);
                segment = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(mark);
                    return null;
                }
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CREATION, this, default)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(mark);
                    return null;
                }
                MλMatched(c.c.Value);
                creation = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(mark);
                    return null;
                }
                // Save marks the third token before the choice; both keywords are tested against
                // that same token.
                c.c.Save();
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IMMEDIATE, this, default))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            // When IMMEDIATE did not match, DEFERRED is tested on the same current value without
            // moving the cursor.
            if (!matched)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFERRED, this, default))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (matched)
            {
                // init takes whichever keyword token matched, so the node records IMMEDIATE or
                // DEFERRED through the token itself.
                init = c.c.Value;
                c.c.SyncParent();
                return CreateDeferedSegmentCreation(segment, creation, init);
            }
            // Neither keyword matched: the save made before the choice is rolled back and the
            // cursor reset to the mark.
            c.c.Rollback();
            c.c.Reset(mark);
            return null;
        }

        /*
         * physicalAttributesItem =
         *     ("PCTFREE" | "PCTUSED" | "INITRANS" | "MAXTRANS") "INT_VALUE"
         *   | storageClause
         *   | "COMPUTE" ["SYSTEM"] "STATISTICS" [forClause]
         */
        private AST.OraPhysicalAttributesItem PhysicalAttributesItem(in Fragment<Coco::Token> s)
        {
            CursorForFragment<Coco::Token> c = default;
            // Bits 1, 2 and 4 of cp mark PCTUSED, INITRANS and MAXTRANS as already tried in the
            // first alternative; bit 16 marks the optional SYSTEM keyword as already dropped in
            // the third.
            uint cp = 0;
            int mark = 0;
            Coco::Token type = default;
            Coco::Token parameter = default;
            AST.OraStorageClause t3 = default;
            Coco::Token compute = default;
            Coco::Token system = default;
            Coco::Token statistics = default;
            AST.OraForClause t4 = default;
            AST.OraForClause forClause = default;
            // These copies hold the optional bindings as they were before an attempt, so a dropped
            // optional can be reset to them.
            AST.OraForClause forClauseInit = forClause;
            Coco::Token systemInit = system;
            bool inChoice = false;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // Save marks the keyword token so that a keyword not followed by an integer
                    // can be restored and the next keyword tried on it.
                    c.c.Save();
                    // Clears bits 4, 2 and 1 (masks ~4, ~2 and ~1 as uint), so the three remaining
                    // keywords are all still untried.
                    cp &= 4294967291;
                    cp &= 4294967293;
                    cp &= 4294967294;
                    // PCTFREE is tested here, before the loop; the other three keywords are tested
                    // inside the loop, each at most once.
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PCTFREE, this, default))
                    {
                        MλMatched(c.c.Value);
                        matched = true;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                    inChoice = true;
                }
            }
            else
            {
                c.c.Restore();
                inChoice = true;
            }
            // For MAXTRANS 5: PCTFREE fails, the loop tries PCTUSED and INITRANS which fail,
            // MAXTRANS matches and continue reenters with matched set, so MAXTRANS becomes type
            // and 5 the parameter.
            while (inChoice)
            {
                if (matched)
                {
                    // type is the keyword token, since the cursor still sits on it after the
                    // continue.
                    type = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default))
                        {
                            MλMatched(c.c.Value);
                            parameter = c.c.Value;
                            c.c.SyncParent();
                            return CreatePhysicalAttributeWithType(type, parameter);
                        }
                        MλFailed(c.c.Value);
                    }
                    // A keyword without a following integer is not final: the cursor goes back to
                    // the keyword and the untried keywords are tested on it, which, being
                    // different words, fail there.
                    c.c.Restore();
                    matched = false;
                }
                if ((cp & 1) == 0)
                {
                    cp |= 1;
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PCTUSED, this, default))
                    {
                        MλMatched(c.c.Value);
                        matched = true;
                        continue;
                    }
                    MλFailed(c.c.Value);
                }
                if ((cp & 2) == 0)
                {
                    cp |= 2;
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._INITRANS, this, default))
                    {
                        MλMatched(c.c.Value);
                        matched = true;
                        continue;
                    }
                    MλFailed(c.c.Value);
                }
                if ((cp & 4) == 0)
                {
                    cp |= 4;
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MAXTRANS, this, default))
                    {
                        MλMatched(c.c.Value);
                        matched = true;
                        continue;
                    }
                    MλFailed(c.c.Value);
                }
                // All four keywords were tried without a complete match, so the saved position is
                // rolled back.
                c.c.Rollback();
                break;
            }
            // Reset to the mark so the storageClause alternative starts at the first token.
            c.c.Reset(mark);

            //  storageClause 
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                Fragment<Coco::Token> s2 = c.c.CreateFragment();
                t3 = StorageClause(in s2);
                if (FailTest.MatcherOps.MλIsFail(t3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    // The storage clause node is returned as it is, without a wrapping factory
                    // call.
                    return t3;
                }
            }
            c.c.Reset(mark);

            //  "COMPUTE" ["SYSTEM"] "STATISTICS" [forClause] 
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.Reset(mark);
                // No cursor could be allocated, so the rule fails with the null failure value.
                return null;
            }
            mark = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(mark);
                return null;
            }
            // The third alternative requires COMPUTE as the first token; what follows uses the
            // same optional-retry pattern as the INCLUDING prefix of the overflow clause.
            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMPUTE, this, default)))
            {
                MλFailed(c.c.Value);
                c.c.Reset(mark);
                return null;
            }
            MλMatched(c.c.Value);
            compute = c.c.Value;
            // Marks the position just after COMPUTE so the optional SYSTEM can be dropped.
            c.c.Save();
            bool failed = false;
            if (!c.c.MoveNext())
            {
                // No token after COMPUTE: bit 16 is set so the loop will not retry with SYSTEM
                // dropped.
                cp |= 16;
            }
            else
            {
                // Clears bit 16 (~16 as uint), allowing one retry with SYSTEM absent.
                cp &= 4294967279;
                systemInit = system;
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYSTEM, this, default))
                {
                    MλMatched(c.c.Value);
                    system = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    // For COMPUTE STATISTICS, the SYSTEM test fails on STATISTICS; the loop then
                    // restores to just after COMPUTE and reads STATISTICS again as its first
                    // token.
                    failed = true;
                }
            }
            while (true)
            {
                if (!failed && c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STATISTICS, this, default))
                    {
                        MλMatched(c.c.Value);
                        statistics = c.c.Value;
                        // The first Save marks the optional forClause and the second the sub-rule;
                        // on failure both are undone, Rollback then Restore, and forClause keeps
                        // its earlier value.
                        c.c.Save();
                        forClauseInit = forClause;
                        c.c.Save();
                        Fragment<Coco::Token> s3 = c.c.CreateFragment();
                        t4 = ForClause(in s3);
                        if (FailTest.MatcherOps.MλIsFail(t4))
                        {
                            c.c.Rollback();
                            c.c.Restore();
                            forClause = forClauseInit;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            forClause = t4;
                        }
                        // The optional forClause never fails this rule; the node is built with or
                        // without it.
                        c.c.SyncParent();
                        return CreateComputeStatistics(compute, system, statistics, forClause);
                    }
                    MλFailed(c.c.Value);
                }
                // Only if SYSTEM has not yet been dropped: return to just after COMPUTE, reset
                // system to its earlier value and test STATISTICS again.
                if ((cp & 16) == 0)
                {
                    c.c.Restore();
                    cp |= 16;
                    system = systemInit;
                    failed = false;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(mark);
                return null;
            }
        }

        protected virtual AST.OraForClause ForClause(in Fragment<Coco::Token> s)
        => null;

        /*
         * loggingClause =  
         *     "LOGGING"  
         *   | "NOLOGGING" 
         *   | "FILESYSTEM_LIKE_LOGGING"
         */

        protected virtual AST.OraLoggingClause LoggingClause(in Fragment<Coco::Token> s)
        {
            CursorForFragment<Coco::Token> c = default;
            int mark = 0;
            Coco::Token type = default;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(mark);
                    return null;
                }
                // Save precedes the choice; all three keywords are tested against this single
                // token, and whichever matches becomes type.
                c.c.Save();
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LOGGING, this, default))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            if (!matched)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NOLOGGING, this, default))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                    // FILESYSTEM_LIKE_LOGGING is tested only after NOLOGGING failed on the same
                    // token.
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._FILESYSTEM_LIKE_LOGGING, this, default))
                    {
                        MλMatched(c.c.Value);
                        matched = true;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            if (matched)
            {
                type = c.c.Value;
                c.c.SyncParent();
                return CreateLoggingClause(type);
            }
            // No keyword matched, so the save is rolled back and the cursor reset to the mark
            // before returning the null failure value.
            c.c.Rollback();
            c.c.Reset(mark);
            return null;
        }
    }
}
