/*
 * Hand-written recursive-descent rules of OraParser for partition references, external table data
 * properties, access parameters, parenthesized names, USING CLOB subqueries and partitioning
 * storage clauses. Every rule takes a token fragment and allocates a cursor over it with MλAlloc.
 * It matches keyword tokens with MλMatch and hands nested pieces to other rule methods, each on a
 * fragment created from the cursor. A sub-rule's failure is detected with FailTest.MλIsFail, and
 * the cursor is then rolled back; a success is kept with Sync and Commit. A rule that succeeds
 * calls SyncParent and then either builds its node through a Create* factory or, for choice rules,
 * returns the matching child, while a rule that fails resets the cursor to its root index and
 * returns null so the caller can try something else from the same start.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches the PARTITION keyword followed by an optional name and an optional table
        /// partition description. Only the keyword is required, so input of just PARTITION yields a
        /// node whose n_1 and n_2 are both null. Unlike the nested-if rules below, this one returns
        /// early at each failure point, resetting to c_index0 every time.
        /// </summary>
        protected virtual OraReferencePartitioningDesc ReferencePartitioningDesc(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int c_index0 = 0;
            Token o_1 = null;
            SqlName n_1 = null;
            SqlName n_1_tmp1;
            OraTablePartitionDescription n_2 = null;
            OraTablePartitionDescription n_2_tmp1;
            n_1_tmp1 = n_1;
            n_2_tmp1 = n_2;
            // If no cursor can be allocated from s, c_index0 is still 0 at this point, so the
            // reset goes to index 0 before the null result.
            if (!s.MλAlloc(ref c)) {
                c.c.Reset(c_index0);
                return null;
            }
            c_index0 = c.c.RootIndex;
            if (!c.c.MoveNext()) {
                c.c.Reset(c_index0);
                return null;
            }
            // The first token must be PARTITION; MλFailed records the mismatched token, and the
            // reset discards the MoveNext so the caller sees no tokens consumed.
            if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._PARTITION, this, default(RObjectType)))) {
                this.MλFailed(c.c.Value);
                c.c.Reset(c_index0);
                return null;
            }
            this.MλMatched(c.c.Value);
            o_1 = c.c.Value;
            // The Name attempt is optional: the cursor position is saved and the previous value is
            // parked in n_1_tmp1, so a failed Name leaves both the cursor and n_1 as they were
            // before it.
            c.c.Save();
            n_1_tmp1 = n_1;
            c.c.Save();
            Fragment<Token> tf_0 = c.c.CreateFragment();
            n_1 = Name(ref tf_0);
            // On failure Rollback and Restore return the cursor to the saved point, so the
            // description below starts right after PARTITION; on success Sync and Commit keep the
            // tokens Name consumed.
            if (FailTest.MλIsFail(n_1)) {
                c.c.Rollback();
                c.c.Restore();
                n_1 = n_1_tmp1;
            } else {
                c.c.Sync();
                c.c.Commit();
            }
            // Same optional pattern for the partition description, tried from wherever the Name
            // attempt left the cursor, or right after PARTITION if Name failed.
            c.c.Save();
            n_2_tmp1 = n_2;
            c.c.Save();
            tf_0 = c.c.CreateFragment();
            n_2 = TablePartitionDescription(tf_0);
            if (FailTest.MλIsFail(n_2)) {
                c.c.Rollback();
                c.c.Restore();
                n_2 = n_2_tmp1;
            } else {
                c.c.Sync();
                c.c.Commit();
            }
            // SyncParent is called on every success path in these rules before the result is
            // returned, and never on a failure path.
            c.c.SyncParent();
            return CreateReferencePartitioningDesc(o_1, n_1, n_2);
        }
        /// <summary>
        /// Matches a default directory, access parameters and a directory location, each optional
        /// and tried in that order. The rule still requires at least one of the three to succeed.
        /// </summary>
        protected virtual OraExternalDataProps ExternalDataProps(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int c_index0 = 0;
            int c_index1 = 0;
            OraDefaultDirectory n_1 = null;
            OraDefaultDirectory n_1_tmp2;
            OraAccessParameters n_2 = null;
            OraAccessParameters n_2_tmp2;
            Slice<Token> __rep0 = default(Slice<Token>);
            OraDirectoryLocation n_3 = null;
            OraDirectoryLocation n_3_tmp1;
            // With no cursor available the rule fails at once, before any part is tried.
            if (!s.MλAlloc(ref c)) {
                c.c.Reset(c_index0);
                return null;
            }
            c_index0 = c.c.RootIndex;
            // DefaultDirectory is attempted first; a failure restores the cursor and leaves n_1
            // null, so AccessParameter starts at the same token.
            c.c.Save();
            n_1_tmp2 = n_1;
            c.c.Save();
            Fragment<Token> tf_0 = c.c.CreateFragment();
            n_1 = DefaultDirectory(tf_0);
            if (FailTest.MλIsFail(n_1)) {
                c.c.Rollback();
                c.c.Restore();
                n_1 = n_1_tmp2;
            } else {
                c.c.Sync();
                c.c.Commit();
            }
            // AccessParameter is tried from wherever the directory attempt ended. For example,
            // with ACCESS PARAMETERS followed by USING CLOB and a subquery, if DefaultDirectory
            // fails on that input, n_1 stays null and this call supplies n_2.
            c.c.Save();
            n_2_tmp2 = n_2;
            c.c.Save();
            tf_0 = c.c.CreateFragment();
            n_2 = AccessParameter(tf_0);
            if (FailTest.MλIsFail(n_2)) {
                c.c.Rollback();
                c.c.Restore();
                n_2 = n_2_tmp2;
            } else {
                c.c.Sync();
                c.c.Commit();
            }
            c_index1 = c.c.RootIndex + 1;
            c.c.Save();
            n_3_tmp1 = n_3;
            c.c.Save();
            tf_0 = c.c.CreateFragment();
            // DirectoryLocation is the last optional part and is tried after whatever the first
            // two consumed.
            n_3 = DirectoryLocation(tf_0);
            if (FailTest.MλIsFail(n_3)) {
                c.c.Rollback();
                c.c.Restore();
                n_3 = n_3_tmp1;
            } else {
                c.c.Sync();
                c.c.Commit();
            }
            c.c.CreateSlice(c_index1, ref __rep0);
            // Because each part is optional on its own, this check is what makes the rule fail on
            // input that matches none of them. With n_1, n_2 and n_3 all null, no empty node is
            // built and the caller gets null.
            if (n_1 is not null || n_2 is not null || n_3 is not null) {
                c.c.SyncParent();
                return CreateExternalDataProps(n_1, n_2, n_3);
            }
            // The reset to c_index0 that follows puts the cursor back at the rule's start,
            // whatever the three attempts left behind.
            c.c.Rollback();
            c.c.Rollback();
            c.c.Rollback();
            c.c.Reset(c_index0);
            return null;
        }
        /// <summary>
        /// Matches ACCESS then PARAMETERS, both required, followed by zero or more access parameter
        /// options collected into el_1. The checks are nested ifs, so any mismatch or end of input
        /// falls through to the shared reset at the end of the method.
        /// </summary>
        protected virtual OraAccessParameters AccessParameter(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int c_index0 = 0;
            Token o_2 = null;
            Token o_3 = null;
            IOraAccessParametersOption n_2 = null;
            IList<IOraAccessParametersOption> el_1 = null;
            int c_index1 = 0;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._ACCESS, this, default(RObjectType)))) {
                        this.MλFailed(c.c.Value);
                    } else {
                        this.MλMatched(c.c.Value);
                        o_2 = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._PARAMETERS, this, default(RObjectType)))) {
                                this.MλFailed(c.c.Value);
                            } else {
                                this.MλMatched(c.c.Value);
                                o_3 = c.c.Value;
                                // c_index1 holds the list length after the last successful option;
                                // it starts at 0 because el_1 is still null here.
                                c_index1 = (el_1 == null ? 0 : el_1.Count);
                                while (true) {
                                    c.c.Save();
                                    Fragment<Token> tf_0 = c.c.CreateFragment();
                                    n_2 = AccessParameterOption(tf_0);
                                    // The loop stops at the first option that fails, rolling back
                                    // only that attempt; options already matched stay committed.
                                    // Example: ACCESS PARAMETERS, then two USING CLOB subqueries
                                    // and then another token, gives two iterations that add to
                                    // el_1 and a third that breaks with c_index1 at 2.
                                    if (FailTest.MλIsFail(n_2)) {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    // AddBinding takes el_1 by ref, so it can create the list on
                                    // the first match. If no option matches, el_1 is still null
                                    // when it reaches SetLength and CreateAccessParameter.
                                    MatcherOps.AddBinding<IOraAccessParametersOption, IOraAccessParametersOption>(ref el_1, n_2);
                                    c_index1 = (el_1 == null ? 0 : el_1.Count);
                                }
                                // SetLength is given the count recorded after the last committed
                                // option.
                                MatcherOps.SetLength(el_1, c_index1);
                                c.c.SyncParent();
                                return CreateAccessParameter(o_2, o_3, el_1);
                            }
                        }
                    }
                }
            }
            c.c.Reset(c_index0);
            return null;
        }
        /// <summary>
        /// Ordered choice between an opaque format spec and a USING CLOB clause. The first
        /// alternative to succeed is returned directly as the option, so if both could match the
        /// same tokens, the opaque format spec wins.
        /// </summary>
        protected virtual IOraAccessParametersOption AccessParameterOption(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int c_index0 = 0;
            Fragment<Token> tf_0;
            OraOpaqueFormatSpec n_1 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_1 = OpaqueFormatSpec(tf_0);
                if (FailTest.MλIsFail(n_1)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_1;
                }
            }
            // Before the second alternative the cursor is reset to c_index0 and a fresh cursor is
            // allocated from s, so UsingClob starts at the same token the first alternative did.
            c.c.Reset(c_index0);
            OraUsingClob n_2 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_2 = UsingClob(tf_0);
                if (FailTest.MλIsFail(n_2)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_2;
                }
            }
            c.c.Reset(c_index0);
            return null;
        }
        /// <summary>
        /// Matches a left parenthesis, a name and a right parenthesis, all required. A missing
        /// closing parenthesis fails the whole rule even though Name succeeded and was committed,
        /// because the final reset rewinds to c_index0.
        /// </summary>
        protected virtual OraParenthesizedName ParenthesizedName(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int c_index0 = 0;
            Token o_2 = null;
            SqlName n_1 = null;
            Token o_4 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))) {
                        this.MλFailed(c.c.Value);
                    } else {
                        this.MλMatched(c.c.Value);
                        o_2 = c.c.Value;
                        c.c.Save();
                        Fragment<Token> tf_0 = c.c.CreateFragment();
                        n_1 = Name(ref tf_0);
                        if (FailTest.MλIsFail(n_1)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            // Input that ends after the name, with MoveNext returning false, fails
                            // the rule the same way as a token other than RPAR, except that
                            // MλFailed is not called.
                            if (c.c.MoveNext()) {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))) {
                                    this.MλFailed(c.c.Value);
                                } else {
                                    this.MλMatched(c.c.Value);
                                    o_4 = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateParenthesizedName(o_2, n_1, o_4);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(c_index0);
            return null;
        }
        /// <summary>
        /// Matches USING CLOB followed by a subquery; all three are required, and the node is built
        /// from the two keyword tokens and the subquery.
        /// </summary>
        protected virtual OraUsingClob UsingClob(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int c_index0 = 0;
            Token o_2 = null;
            Token o_3 = null;
            SqlSubQuery n_1 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._USING, this, default(RObjectType)))) {
                        this.MλFailed(c.c.Value);
                    } else {
                        this.MλMatched(c.c.Value);
                        o_2 = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._CLOB, this, default(RObjectType)))) {
                                this.MλFailed(c.c.Value);
                            } else {
                                this.MλMatched(c.c.Value);
                                o_3 = c.c.Value;
                                c.c.Save();
                                Fragment<Token> tf_0 = c.c.CreateFragment();
                                // A failed subquery rolls back only its own attempt; the two
                                // keyword tokens are discarded by the reset at the end of the
                                // method.
                                n_1 = SubQuery(ref tf_0);
                                if (FailTest.MλIsFail(n_1)) {
                                    c.c.Rollback();
                                } else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateUsingClob(o_2, o_3, n_1);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(c_index0);
            return null;
        }
        /// <summary>
        /// Collects one or more partitioning storage items in order. f_itemFound is what makes this
        /// one-or-more rather than zero-or-more: if the first item fails, the rule returns null
        /// instead of a clause with an empty list.
        /// </summary>
        protected virtual OraPartitioningStorageClause PartitioningStorageClause(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            bool f_itemFound = false;
            int c_index0 = 0;
            SqlClause n_1 = null;
            IList<SqlClause> el_1 = null;
            int c_index1 = 0;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c_index1 = (el_1 == null ? 0 : el_1.Count);
                // Each iteration tries one item on a fresh fragment; the first failure rolls back
                // that attempt and ends the loop, keeping the earlier items.
                while (true) {
                    c.c.Save();
                    Fragment<Token> tf_0 = c.c.CreateFragment();
                    n_1 = PartitioningStorageClauseItem(tf_0);
                    if (FailTest.MλIsFail(n_1)) {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding<SqlClause, SqlClause>(ref el_1, n_1);
                    f_itemFound = true;
                    c_index1 = (el_1 == null ? 0 : el_1.Count);
                }
                // Example: three items followed by an unrelated token give three additions,
                // c_index1 of 3 and a clause built from those three, and the unrelated token is
                // left for the caller.
                if (f_itemFound) {
                    MatcherOps.SetLength(el_1, c_index1);
                    c.c.SyncParent();
                    return CreatePartitioningStorageClause(el_1);
                }
            }
            c.c.Reset(c_index0);
            return null;
        }
        /// <summary>
        /// Ordered choice of nine alternatives, each tried from the same start: tablespace clause,
        /// OVERFLOW with an optional tablespace clause, table compression, index compression,
        /// in-memory clause, ILM clause, LOB partitioning storage, deferred segment creation and
        /// segment attribute item. The first success is returned, so the order decides the result
        /// whenever two alternatives can match the same input.
        /// </summary>
        protected virtual SqlClause PartitioningStorageClauseItem(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int c_index0 = 0;
            Fragment<Token> tf_0;
            OraTablespaceClause n_1 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_1 = TablespaceClause(tf_0);
                if (FailTest.MλIsFail(n_1)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_1;
                }
            }
            // Each later alternative begins by resetting to c_index0 and reallocating from s,
            // which discards anything the previous attempt consumed.
            c.c.Reset(c_index0);
            Token o_6 = null;
            OraTablespaceClause n_2 = null;
            OraTablespaceClause n_2_tmp1;
            n_2_tmp1 = n_2;
            // f_overflowMatched starts true and is cleared on each way the OVERFLOW keyword can be
            // missing: no cursor, no next token, or a different token.
            bool f_overflowMatched = true;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                if (!c.c.MoveNext()) {
                    f_overflowMatched = false;
                } else if (!(c.c.Value != null && c.c.Value.MλMatch(SqlTokens._OVERFLOW, this, default(RObjectType)))) {
                    this.MλFailed(c.c.Value);
                    f_overflowMatched = false;
                } else {
                    this.MλMatched(c.c.Value);
                    o_6 = c.c.Value;
                    c.c.Save();
                    n_2_tmp1 = n_2;
                    c.c.Save();
                    tf_0 = c.c.CreateFragment();
                    // The tablespace clause after OVERFLOW is optional. When it fails, the cursor
                    // is restored to just after OVERFLOW and n_2 goes back to null, so OVERFLOW
                    // alone still produces an overflow node with a null tablespace.
                    n_2 = TablespaceClause(tf_0);
                    if (FailTest.MλIsFail(n_2)) {
                        c.c.Rollback();
                        c.c.Restore();
                        n_2 = n_2_tmp1;
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                    }
                }
            } else {
                f_overflowMatched = false;
                n_2 = n_2_tmp1;
            }
            // Only the OVERFLOW branch builds a new node here; every other alternative returns the
            // child rule's node itself, typed as SqlClause.
            if (f_overflowMatched) {
                c.c.SyncParent();
                return CreatePartitioningStorageOverFlow(o_6, n_2);
            }
            c.c.Reset(c_index0);
            OraTableCompression n_3 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_3 = TableCompression(tf_0);
                if (FailTest.MλIsFail(n_3)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_3;
                }
            }
            c.c.Reset(c_index0);
            OraIndexCompression n_4 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_4 = IndexCompression(tf_0);
                if (FailTest.MλIsFail(n_4)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_4;
                }
            }
            c.c.Reset(c_index0);
            OraInmemoryClause n_5 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_5 = InmemoryClause(tf_0);
                if (FailTest.MλIsFail(n_5)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_5;
                }
            }
            c.c.Reset(c_index0);
            OraIlmClause n_6 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_6 = IlmClause(tf_0);
                if (FailTest.MλIsFail(n_6)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_6;
                }
            }
            c.c.Reset(c_index0);
            OraLobPartitioningStorage n_7 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_7 = LobPartitioningStorage(tf_0);
                if (FailTest.MλIsFail(n_7)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_7;
                }
            }
            c.c.Reset(c_index0);
            OraDeferredSegmentCreation n_8 = null;
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_8 = DeferredSegmentCreation(tf_0);
                if (FailTest.MλIsFail(n_8)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_8;
                }
            }
            c.c.Reset(c_index0);
            SqlClause n_9 = null;
            // SegmentAttributeItem is the last alternative, so it is reached only after all eight
            // earlier ones have failed.
            if (s.MλAlloc(ref c)) {
                c_index0 = c.c.RootIndex;
                c.c.Save();
                tf_0 = c.c.CreateFragment();
                n_9 = SegmentAttributeItem(tf_0);
                if (FailTest.MλIsFail(n_9)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n_9;
                }
            }
            // When all nine alternatives fail, the cursor is reset to the start of the last
            // attempt, and the null result tells PartitioningStorageClause to end its loop.
            c.c.Reset(c_index0);
            return null;
        }
    }
}
