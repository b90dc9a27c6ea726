namespace Miberia.Ora.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.ConstrainedExecution;

    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers;
    using Zenletia.Parsers.Coco;

    using Miberia.Ora.Sql.Ast;

    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;

    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Parses TABLESPACE, an optional SET and a Name. The result holds the TABLESPACE token,
        /// the SET token (null when SET is absent) and the name. On failure it returns default,
        /// which callers detect with MλIsFail.
        /// </summary>
        protected virtual OraTablespaceClause TablespaceClause(in Fragment<Token> s)
        {  // TablespaceClause : TABLESPACE SET? Name ;
            var ss = new CursorForFragment<Token>();
            // Initialize the local decisions that are going to be used later
            var decision_115 = 0U;
            var x_1 = 0;
            Token t_54 = null;
            Token t_55 = null;
            SqlName y_1 = null;
            SqlName l_0 = null;
            // Snapshot of the SET capture, taken before SET is tried. The second attempt in the
            // loop restores SET to this value.
            var t_55_47 = t_55;
            var matchName = false;
            var optionalFailed = false;

            if (!s.MλAlloc(ref ss))
            {
                // Without a fragment there is nothing to parse, so the method fails.
                return default;
            }
            else
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Fetch next available token from the input stream
                if (ss.c.MoveNext())
                {
                    // For each terminal node in the state-machine compile the correct terminal code.
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLESPACE, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        // Save latest variable assignment during this fragment
                        t_54 = ss.c.Value;
                        // Start recording a new set of actions from this point
                        ss.c.Save();
                        // Fetch next available token from the input stream
                        if (!ss.c.MoveNext())
                        {
                            // Set parser decision
                            decision_115 |= 1U;
                            // The input ends right after TABLESPACE, so bit 0 is set and only the
                            // Name attempt is left; there is no SET to drop later.
                            matchName = true;
                        }
                        else
                        {
                            /* 
                             * Clear all bits for the local decision which mangages the optional `variable` in the sub graph.
                             * Signals the decision is in the path followed in the sub-graph that do process the optional `variable`.
                             */
                            decision_115 &= ~0b1U;
                            // Save latest variable assignment during this fragment
                            t_55_47 = t_55;
                            // For each terminal node in the state-machine compile the correct terminal code.
                            if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default))
                            {
                                this.MλMatched(ss.c.Value);
                                // Save latest variable assignment during this fragment
                                t_55 = ss.c.Value;
                                // SET was consumed. If Name fails after it, the loop retries from
                                // the save point after TABLESPACE without SET, so the SET token
                                // can then be read as the name.
                                matchName = true;
                            }
                            else
                            {
                                this.MλFailed(ss.c.Value);
                                // The token is not SET. The loop restores to after TABLESPACE and
                                // reads this token as the Name instead.
                                optionalFailed = true;
                            }
                        }
                    }
                    else
                    {
                        // TABLESPACE did not match, neither flag is set, so the loop is skipped
                        // and the method fails.
                        this.MλFailed(ss.c.Value);
                    }
                }
            }

            // Runs at most twice. The first pass uses whatever SET matching produced. Bit 0 of
            // decision_115 lets the SET-less retry happen once only. For "TABLESPACE users", the
            // first pass sets optionalFailed, and the second pass restores and parses "users" as
            // the Name.
            while (matchName || optionalFailed)
            {
                if (matchName)
                {
                    // Commit all variable's changes since beginning of this processing branch
                    ss.c.Save();
                    var __fragment__4247 = ss.c.CreateFragment();
                    y_1 = this.Name(ref __fragment__4247);
                    if (!FailOps.MλIsFail<SqlName>(y_1))
                    {
                        ss.c.Sync();
                        ss.c.Commit();
                        l_0 = y_1;
                        ss.c.SyncParent();
                        // Construct the parse tree using the captured variables as parameters.
                        return CreateTablespaceClause(t_54, t_55, l_0);
                    }
                    // Undoes whatever the failed Name attempt consumed before the next pass or the
                    // final reset.
                    ss.c.Rollback();
                }
                matchName = false;
                optionalFailed = false;
                // Only go through this block when a fragment did fail not a nested production
                if ((decision_115 & 0b1U) == 0U)
                {
                    // Set parser decision
                    decision_115 |= 1U;
                    // Returns the cursor to the save point taken right after TABLESPACE,
                    // discarding SET if it was consumed.
                    ss.c.Restore();
                    // Reset the value of the optional variables, to the value computed at entry point
                    t_55 = t_55_47;
                    matchName = true;
                }
                else
                {
                    ss.c.Rollback();
                }
            }
            // Every path has failed. Rewinds the input to the fragment origin so the caller can
            // try another alternative.
            ss.c.Reset(x_1);
            return default;
        }

        /// <summary>
        /// Ordered choice among physical attributes, a logging clause and a tablespace clause. The
        /// first alternative that succeeds wins, and later ones are not tried. Reordering the
        /// blocks changes which node is built when more than one could match.
        /// </summary>
        protected virtual SqlClause SegmentAttributeItem(in Fragment<Token> s)
        {  // SegmentAttributeItem : PhysicalAttributesItem | LoggingClause | TablespaceClause ;
            var ss = new CursorForFragment<Token>();
            var x_1 = 0;
            OraPhysicalAttributesItem t_54 = null; OraPhysicalAttributesItem t_54_47 = null;

            if (s.MλAlloc(ref ss))
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Start recording a new set of actions from this point
                ss.c.Save();
                var __fragment__4249 = ss.c.CreateFragment();
                t_54 = this.PhysicalAttributesItem(in __fragment__4249);
                if (FailOps.MλIsFail<OraPhysicalAttributesItem>(t_54))
                {
                    ss.c.Rollback();
                }
                else
                {
                    ss.c.Sync();
                    ss.c.Commit();
                    t_54_47 = t_54;
                    ss.c.SyncParent();
                    return t_54_47;
                }
            }
            // Rewinds to the origin before the next alternative, so each one starts at the same
            // input position.
            ss.c.Reset(x_1);

            OraLoggingClause t_55 = null; OraLoggingClause t_55_47 = null;
            if (s.MλAlloc(ref ss))
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Start recording a new set of actions from this point
                ss.c.Save();
                var __fragment__4250 = ss.c.CreateFragment();
                t_55 = this.LoggingClause(in __fragment__4250);
                if (FailOps.MλIsFail<OraLoggingClause>(t_55))
                {
                    ss.c.Rollback();
                }
                else
                {
                    ss.c.Sync();
                    ss.c.Commit();
                    t_55_47 = t_55;
                    ss.c.SyncParent();
                    return t_55_47;
                }
            }
            // Rewinds again so TablespaceClause sees the same tokens the earlier alternatives saw.
            ss.c.Reset(x_1);

            OraTablespaceClause t_56 = null; OraTablespaceClause t_56_47 = null;
            if (s.MλAlloc(ref ss))
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Start recording a new set of actions from this point
                ss.c.Save();
                var __fragment__4251 = ss.c.CreateFragment();
                t_56 = this.TablespaceClause(in __fragment__4251);
                if (FailOps.MλIsFail<OraTablespaceClause>(t_56))
                {
                    ss.c.Rollback();
                }
                else
                {
                    ss.c.Sync();
                    ss.c.Commit();
                    t_56_47 = t_56;
                    ss.c.SyncParent();
                    return t_56_47;
                }
            }
            ss.c.Reset(x_1);
            // None of the three alternatives matched.
            return default;
        }

        /// <summary>
        /// One or more segment attribute items, taken greedily until an item fails. Zero items
        /// fails the whole clause.
        /// </summary>
        protected virtual OraSegmentAttributesClause SegmentAttributeClause(in Fragment<Token> s)
        {  // SegmentAttributeClause : SegmentAttributeItem+ ;
            var ss = new CursorForFragment<Token>();
            // Initialize the local decisions that are going to be used later
            var decision_115 = 0U;
            var x_1 = 0;
            SqlClause t_54 = null;
            System.Collections.Generic.IList<SqlClause> l_0 = null;
            var __i__1_54 = 0;

            if (s.MλAlloc(ref ss))
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;

                // Clear all bits for the local decision which mangages the iteration loop
                decision_115 &= ~0b1U;
                // The list is still null here, so the count starts at 0.
                __i__1_54 = ((l_0 == null) ? 0 : l_0.Count);

                while (true)
                {
                    // Commit all variable's changes since beginning of this processing branch
                    ss.c.Save();
                    var __fragment__4253 = ss.c.CreateFragment();
                    t_54 = this.SegmentAttributeItem(in __fragment__4253);
                    if (FailOps.MλIsFail<SqlClause>(t_54))
                    {
                        ss.c.Rollback();
                        // A failed item ends the repetition. Its partial input is rolled back,
                        // leaving the cursor after the last good item.
                        break;
                    }
                    ss.c.Sync();
                    ss.c.Commit();
                    RuntimeOps.AddBinding<SqlClause, SqlClause>(ref l_0, t_54);
                    // Switchs the iteration flag to 1 since one or more iterations succeeded
                    decision_115 |= 0b1U;
                    // Records how many items were kept so far, which is used to trim the list
                    // below.
                    __i__1_54 = ((l_0 == null) ? 0 : l_0.Count);
                }

                // Bit 0 is set only after one or more items succeeded. This is what enforces the
                // "+" of the rule.
                if ((decision_115 & 0b1U) != 0U)
                {
                    // Cuts the list to the counted length before it is handed to the node.
                    RuntimeOps.SetLength<SqlClause>(l_0, __i__1_54);
                    ss.c.SyncParent();
                    // Construct the parse tree using the captured variables as parameters.
                    return this.CreateSegmentAttributesClause(l_0);
                }
            }

            // Reset the input position and all variable's changes since beginning of this processing stack.
            ss.c.Reset(x_1);
            return default;
        }

        /// <summary>
        /// INTCON followed by an optional unit letter. The unit letters are tried in the order K,
        /// M, G, T, P, E, and the first match wins. If none matches, the size is built without a
        /// unit, and the cursor is left just after INTCON.
        /// </summary>
        protected virtual OraSizeClause SizeClause(in Fragment<Token> s)
        {  // SizeClause : INTCON (  K | M | G | T | P | E )? ;
            var ss = new CursorForFragment<Token>();
            // Initialize the local decisions that are going to be used later
            var decision_115 = 0U;
            var x_1 = 0;
            Token t_54 = null; Token t_55 = null;
            // The unit capture at entry, restored when the no-unit path is taken.
            var t_55_47 = t_55;
            var matched = false;
            var tryUnits = false;

            if (!s.MλAlloc(ref ss))
            {
                // Without an allocated fragment there is no number to read, so the method fails.
                return default;
            }
            else
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Fetch next available token from the input stream
                if (ss.c.MoveNext())
                {
                    // For each terminal node in the state-machine compile the correct terminal code.
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        // Save latest variable assignment during this fragment
                        t_54 = ss.c.Value;
                        // Start recording a new set of actions from this point
                        ss.c.Save();
                        // Fetch next available token from the input stream
                        if (!ss.c.MoveNext())
                        {
                            // Reset the input position and all variable's changes since beginning of this processing stack.
                            ss.c.Restore();
                            // Set parser decision
                            decision_115 |= 0b100000U;
                            // Input ends right after the number, so the size has no unit. Bit 5
                            // marks the no-unit path as taken, so the fallback below does not run
                            // again.
                            matched = true;
                        }
                        else
                        {
                            /* 
                             * Clear all bits for the local decision which mangages the optional `variable` in the sub graph.
                             * Signals the decision is in the path followed in the sub-graph that do process the optional `variable`.
                             */
                            decision_115 &= ~0b100000U;
                            // Save latest variable assignment during this fragment
                            t_55_47 = t_55;
                            // Clears bits 0–4, one per unit letter M, G, T, P, E. Each bit is set
                            // once its letter has been tried, so no letter is tested twice.
                            decision_115 &= ~0b10000U;
                            decision_115 &= ~0b1000U;
                            decision_115 &= ~0b100U;
                            decision_115 &= ~0b10U;
                            decision_115 &= ~0b1U;

                            // For each terminal node in the state-machine compile the correct terminal code.
                            if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._K, this, default))
                            {
                                this.MλMatched(ss.c.Value);
                                // Save latest variable assignment during this fragment
                                t_55 = ss.c.Value;
                                matched = true;
                            }
                            else
                            {
                                this.MλFailed(ss.c.Value);
                                // Not K. Falls through to the remaining letters, all tested
                                // against this same token.
                                tryUnits = true;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
            }

            // Ordered choice over the remaining units. Example: for "10 G", K and M fail, G
            // matches, and decision_115 ends as 0b11 with the unit set to the G token.
            if (tryUnits)
            {
                // The decision based in the lookahead is compiled as subtle ordered choice on fail
                if ((decision_115 & 0b1U) == 0U)
                {
                    decision_115 |= 0b1U;
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(AnsiTokens._M, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        t_55 = ss.c.Value;
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
                if (!matched && (decision_115 & 0b10U) == 0U)
                {
                    decision_115 |= 0b10U;
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._G, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        t_55 = ss.c.Value;
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
                if (!matched && (decision_115 & 0b100U) == 0U)
                {
                    decision_115 |= 0b100U;
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._T, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        t_55 = ss.c.Value;
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
                if (!matched && (decision_115 & 0b1000U) == 0U)
                {
                    decision_115 |= 0b1000U;
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._P, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        t_55 = ss.c.Value;
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
                if (!matched && (decision_115 & 0b10000U) == 0U)
                {
                    decision_115 |= 0b10000U;
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._E, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        t_55 = ss.c.Value;
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
                // No letter matched. Bit 5 guards the single no-unit fallback: restore to after
                // the number and clear the unit. For "10 ," this yields a size of 10 with a null
                // unit, and the comma stays unread.
                if (!matched && (decision_115 & 0b100000U) == 0U)
                {
                    // Set parser decision
                    decision_115 |= 0b100000U;
                    // Reset the input position and all variable's changes since beginning of this processing stack.
                    ss.c.Restore();
                    // Reset the value of the optional variables, to the value computed at entry point
                    t_55 = t_55_47;
                    matched = true;
                }
                // Reached only when the no-unit path was already used, so this alternative has
                // nothing left to try.
                if (!matched)
                {
                    ss.c.Rollback();
                }
            }

            if (matched)
            {
                ss.c.SyncParent();
                // Construct the parse tree using the captured variables as parameters.
                return CreateSizeClause(t_54, t_55);
            }
            // The number itself did not match.
            ss.c.Reset(x_1);
            return default;
        }

        /// <summary>
        /// Two alternatives tried in order: MAXSIZE UNLIMITED first, then MAXSIZE followed by a
        /// SizeClause. The second alternative re-reads MAXSIZE from the origin.
        /// </summary>
        protected virtual OraMaxSizeClause MaxSizeClause(in Fragment<Token> s)
        {  // MaxSizeClause : MAXSIZE UNLIMITED | MAXSIZE SizeClause ;
            var ss = new CursorForFragment<Token>();
            var x_1 = 0;
            Token t_54 = null; Token t_55 = null;

            if (s.MλAlloc(ref ss))
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Fetch next available token from the input stream
                if (ss.c.MoveNext())
                {
                    // For each terminal node in the state-machine compile the correct terminal code.
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._MAXSIZE, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        // Save latest variable assignment during this fragment
                        t_54 = ss.c.Value;
                        // Fetch next available token from the input stream
                        if (ss.c.MoveNext())
                        {
                            // For each terminal node in the state-machine compile the correct terminal code.
                            if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._UNLIMITED, this, default))
                            {
                                this.MλMatched(ss.c.Value);
                                // Save latest variable assignment during this fragment
                                t_55 = ss.c.Value;
                                ss.c.SyncParent();
                                // Construct the parse tree using the captured variables as parameters.
                                return CreateMaxSizeClause(t_54, t_55);
                            }
                            // MAXSIZE matched but the next token is not UNLIMITED. The reset below
                            // rewinds so the size alternative can start from MAXSIZE again.
                            this.MλFailed(ss.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
            }
            // Rewinds to the origin so the second alternative starts at MAXSIZE.
            ss.c.Reset(x_1);

            Token t_55_47 = null; OraSizeClause t_55_48 = null; OraSizeClause l_0 = null;
            if (s.MλAlloc(ref ss))
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Fetch next available token from the input stream
                if (ss.c.MoveNext())
                {
                    // For each terminal node in the state-machine compile the correct terminal code.
                    if ((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._MAXSIZE, this, default))
                    {
                        this.MλMatched(ss.c.Value);
                        // Save latest variable assignment during this fragment
                        t_55_47 = ss.c.Value;
                        // Start recording a new set of actions from this point
                        ss.c.Save();
                        var __fragment__4256 = ss.c.CreateFragment();
                        t_55_48 = this.SizeClause(in __fragment__4256);
                        if (FailOps.MλIsFail<OraSizeClause>(t_55_48))
                        {
                            // The size did not parse after MAXSIZE, so the consumed tokens are
                            // undone and the method fails.
                            ss.c.Rollback();
                        }
                        else
                        {
                            ss.c.Sync();
                            ss.c.Commit();
                            l_0 = t_55_48;
                            ss.c.SyncParent();
                            // Construct the parse tree using the captured variables as parameters.
                            return CreateMaxSizeClause(t_55_47, l_0);
                        }
                    }
                    else
                    {
                        this.MλFailed(ss.c.Value);
                    }
                }
            }
            // Both alternatives failed. The input is rewound and default signals failure.
            ss.c.Reset(x_1);
            return default;
        }

        /// <summary>
        /// STORAGE, then "(", then the items, then ")". Items are collected until one fails, and
        /// ")" must come right after the last item. Any failure rewinds to the origin and returns
        /// default.
        /// </summary>
        protected virtual OraStorageClause StorageClause(in Fragment<Token> s)
        {  // StorageClause : STORAGE LPAR StorageClauseItem+ RPAR ;
            var ss = new CursorForFragment<Token>();
            var x_1 = 0;
            Token t_54 = null; Token t_55 = null; Token t_57 = null;
            OraStorageClauseItem t_56 = null;
            System.Collections.Generic.IList<OraStorageClauseItem> t_56_49 = null;
            var __i__1_51 = 0;

            if (s.MλAlloc(ref ss))
            {
                // Set this point as the origin to compile the normal form state-machine
                x_1 = ss.c.RootIndex;
                // Fetch next available token from the input stream
                if (ss.c.MoveNext())
                {
                    // For each terminal node in the state-machine compile the correct terminal code.
                    if (!((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(Tokens._STORAGE, this, default)))
                    {
                        this.MλFailed(ss.c.Value);
                    }
                    else
                    {
                        this.MλMatched(ss.c.Value);
                        // Save latest variable assignment during this fragment
                        t_54 = ss.c.Value;
                        // Fetch next available token from the input stream
                        if (ss.c.MoveNext())
                        {
                            // For each terminal node in the state-machine compile the correct terminal code.
                            if (!((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default)))
                            {
                                this.MλFailed(ss.c.Value);
                            }
                            else
                            {
                                this.MλMatched(ss.c.Value);
                                // Save latest variable assignment during this fragment
                                t_55 = ss.c.Value;
                                // The item list is still null here, so the count starts at 0.
                                __i__1_51 = ((t_56_49 == null) ? 0 : t_56_49.Count);

                                while (true)
                                {
                                    // Commit all variable's changes since beginning of this processing branch
                                    ss.c.Save();
                                    var __fragment__4258 = ss.c.CreateFragment();
                                    t_56 = this.StorageClauseItem(in __fragment__4258);
                                    if (FailOps.MλIsFail<OraStorageClauseItem>(t_56))
                                    {
                                        ss.c.Rollback();
                                        // The first failing item ends the list. Its consumed
                                        // tokens are rolled back, so the closing parenthesis is
                                        // read from the position after the last good item.
                                        break;
                                    }
                                    ss.c.Sync();
                                    ss.c.Commit();
                                    RuntimeOps.AddBinding<OraStorageClauseItem, OraStorageClauseItem>(ref t_56_49, t_56);
                                    __i__1_51 = ((t_56_49 == null) ? 0 : t_56_49.Count);
                                }
                                // Trims the list to the counted number of kept items before it is
                                // passed to the node.
                                RuntimeOps.SetLength<OraStorageClauseItem>(t_56_49, __i__1_51);

                                // Fetch next available token from the input stream
                                if (__i__1_51 > 0 && ss.c.MoveNext())
                                {
                                    // For each terminal node in the state-machine compile the correct terminal code.
                                    if (!((ss.c.Value is not null) && ss.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default)))
                                    {
                                        this.MλFailed(ss.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(ss.c.Value);
                                        // Save latest variable assignment during this fragment
                                        t_57 = ss.c.Value;
                                        // ")" matched, so the whole clause is consumed. The node
                                        // receives the STORAGE, "(" and ")" tokens and the item
                                        // list.
                                        ss.c.SyncParent();
                                        // Construct the parse tree using the captured variables as parameters.
                                        return this.CreateStorageClause(t_54, t_55, t_56_49, t_57);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A missing keyword, a missing parenthesis or the end of input leads here and rewinds
            // to the origin.
            ss.c.Reset(x_1);
            return default;
        }
    }
}
