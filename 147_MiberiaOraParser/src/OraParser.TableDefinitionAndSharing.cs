/*
 * Parses the Oracle-specific parts of a CREATE TABLE statement and supplies recovery and nesting
 * sets that the parser uses. TableDefinition reads a table start, a name, any number of
 * properties, a contents source and any number of options; the properties come from
 * PropertiesOptions, which yields a SHARING clause, and the options come from CreateTableOptions,
 * which tries MEMOPTIMIZE, then PARENT, then the base grammar. Each method opens a cursor on its
 * fragment, records the root index in er0, and tries its alternatives in order. After a failed
 * alternative it resets the cursor to er0, and when nothing matches it returns null or falls back
 * to the base method. Each sub-rule it calls is wrapped in a Save, followed by Rollback when the
 * sub-rule fails or Sync and Commit when it succeeds.
 */
#nullable disable
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;


namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Builds the nesting pairs for loop statements: the three bracket pairs, plus keyword
        /// sequences that pair IF with END IF and LOOP with END LOOP.
        /// </summary>
        static NestingPairs CreateOraLoopStatNesting()
        {
            NestingPairs.Builder nsts;
            nsts = default(NestingPairs.Builder);
            nsts.Add(SqlTokens._LPAR, SqlTokens._RPAR);
            nsts.Add(SqlTokens._LBRACE, SqlTokens._RBRACE);
            nsts.Add(SqlTokens._LBRACK, SqlTokens._RBRACK);
            // AddSequence pairs one opening token with a closing sequence of two tokens, so IF is
            // closed by END followed by IF, not by END alone.
            nsts.AddSequence(SqlTokens._IF_, new int[]
            {
                SqlTokens._END_,
                SqlTokens._IF_
            });
            nsts.AddSequence(SqlTokens._LOOP, new int[]
            {
                SqlTokens._END_,
                SqlTokens._LOOP
            });
            return nsts;
        }

        /// <summary>
        /// The start set for DROP SYNONYM options holds only FORCE, which is the one token that can
        /// begin these options.
        /// </summary>
        protected static StartSet OraDropSynonymOptionsStart
        {
            get
            {
                StartSet.Builder st;
                st = default(StartSet.Builder);
                st.Add(SqlTokens._FORCE);
                return st;
            }
        }

        /// <summary>
        /// The follow set is FORCE combined with SemicolonSet and SqlTloInitializer through
        /// FollowSet addition.
        /// </summary>
        protected static FollowSet OraDropSynonymOptionsFollows
        {
            get
            {
                FollowSet.Builder flos;
                flos = default(FollowSet.Builder);
                flos.Add(SqlTokens._FORCE);
                // Adding SemicolonSet and SqlTloInitializer lets the recovery stop at the end of a
                // statement or at a token that can begin the next one.
                return flos + SemicolonSet + SqlTloInitializer;
            }
        }

        /// <summary>
        /// Virtual, so a derived parser can replace the start set that the recovery setup below
        /// reads, without changing the static set.
        /// </summary>
        protected virtual StartSet DropSynonymOptionsStart
        {
            get
            {
                return OraDropSynonymOptionsStart;
            }
        }

        protected virtual FollowSet DropSynonymOptionsFollows
        {
            get
            {
                return OraDropSynonymOptionsFollows;
            }
        }

        protected RecoverySetup DropSynonymOptionsRecovery
        {
            get
            {
                // A new RecoverySetup is built on every read, from the two virtual sets and
                // StandardNesting, so any overrides of those sets take effect here.
                return new RecoverySetup(75, "Drop Synonym Options", DropSynonymOptionsStart, DropSynonymOptionsFollows, StandardNesting, false);
            }
        }

        /// <summary>
        /// Extra tokens that can start an Oracle statement. They mix SqlTokens (REPLACE, SLASH)
        /// with the Oracle Tokens (LOCK, EXPLAIN).
        /// </summary>
        protected static FollowSet OraInitializerTokens
        {
            get
            {
                FollowSet.Builder flos;
                flos = default(FollowSet.Builder);
                flos.Add(SqlTokens._REPLACE);
                flos.Add(Tokens._LOCK);
                flos.Add(SqlTokens._SLASH);
                flos.Add(Tokens._EXPLAIN);
                return flos;
            }
        }

        /// <summary>
        /// Widens the inherited recovery follow set with the Oracle initializer tokens, and keeps
        /// every token the base set already has.
        /// </summary>
        protected override FollowSet OptionalsLastRecovery
        {
            get
            {
                return OraInitializerTokens + base.OptionalsLastRecovery;
            }
        }

        /// <summary>
        /// Parses TableStart, Name, zero or more PropertiesOptions, TableContentsSource and zero or
        /// more CreateTableOptions, in that order, and builds the result with CreateCreateTable. If
        /// TableStart fails, it returns null with no recovery. If TableStart matched and a later
        /// required part (the name or the contents source) fails, it resets the cursor and tries
        /// CreateTableRecovery on the whole fragment.
        /// </summary>
        protected override ISqlDdl TableDefinition(in Fragment<Token> s, bool isNested)
        {
            bool needsRecovery;
            needsRecovery = false;
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int er0;
            er0 = 0;
            ISqlCreateTableStart st0;
            st0 = null;
            ISqlCreateTableStart start;
            start = null;
            SqlName nm0;
            nm0 = null;
            SqlName tableName;
            tableName = null;
            ISqlCreateTableProperty o0;
            o0 = null;
            IList<ISqlCreateTableProperty> os0;
            os0 = null;
            ISqlTableContentsSource tcs0;
            tcs0 = null;
            ISqlTableContentsSource contentsSource;
            contentsSource = null;
            ISqlCreateTableOption o1;
            o1 = null;
            IList<ISqlCreateTableOption> o2;
            o2 = null;
            int optionCount;
            optionCount = 0;
            int propertyCount;
            propertyCount = 0;
            // MλAlloc fills the cursor for this fragment. If it fails, control goes straight to
            // the reset at the end, and since needsRecovery is still false, the method returns
            // null.
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                c.c.Save();
                {
                    Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                    st0 = TableStart(metadataParameter0);
                }
                // A failed TableStart means this is not a table definition, so the saved point is
                // rolled back and needsRecovery stays false.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(st0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    start = st0;
                    // From this point on, the input counts as a table definition, so any later
                    // failure leads to a recovery attempt and not a plain null.
                    needsRecovery = true;
                    c.c.Save();
                    {
                        Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                        // InvalidTableAndColumnNames is passed so that Name can reject words that
                        // are not allowed as table names.
                        nm0 = Name(metadataParameter0, InvalidTableAndColumnNames);
                    }
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nm0))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        tableName = nm0;
                        // os0 is still null at this point, so propertyCount always starts at 0.
                        propertyCount = ((os0 == null) ? 0 : os0.Count);
                        // Repeats PropertiesOptions until it fails. A failed attempt is rolled
                        // back before the break, so the cursor is left just after the last
                        // property that matched.
                        while (true)
                        {
                            c.c.Save();
                            {
                                Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                                o0 = PropertiesOptions(metadataParameter0);
                            }
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o0))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            // AddBinding receives the list by ref, because os0 may still be null
                            // before the first property. The count beside it is recomputed with a
                            // null guard for the same reason.
                            MatcherOps.AddBinding<ISqlCreateTableProperty, ISqlCreateTableProperty>(ref os0, o0);
                            propertyCount = ((os0 == null) ? 0 : os0.Count);
                        }
                        // propertyCount equals the list's current count, or 0 when no property
                        // matched and os0 is still null. That null list is passed on to
                        // CreateCreateTable as it is.
                        MatcherOps.SetLength<ISqlCreateTableProperty>(os0, propertyCount);
                        c.c.Save();
                        {
                            Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                            // The contents source is required. If it fails, control leaves both
                            // nested blocks and reaches the reset and the recovery attempt.
                            tcs0 = TableContentsSource(metadataParameter0);
                        }
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tcs0))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            contentsSource = tcs0;
                            optionCount = ((o2 == null) ? 0 : o2.Count);
                            while (true)
                            {
                                c.c.Save();
                                {
                                    Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                                    // isNested is negated and passed as enableRecovery, so option
                                    // recovery is turned on only for a table that is not nested.
                                    // CreateTableOptions here passes that flag on only to the base
                                    // grammar.
                                    o1 = CreateTableOptions(metadataParameter0, !isNested);
                                }
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o1))
                                {
                                    c.c.Rollback();
                                    break;
                                }
                                c.c.Sync();
                                c.c.Commit();
                                MatcherOps.AddBinding<ISqlCreateTableOption, ISqlCreateTableOption>(ref o2, o1);
                                optionCount = ((o2 == null) ? 0 : o2.Count);
                            }
                            MatcherOps.SetLength<ISqlCreateTableOption>(o2, optionCount);
                            // SyncParent is called only on the success path, just before the
                            // result is built. Every failure path calls Reset(er0) instead.
                            c.c.SyncParent();
                            return CreateCreateTable(start, tableName, os0, contentsSource, o2);
                        }
                    }
                }
            }
            // Returns the cursor to the root index recorded at the start, so that recovery begins
            // from the start of the fragment and not from the point where parsing failed.
            c.c.Reset(er0);
            SqlCreateTable ast0;
            ast0 = null;
            if (needsRecovery)
            {
                // TryRecover works on the original fragment s with CreateTableRecovery and
                // SqlCreateTable.Factory. When recovery fails, the method falls through and
                // returns null.
                ast0 = TryRecover<SqlCreateTable>(s, CreateTableRecovery, SqlCreateTable.Factory);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ast0))
                {
                    SqlCreateTable recovered;
                    recovered = ast0;
                    return recovered;
                }
            }
            return null;
        }

        /// <summary>
        /// Supports exactly one property, the SHARING clause, and does not call the base method.
        /// Returning null ends the property loop in TableDefinition.
        /// </summary>
        protected override ISqlCreateTableProperty PropertiesOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int er0;
            er0 = 0;
            OraTableSharing o0;
            o0 = null;
            OraTableSharing sharing;
            sharing = null;
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                c.c.Save();
                {
                    Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                    // If TableSharing fails, it is rolled back here and the method returns null
                    // after the reset, with no other alternative tried.
                    o0 = TableSharing(in metadataParameter0);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    sharing = o0;
                    c.c.SyncParent();
                    return sharing;
                }
            }
            c.c.Reset(er0);
            return null;
        }

        /// <summary>
        /// Tries three alternatives in a fixed order: MEMOPTIMIZE, then PARENT, then the inherited
        /// options. Each alternative starts again from the same fragment after Reset(er0).
        /// </summary>
        protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int er0;
            er0 = 0;
            OraTableMemoptimize o0;
            o0 = null;
            OraTableMemoptimize memoptimize;
            memoptimize = null;
            // The first alternative is a MEMOPTIMIZE FOR READ or WRITE clause, parsed by
            // TableMemoptimize.
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                c.c.Save();
                {
                    Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                    o0 = TableMemoptimize(in metadataParameter0);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    memoptimize = o0;
                    c.c.SyncParent();
                    return memoptimize;
                }
            }
            // Resets to the recorded root so that ParentTable sees the same first token that
            // TableMemoptimize saw.
            c.c.Reset(er0);
            OraTableParent o1;
            o1 = null;
            OraTableParent parent;
            parent = null;
            // MλAlloc is called again on the same fragment, so the second alternative gets a fresh
            // cursor state.
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                c.c.Save();
                {
                    Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                    o1 = ParentTable(in metadataParameter0);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    parent = o1;
                    c.c.SyncParent();
                    return parent;
                }
            }
            c.c.Reset(er0);
            // enableRecovery is used only here, so only the inherited options can see it.
            return base.CreateTableOptions(in s, enableRecovery);
        }

        /// <summary>
        /// Tries the two-token scope PRIVATE TEMPORARY first, then a single SHARDED, DUPLICATED or
        /// BLOCKCHAIN token, and otherwise calls base.TableScope. Example: for PRIVATE GLOBAL,
        /// PRIVATE matches but GLOBAL fails TEMPORARY. The cursor is reset, PRIVATE is not one of
        /// the three single keywords, and the base method handles the input.
        /// </summary>
        protected override SqlTableScope TableScope(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int er0;
            er0 = 0;
            Token o0;
            o0 = null;
            Token t_0;
            t_0 = null;
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // Each token test checks Value for null before MλMatch. Every miss is reported
                    // through MλFailed, and every hit through MλMatched.
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._PRIVATE, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        o0 = c.c.Value;
                        // When the token after PRIVATE is missing or is not TEMPORARY, the method
                        // takes neither return, falls out, and resets to er0.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._TEMPORARY, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                t_0 = c.c.Value;
                                c.c.SyncParent();
                                return CreatePrivateScope(o0, t_0);
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            // Second alternative: a single-token scope. All three keywords are tested against the
            // same current token, and matched records whether any of them hit.
            c.c.Reset(er0);
            Token o1;
            o1 = null;
            bool matched;
            matched = false;
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                // When the fragment has no token, the cursor is reset and the base grammar decides
                // the scope.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(er0);
                    return base.TableScope(in s);
                }
                // The Save here is closed by SyncParent on a match, or by Rollback followed by
                // Reset when no keyword matched.
                c.c.Save();
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._SHARDED, this, default(RObjectType)))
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
            // DUPLICATED is tested only when SHARDED missed, and BLOCKCHAIN only when DUPLICATED
            // also missed. Because the cursor does not move between tests, all three compare the
            // same token.
            if (!matched)
            {
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._DUPLICATED, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._BLOCKCHAIN, this, default(RObjectType)))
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
            // The matched token becomes the scope value. CreateOraTableScope takes only that
            // token, so the three keywords differ only in which token it receives.
            if (matched)
            {
                o1 = c.c.Value;
                c.c.SyncParent();
                return CreateOraTableScope(o1);
            }
            // Undoes the Save and returns to the root so that base.TableScope starts from the
            // first token.
            c.c.Rollback();
            c.c.Reset(er0);
            return base.TableScope(in s);
        }

        /// <summary>
        /// Parses SHARING = followed by a sharing option, for example SHARING = EXTENDED DATA. It
        /// returns null when any of the three parts is missing.
        /// </summary>
        protected virtual OraTableSharing TableSharing(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int er0;
            er0 = 0;
            Token sm_t;
            sm_t = null;
            Token o0;
            o0 = null;
            OraSharingOption o1;
            o1 = null;
            OraSharingOption option;
            option = null;
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A first token that is not SHARING fails the whole rule. No other form is
                    // tried.
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._SHARING, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        sm_t = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                o0 = c.c.Value;
                                c.c.Save();
                                {
                                    Fragment<Token> metadataParameter0 = c.c.CreateFragment();
                                    // After SHARING and =, the option is parsed as its own
                                    // sub-rule. If it fails, it is rolled back, and the method
                                    // resets to er0 and returns null, which drops the SHARING and
                                    // = already matched.
                                    o1 = SharingOption(in metadataParameter0);
                                }
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o1))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    option = o1;
                                    c.c.SyncParent();
                                    // The result keeps the SHARING token, the = token and the
                                    // parsed option.
                                    return CreateTableSharing(sm_t, o0, option);
                                }
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(er0);
            return null;
        }

        /// <summary>
        /// Accepts EXTENDED DATA, or one of DATA, NONE and METADATA. Example: for EXTENDED
        /// METADATA, EXTENDED matches but METADATA fails DATA. The cursor is reset, the second
        /// alternative sees EXTENDED, which is none of the three single words, and the method
        /// returns null.
        /// </summary>
        protected virtual OraSharingOption SharingOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int er0;
            er0 = 0;
            Token o0;
            o0 = null;
            Token e_d;
            e_d = null;
            // The two-token form is tried first, so EXTENDED DATA builds
            // CreateSharingOptionExtendedData with both tokens.
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._EXTENDED, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        o0 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._DATA, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                e_d = c.c.Value;
                                c.c.SyncParent();
                                return CreateSharingOptionExtendedData(o0, e_d);
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            // A failed two-token form falls through to here. The cursor is reset to er0 so that
            // the single-word alternative starts from the first token again.
            c.c.Reset(er0);
            Token o1;
            o1 = null;
            bool matched;
            matched = false;
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                // An empty fragment gives null right away, with no keyword tested.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(er0);
                    return null;
                }
                c.c.Save();
                if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._DATA, this, default(RObjectType)))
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
            // NONE is tested only after DATA missed, and METADATA only after NONE missed, all on
            // the same current token.
            if (!matched)
            {
                if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._NONE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._METADATA, this, default(RObjectType)))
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
                o1 = c.c.Value;
                c.c.SyncParent();
                return CreateSharingOptionValue(o1);
            }
            // When none of the single words matched, the Save is rolled back and the cursor reset
            // before null is returned.
            c.c.Rollback();
            c.c.Reset(er0);
            return null;
        }

        /// <summary>
        /// Parses MEMOPTIMIZE FOR followed by READ or WRITE. It returns CreateTableMemoptimize with
        /// all three tokens, or null.
        /// </summary>
        protected virtual OraTableMemoptimize TableMemoptimize(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int er0;
            er0 = 0;
            Token sm_t;
            sm_t = null;
            Token e_t;
            e_t = null;
            Token o0;
            o0 = null;
            bool matched;
            matched = false;
            if (s.MλAlloc(ref c))
            {
                er0 = c.c.RootIndex;
                // Each required token is guarded in the same way: a missing token or a mismatch
                // resets to er0 and returns null at once.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(er0);
                    return null;
                }
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._MEMOPTIMIZE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    sm_t = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(er0);
                    return null;
                }
                if (!c.c.MoveNext())
                {
                    c.c.Reset(er0);
                    return null;
                }
                // FOR must follow MEMOPTIMIZE directly. For example, MEMOPTIMIZE READ fails here
                // because READ is not FOR.
                if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._FOR, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    e_t = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(er0);
                    return null;
                }
                if (!c.c.MoveNext())
                {
                    c.c.Reset(er0);
                    return null;
                }
                // The Save is taken before the READ or WRITE test, so that a miss on both can be
                // rolled back below.
                c.c.Save();
                if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._READ, this, default(RObjectType)))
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
            // WRITE is tested only when READ missed, and on the same token.
            if (!matched)
            {
                if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._WRITE, this, default(RObjectType)))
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
                o0 = c.c.Value;
                c.c.SyncParent();
                // o0 holds whichever of READ or WRITE matched, so the result tells the two modes
                // apart by that token.
                return CreateTableMemoptimize(sm_t, e_t, o0);
            }
            // When neither mode word matched, the Save is undone and the cursor reset, so
            // CreateTableOptions can try PARENT from the first token.
            c.c.Rollback();
            c.c.Reset(er0);
            return null;
        }
    }
}
