/*
 * Recognizes several T-SQL hint forms by hand-unrolled backtracking over a token fragment: a
 * column definition used as a table hint, a standalone table hint, the TABLE HINT ( name ... )
 * query hint, an ordered choice among query hint forms, and the UNKNOWN keyword. Each method
 * allocates a cursor from the incoming fragment and records its root index. Before each sub-rule
 * it saves the position and hands the sub-rule a child fragment. It then rolls back if the
 * sub-rule fails, or syncs and commits if it succeeds. A successful method calls SyncParent before
 * returning its node, usually built by a Create... factory, and a failed one resets to the
 * recorded root index and returns null. QueryHints calls TableQueryHint, and TableQueryHint parses
 * its inner list by handing TableHint to the base class sequence helper.
 */
namespace Miberia.Transact.Parser
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Transact.Sql.Ast;

    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using BaseParserAlias = Zenletia.Common.Tools.Parser.BaseParser;
    using FailTestNullable = Zenletia.Matchine.Runtime.FailTest.Nullable;
    using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
    using TokenAlias = Zenletia.Parsers.Coco.Token;

    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Parses a name, then a data type, then zero or more column definition options, and builds
        /// one hint from all three. Name and type are required, and the options are collected
        /// greedily until one fails. The method returns null, with the cursor reset, if the name or
        /// the type is missing.
        /// </summary>
        protected virtual TSqlColumnDefinitionTableHint ColumnDefinitionTableHint (in Fragment<TokenAlias> s)
        {
            CursorForFragment<TokenAlias> cur;
            // Root index captured after allocation; the final Reset returns here so a partial
            // match consumes nothing.
            int MP_Token_1 = 0;
            SqlName MP_SqlName__1 = null;
            SqlName MP_SqlName__2 = null;
            SqlDataType MP_SqlDataType__1 = null;
            SqlDataType MP_SqlDataType__2 = null;
            ISqlColumnDefinitionOption MP_ISqlColumnDefinitionOption__1 = null;
            // Collected options; stays null until the first option succeeds, because only
            // AddBinding, which takes it by ref, ever assigns it.
            IList<ISqlColumnDefinitionOption> MP_ISqlColumnDefinitionOption__ = null;
            // Number of options kept so far; recomputed after every successful option so it always
            // equals the committed count.
            int MP_ISqlColumnDefinitionOption__L = 0;
            Fragment<TokenAlias> s2;

            // cur is only filled in by MλAlloc; every later use goes through cur.c.
            cur = default;
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;

                // @MP/(Name)#pluscolon
                cur.c.Save ();
                // The child fragment is created after Save, so the Name sub-rule starts at the
                // current position and its consumption can be undone.
                s2 = cur.c.CreateFragment ();
                MP_SqlName__1 = Name (ref s2);
                // Fail test on "Name"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_SqlName__1))
                {
                    // A missing name rolls back to the saved position and falls through to the
                    // Reset at the end, failing the whole rule.
                    cur.c.Rollback ();
                }
                else
                {
                    // Sync then Commit keep the tokens Name consumed and drop the saved position,
                    // so the type is read after the name.
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_SqlName__2 = MP_SqlName__1;

                    // @MP/(Type)#pluscolon
                    cur.c.Save ();
                    // Same save, child fragment, test pattern as for Name, now starting after the
                    // committed name.
                    s2 = cur.c.CreateFragment ();
                    MP_SqlDataType__1 = Type (ref s2);
                    // Fail test on "Type"
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_SqlDataType__1))
                    {
                        // A missing type also fails the whole rule; the final Reset to MP_Token_1
                        // undoes the already committed name as well.
                        cur.c.Rollback ();
                    }
                    else
                    {
                        cur.c.Sync ();
                        cur.c.Commit ();
                        MP_SqlDataType__2 = MP_SqlDataType__1;

                        // @MP/(ColumnDefinitionOption)#star
                        // Calculate length for repeat patch based on ColumnDefinitionOption
                        MP_ISqlColumnDefinitionOption__L = MP_ISqlColumnDefinitionOption__ == null ? 0 : MP_ISqlColumnDefinitionOption__.Count;
                        // Greedy star loop: it stops at the first option that fails and never
                        // fails the rule itself. With two options present it runs three times: two
                        // successful passes that add bindings and a third whose failed attempt
                        // rolls back and breaks.
                        while (true)
                        {
                            cur.c.Save ();
                            s2 = cur.c.CreateFragment ();
                            MP_ISqlColumnDefinitionOption__1 = ColumnDefinitionOption (ref s2);
                            // Fail test on "ColumnDefinitionOption"
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_ISqlColumnDefinitionOption__1))
                            {
                                // Only this one failed attempt is rolled back; options committed
                                // in earlier passes stay consumed.
                                cur.c.Rollback ();
                                break;
                            }
                            cur.c.Sync ();
                            cur.c.Commit ();
                            // Appends the option to the list passed by ref; the next line re-reads
                            // the count so L tracks it.
                            MatcherOps.AddBinding (ref MP_ISqlColumnDefinitionOption__, MP_ISqlColumnDefinitionOption__1);
                            MP_ISqlColumnDefinitionOption__L = MP_ISqlColumnDefinitionOption__ == null ? 0 : MP_ISqlColumnDefinitionOption__.Count;
                        }
                        // L equals the count after the last successful option, so this keeps
                        // exactly the committed options; with no options the list is still null
                        // here.
                        MatcherOps.SetLength (MP_ISqlColumnDefinitionOption__, MP_ISqlColumnDefinitionOption__L);

                        // Hands the consumed position up to the caller's fragment before building
                        // the result.
                        cur.c.SyncParent ();
                        // With zero options the third argument is null, not an empty list.
                        return CreateColumnDefinitionTableHint (MP_SqlName__2, MP_SqlDataType__2, MP_ISqlColumnDefinitionOption__);
                    }
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);
            // Reached when name or type failed, after the cursor has been reset to the root index.
            return null;
        }

        /// <summary>
        /// Tries two alternatives in order. The first reads one token and compares it against a
        /// fixed list of hint keywords, stopping at the first match. The second calls NoExpandHint
        /// and returns its node directly. It returns null after both fail.
        /// </summary>
        protected virtual TSqlTableHint StandAloneTableHint (in Fragment<TokenAlias> s)
        {
            CursorForFragment<TokenAlias> cur;
            // Bit flags for the keyword choice; each branch after the first sets its own bit
            // before testing, so a branch is attempted at most once.
            uint MP_Token_1 = 0U;
            // Root index recorded for the Reset between and after the two alternatives.
            int MP_Token_2 = 0;
            TokenAlias MP_Token__ = null;
            // True only when a token was read, so the keyword branches below have a current token
            // to compare.
            bool MP_TryChoice = false;
            // Set by the first keyword that matches; every later branch checks it and is skipped.
            bool MP_Matched = false;

            cur = default;
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_2 = cur.c.RootIndex;
                // The keyword alternative consumes exactly one token; if there is none,
                // MP_TryChoice stays false and the whole keyword block is skipped.
                if (cur.c.MoveNext ())
                {
                    MP_TryChoice = true;
                    // Saved before the choice, so the Rollback after an unmatched choice returns
                    // to before the token.
                    cur.c.Save ();
                    // Clear check-flags of the choice
                    MP_Token_1 &= 4294959103U;
                    MP_Token_1 &= 4294963199U;
                    MP_Token_1 &= 4294965247U;
                    MP_Token_1 &= 4294966271U;
                    MP_Token_1 &= 4294966783U;
                    MP_Token_1 &= 4294967039U;
                    MP_Token_1 &= 4294967167U;
                    MP_Token_1 &= 4294967231U;
                    MP_Token_1 &= 4294967263U;
                    MP_Token_1 &= 4294967279U;
                    MP_Token_1 &= 4294967287U;
                    MP_Token_1 &= 4294967291U;
                    MP_Token_1 &= 4294967293U;
                    MP_Token_1 &= 4294967294U;
                    // If clause at 1.1.2.1

                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._NOLOCK, this, default))
                        // Match failure
                    {
                        // NOLOCK is the first branch and runs unconditionally; its failure only
                        // reports the mismatch and the chain continues with the same token.
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }
            }
            else
            {
                MP_TryChoice = false;
            }

            // The current token is not advanced between branches, so each branch compares the same
            // token.
            if (MP_TryChoice)
            {
                // If clause at 1.1.2.2

                if (!MP_Matched && (MP_Token_1 & (1 << 0)) == 0)
                {
                    //@MP/Set bit 0 to 1
                    MP_Token_1 |= (1 << 0);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._READUNCOMMITTED, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.3

                if (!MP_Matched && (MP_Token_1 & (1 << 1)) == 0)
                {
                    //@MP/Set bit 1 to 1
                    MP_Token_1 |= (1 << 1);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._UPDLOCK, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.4

                if (!MP_Matched && (MP_Token_1 & (1 << 2)) == 0)
                {
                    //@MP/Set bit 2 to 1
                    MP_Token_1 |= (1 << 2);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._REPEATABLEREAD, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.5

                if (!MP_Matched && (MP_Token_1 & (1 << 3)) == 0)
                {
                    //@MP/Set bit 3 to 1
                    MP_Token_1 |= (1 << 3);
                    // This keyword comes from the ANSI token set, unlike the others, which come
                    // from the T-SQL Tokens set.
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (AnsiTokens._SERIALIZABLE, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.6

                if (!MP_Matched && (MP_Token_1 & (1 << 4)) == 0)
                {
                    //@MP/Set bit 4 to 1
                    MP_Token_1 |= (1 << 4);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._READCOMMITTED, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.7

                if (!MP_Matched && (MP_Token_1 & (1 << 5)) == 0)
                {
                    //@MP/Set bit 5 to 1
                    MP_Token_1 |= (1 << 5);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._TABLOCK, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.8

                if (!MP_Matched && (MP_Token_1 & (1 << 6)) == 0)
                {
                    //@MP/Set bit 6 to 1
                    MP_Token_1 |= (1 << 6);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._TABLOCKX, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.9

                if (!MP_Matched && (MP_Token_1 & (1 << 7)) == 0)
                {
                    //@MP/Set bit 7 to 1
                    MP_Token_1 |= (1 << 7);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._PAGLOCK, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.10

                if (!MP_Matched && (MP_Token_1 & (1 << 8)) == 0)
                {
                    //@MP/Set bit 8 to 1
                    MP_Token_1 |= (1 << 8);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._ROWLOCK, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.11

                if (!MP_Matched && (MP_Token_1 & (1 << 9)) == 0)
                {
                    //@MP/Set bit 9 to 1
                    MP_Token_1 |= (1 << 9);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._NOWAIT, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.12

                if (!MP_Matched && (MP_Token_1 & (1 << 10)) == 0)
                {
                    //@MP/Set bit 10 to 1
                    MP_Token_1 |= (1 << 10);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._READPAST, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.13

                if (!MP_Matched && (MP_Token_1 & (1 << 11)) == 0)
                {
                    //@MP/Set bit 11 to 1
                    MP_Token_1 |= (1 << 11);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._XLOCK, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.14

                if (!MP_Matched && (MP_Token_1 & (1 << 12)) == 0)
                {
                    //@MP/Set bit 12 to 1
                    MP_Token_1 |= (1 << 12);
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._SNAPSHOT, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // If clause at 1.1.2.15

                if (!MP_Matched && (MP_Token_1 & (1 << 13)) == 0)
                {
                    //@MP/Set bit 13 to 1
                    MP_Token_1 |= (1 << 13);
                    // NOEXPAND is accepted here as a lone keyword. Because this alternative runs
                    // first, a NOEXPAND token returns from the keyword path before NoExpandHint is
                    // ever attempted.
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._NOEXPAND, this, default))
                        // Match failure
                    {
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        MλMatched (cur.c.Value);
                        MP_Matched = true;
                    }
                }

                // At most one branch can have set MP_Matched, and the cursor still sits on that
                // token.
                if (MP_Matched)
                {
                    // Associate with the default value, if any
                    MP_Token__ = cur.c.Value;
                    // The single consumed token is passed up to the parent fragment before the
                    // node is built.
                    cur.c.SyncParent ();
                    // The hint node is built from the one matched keyword token.
                    return CreateStandAloneTableHint (MP_Token__);
                }

                // @MP/Fail
                cur.c.Rollback ();
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_2);

            // Move processing to the next alternative
            {
                // Locals of the second alternative, scoped to this block; the keyword alternative
                // has already reset the cursor.
                TSqlNoExpandHint MP_TSqlNoExpandHint__1 = null;
                TSqlNoExpandHint MP_TSqlNoExpandHint__2 = null;

                // Alloc block for try
                if (s.MλAlloc (ref cur))
                {
                    // Prepare for backtracking
                    MP_Token_2 = cur.c.RootIndex;
                    // Save positions
                    cur.c.Save ();
                    var s2 = cur.c.CreateFragment ();
                    // NoExpandHint parses its own syntax inside the child fragment created after
                    // Save.
                    MP_TSqlNoExpandHint__1 = NoExpandHint (in s2);
                    // Fail test on "NoExpandHint"
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlNoExpandHint__1))
                    {
                        // Rolled back to before the sub-rule; control reaches the final Reset and
                        // returns null.
                        cur.c.Rollback ();
                    }
                    else
                    {
                        cur.c.Sync ();
                        cur.c.Commit ();
                        MP_TSqlNoExpandHint__2 = MP_TSqlNoExpandHint__1;
                        cur.c.SyncParent ();
                        // Returned as is, without going through CreateStandAloneTableHint as the
                        // keyword path does.
                        return MP_TSqlNoExpandHint__2;
                    }
                }
                // Restore state if this point is reached.
                cur.c.Reset (MP_Token_2);
                // Both alternatives failed.
                return null;
            }
        }

        /// <summary>
        /// Parses TABLE HINT ( name ), optionally followed, before the closing parenthesis, by a
        /// comma and a comma-separated sequence of TableHint. The optional part is tried first. If
        /// it cannot be matched or is not followed by the closing parenthesis, the cursor is
        /// restored to just after the name and the closing parenthesis is tried there instead.
        /// </summary>
        protected virtual TSqlTableQueryHint TableQueryHint (in Fragment<TokenAlias> s)
        {
            CursorForFragment<TokenAlias> cur;
            // Bit 0 records that the form without the optional part has been chosen, so the tail
            // loop makes at most one retry.
            uint MP_Token_1 = 0U;
            int MP_Token_2 = 0;
            TokenAlias MP_Token__2 = null;
            TokenAlias MP_Token__3 = null;
            TokenAlias MP_Token__5 = null;
            SqlName MP_SqlName__1 = null;
            SqlName MP_SqlName__2 = null;
            TokenAlias MP_Token__6 = null;
            IList<TSqlTableHint> MP_TSqlTableHint__ = null;
            IList<TokenAlias> MP_TokenAlias__ = null;
            TokenAlias MP_Token__7 = null;
            // Snapshot of the optional part's three outputs taken before trying it. All three are
            // still null at that point, so restoring it clears any partial results.
            Tuple<IList<TokenAlias>, IList<TSqlTableHint>, TokenAlias> MP_ArgsFor__1_1 = null;
            // True once TABLE, HINT, ( and the name have all matched; only then is the
            // closing-parenthesis tail attempted at all.
            bool MP_Tail = false;
            // True when the next token read should be tested as the closing parenthesis.
            bool MP_AtRpar = false;
            Fragment<TokenAlias> s2;

            cur = default;
            // A do/while(false) used as a breakable block: each break ends the prefix early, and
            // the tail code below decides by MP_Tail whether anything can still be salvaged.
            do
            {
                // Alloc block for try
                if (!s.MλAlloc (ref cur))
                {
                    // Allocation failed, so MP_Tail stays false and the tail loop is skipped.
                    MP_Tail = false;
                    // With MP_Tail false the tail is skipped and control goes straight to Reset
                    // and a null return.
                    break;
                }
                // Prepare for backtracking
                MP_Token_2 = cur.c.RootIndex;
                // @MP/move
                if (!cur.c.MoveNext ())
                {
                    // No token for TABLE: break with MP_Tail still false, so the rule fails
                    // outright.
                    break;
                }
                // @MP/(TABLE)
                // @MP/mark instance
                if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (AnsiTokens._TABLE, this, default))
                {
                    // Match failure
                    MλFailed (cur.c.Value);
                    break;
                }
                // Match success
                MλMatched (cur.c.Value);
                // @MP/inflate match
                MP_Token__2 = cur.c.Value;

                // @MP/move
                if (!cur.c.MoveNext ())
                {
                    // The same early exit as for TABLE, here for the HINT keyword.
                    break;
                }
                // @MP/(HINT)
                // @MP/mark instance
                if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (Tokens._HINT, this, default))
                {
                    // Match failure
                    MλFailed (cur.c.Value);
                    break;
                }
                // Match success
                MλMatched (cur.c.Value);
                // @MP/inflate match
                MP_Token__3 = cur.c.Value;

                // @MP/move
                if (!cur.c.MoveNext ())
                {
                    // The same early exit, for the opening parenthesis.
                    break;
                }
                // @MP/(LPAR)
                // @MP/mark instance
                if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (AnsiTokens._LPAR, this, default))
                {
                    // Match failure
                    MλFailed (cur.c.Value);
                    break;
                }
                // Match success
                MλMatched (cur.c.Value);
                // @MP/inflate match
                MP_Token__5 = cur.c.Value;

                // @MP/(Name)
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // The name inside the parentheses is parsed by the shared Name rule in a child
                // fragment.
                MP_SqlName__1 = Name (ref s2);
                // Fail test on "Name"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_SqlName__1))
                {
                    cur.c.Rollback ();
                    // Without a name the prefix is incomplete, and since MP_Tail is still false
                    // the rule fails.
                    break;
                }
                cur.c.Sync ();
                cur.c.Commit ();
                MP_SqlName__2 = MP_SqlName__1;

                // The Save that the tail loop's Restore returns to, that is, the position right
                // after the name.
                cur.c.Save ();
                // From here on, any break goes through the tail loop instead of failing at once.
                MP_Tail = true;
                // @MP/move
                if (!cur.c.MoveNext ())
                {
                    // @MP/Set bit 0 to 1
                    MP_Token_1 |= (1 << 0);
                    MP_AtRpar = true;
                    break;
                }

                // Clear check-flags of the choice
                MP_Token_1 &= 4294967294U;
                // @MP/Save state
                MP_ArgsFor__1_1 = Tuple.Create (MP_TokenAlias__, MP_TSqlTableHint__, MP_Token__6);

                // @MP/(COMMA)#start
                // @MP/mark instance
                if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (AnsiTokens._COMMA, this, default))
                {
                    // Match failure
                    MλFailed (cur.c.Value);
                    // No comma: break with MP_AtRpar false, so the loop skips straight to
                    // restoring and retrying right after the name.
                    break;
                }
                // Match success
                MλMatched (cur.c.Value);
                // @MP/inflate match
                MP_Token__6 = cur.c.Value;

                // @MP/(TableHint)#repeat
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // The base Seq helper parses TableHint items separated by commas, filling the hint
                // list and the separator-token list by ref; only its fail test decides success
                // here.
                if (FailTestNullable.MatcherOps.MλIsFail (base.Seq<TSqlTableHint, TSqlParser> (this, ref s2, new BaseParserAlias.SequenceElementParser<TSqlTableHint, TSqlParser> ((p, f) => p.TableHint (in f)), AnsiTokens._COMMA, ref MP_TSqlTableHint__, ref MP_TokenAlias__, false, 0, int.MaxValue)))
                {
                    // Rollback positions
                    cur.c.Rollback ();
                    // A failed sequence breaks with MP_AtRpar false, so the loop retries the
                    // closing parenthesis right after the name.
                    break;
                }
                cur.c.Sync ();
                cur.c.Commit ();
                // The optional part is complete, so the loop's first pass tests the closing
                // parenthesis after it.
                MP_AtRpar = true;
            }
            while (false);

            // Entered only when the prefix up to the name matched, whether or not the optional
            // part did.
            if (MP_Tail)
            {
                // Runs at most twice: once after the optional part, or after a failed read, and
                // once after restoring to the name, because bit 0 is set on the first retry.
                while (true)
                {
                    // @MP/move
                    if (MP_AtRpar && cur.c.MoveNext ())
                    {
                        // @MP/(RPAR)
                        // @MP/mark instance
                        if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (AnsiTokens._RPAR, this, default))
                        {
                            // Match failure
                            MλFailed (cur.c.Value);
                        }
                        else
                            // Match success
                        {
                            MλMatched (cur.c.Value);
                            // @MP/inflate match
                            MP_Token__7 = cur.c.Value;
                            cur.c.SyncParent ();
                            // For TABLE HINT ( t , NOLOCK ), the comma and the one-hint sequence
                            // match and the first pass finds the ). For TABLE HINT ( t ), the
                            // comma test fails, the second pass finds ) after t, and the comma,
                            // hint list and separator list are null.
                            return CreateTableQueryHint (MP_Token__2, MP_Token__3, MP_Token__5, MP_SqlName__2, MP_Token__6, MP_TSqlTableHint__, MP_TokenAlias__, MP_Token__7);
                        }
                    }

                    // Bit 0 set means the form without the optional part was already tried or
                    // chosen, so there is nothing left to try.
                    if ((MP_Token_1 & (1 << 0)) != 0)
                    {
                        break;
                    }
                    // Moves back to the position saved right after the name, discarding whatever
                    // the optional part consumed.
                    cur.c.Restore ();
                    //@MP/Set bit 0 to 1
                    MP_Token_1 |= (1 << 0);
                    // The restored snapshot values are null, so a failed optional part leaves no
                    // hints or separators behind.
                    MP_TokenAlias__ = MP_ArgsFor__1_1.Item1;
                    MP_TSqlTableHint__ = MP_ArgsFor__1_1.Item2;
                    MP_Token__6 = MP_ArgsFor__1_1.Item3;
                    // The retry tests the closing parenthesis directly after the name.
                    MP_AtRpar = true;
                }
                // Both forms failed; the position saved after the name is discarded before the
                // full Reset below.
                cur.c.Rollback ();
            }

            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_2);
            // Reached on any failure, with the cursor back at the root index.
            return null;
        }

        /// <summary>
        /// Ordered choice over seven query hint rules. Each is tried from the fragment's start, and
        /// the first one that succeeds is returned unchanged. Order therefore decides which rule
        /// wins when more than one could match, and input reaches TableQueryHint only after
        /// UnionJoinHint, UseHintName and UsePlanN have each failed and reset. The method returns
        /// null when all seven fail.
        /// </summary>
        protected virtual TSqlQueryHint QueryHints (in Fragment<TokenAlias> s)
        {
            CursorForFragment<TokenAlias> cur;
            // Re-recorded at the start of each alternative and used by the Reset that follows it.
            int MP_Token_1 = 0;
            TSqlUnionJoinHint MP_TSqlUnionJoinHint__1 = null;
            TSqlUnionJoinHint MP_TSqlUnionJoinHint__2 = null;
            TSqlUseHintName MP_TSqlUseHintName__1 = null;
            TSqlUseHintName MP_TSqlUseHintName__2 = null;
            TSqlUsePlanN MP_TSqlUsePlanN__1 = null;
            TSqlUsePlanN MP_TSqlUsePlanN__2 = null;
            TSqlTableQueryHint MP_TSqlTableQueryHint__1 = null;
            TSqlTableQueryHint MP_TSqlTableQueryHint__2 = null;
            TSqlGroupHint MP_TSqlGroupHint__1 = null;
            TSqlGroupHint MP_TSqlGroupHint__2 = null;
            TSqlOptimizeForQueryHint MP_TSqlOptimizeForQueryHint__1 = null;
            TSqlOptimizeForQueryHint MP_TSqlOptimizeForQueryHint__2 = null;
            TSqlNameExprQueryHint MP_TSqlNameExprQueryHint__1 = null;
            TSqlNameExprQueryHint MP_TSqlNameExprQueryHint__2 = null;
            Fragment<TokenAlias> s2;

            cur = default;
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // First alternative. Its failure rolls back and resets so the next alternative
                // starts at the same tokens.
                MP_TSqlUnionJoinHint__1 = UnionJoinHint (in s2);
                // Fail test on "UnionJoinHint"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlUnionJoinHint__1))
                {
                    cur.c.Rollback ();
                }
                else
                {
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_TSqlUnionJoinHint__2 = MP_TSqlUnionJoinHint__1;
                    cur.c.SyncParent ();
                    // The sub-rule's node is returned directly as the query hint; no wrapper node
                    // is built in this method.
                    return MP_TSqlUnionJoinHint__2;
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);

            // Move processing to the next alternative
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // Second alternative, tried only after UnionJoinHint failed.
                MP_TSqlUseHintName__1 = UseHintName (in s2);
                // Fail test on "UseHintName"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlUseHintName__1))
                {
                    cur.c.Rollback ();
                }
                else
                {
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_TSqlUseHintName__2 = MP_TSqlUseHintName__1;
                    cur.c.SyncParent ();
                    return MP_TSqlUseHintName__2;
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);

            // Move processing to the next alternative
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // Third alternative, with the same allocate, save, test and reset pattern.
                MP_TSqlUsePlanN__1 = UsePlanN (in s2);
                // Fail test on "UsePlanN"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlUsePlanN__1))
                {
                    cur.c.Rollback ();
                }
                else
                {
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_TSqlUsePlanN__2 = MP_TSqlUsePlanN__1;
                    cur.c.SyncParent ();
                    return MP_TSqlUsePlanN__2;
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);

            // Move processing to the next alternative
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // Calls the TABLE HINT rule defined above, which does its own internal retry
                // before reporting failure here.
                MP_TSqlTableQueryHint__1 = TableQueryHint (in s2);
                // Fail test on "TableQueryHint"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlTableQueryHint__1))
                {
                    cur.c.Rollback ();
                }
                else
                {
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_TSqlTableQueryHint__2 = MP_TSqlTableQueryHint__1;
                    cur.c.SyncParent ();
                    return MP_TSqlTableQueryHint__2;
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);

            // Move processing to the next alternative
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // Fifth alternative, tried only after TableQueryHint failed.
                MP_TSqlGroupHint__1 = GroupHint (in s2);
                // Fail test on "GroupHint"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlGroupHint__1))
                {
                    cur.c.Rollback ();
                }
                else
                {
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_TSqlGroupHint__2 = MP_TSqlGroupHint__1;
                    cur.c.SyncParent ();
                    return MP_TSqlGroupHint__2;
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);

            // Move processing to the next alternative
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // Sixth alternative; it still comes before the general NameExprQueryHint.
                MP_TSqlOptimizeForQueryHint__1 = OptimizeForQueryHint (in s2);
                // Fail test on "OptimizeForQueryHint"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlOptimizeForQueryHint__1))
                {
                    cur.c.Rollback ();
                }
                else
                {
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_TSqlOptimizeForQueryHint__2 = MP_TSqlOptimizeForQueryHint__1;
                    cur.c.SyncParent ();
                    return MP_TSqlOptimizeForQueryHint__2;
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);

            // Move processing to the next alternative
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // Save positions
                cur.c.Save ();
                s2 = cur.c.CreateFragment ();
                // Last alternative, tried only when every earlier one failed.
                MP_TSqlNameExprQueryHint__1 = NameExprQueryHint (in s2);
                // Fail test on "NameExprQueryHint"
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail (MP_TSqlNameExprQueryHint__1))
                {
                    cur.c.Rollback ();
                }
                else
                {
                    cur.c.Sync ();
                    cur.c.Commit ();
                    MP_TSqlNameExprQueryHint__2 = MP_TSqlNameExprQueryHint__1;
                    cur.c.SyncParent ();
                    return MP_TSqlNameExprQueryHint__2;
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);
            // None of the seven alternatives matched; the cursor has been reset.
            return null;
        }

        /// <summary>
        /// Matches exactly one UNKNOWN token from the ANSI token set and builds a node from it. It
        /// returns null when there is no token or the token does not match.
        /// </summary>
        protected virtual TSqlOptimizeForUnknown OptimizeForUnknown (in Fragment<TokenAlias> s)
        {
            CursorForFragment<TokenAlias> cur;
            int MP_Token_1 = 0;
            TokenAlias MP_Token__1 = null;

            cur = default;
            // Alloc block for try
            if (s.MλAlloc (ref cur))
            {
                // Prepare for backtracking
                MP_Token_1 = cur.c.RootIndex;
                // @MP/move
                if (cur.c.MoveNext ())
                {
                    // @MP/(UNKNOWN)
                    // @MP/mark instance
                    if (cur.c.Value == null || !cur.c.Value.MλMatch<RObjectType> (AnsiTokens._UNKNOWN, this, default))
                    {
                        // Match failure
                        MλFailed (cur.c.Value);
                    }
                    else
                        // Match success
                    {
                        // The match is reported before the token is kept for the node.
                        MλMatched (cur.c.Value);
                        // @MP/inflate match
                        MP_Token__1 = cur.c.Value;
                        cur.c.SyncParent ();
                        // The node is built from the single matched token after the consumed
                        // position is passed to the parent.
                        return CreateOptimizeForUnknown (MP_Token__1);
                    }
                }
            }
            // Restore state if this point is reached.
            cur.c.Reset (MP_Token_1);
            // Reached when allocation failed, no token was available, or the token was not
            // UNKNOWN.
            return null;
        }
    }
}
