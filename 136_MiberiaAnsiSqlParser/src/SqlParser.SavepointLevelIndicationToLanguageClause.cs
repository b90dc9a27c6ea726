#pragma warning disable 162, 219
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;

using Token = Zenletia.Parsers.Coco.Token;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser {
    /// <summary>
    /// Represents a SQL Parser
    /// </summary>
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser {

        /// <summary>
        /// Matches 'new' or 'old' followed by 'savepoint' 'level' and builds the node from the
        /// three tokens. Returns null when the fragment gives no cursor, when no token is present,
        /// or when neither alternative completes.
        /// </summary>
        protected virtual SqlSavepointLevelIndication SavepointLevelIndication(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref cursor)) {
                // The root index is recorded first so that the Reset at the end can put the cursor
                // back where this rule began after any failed path.
                var rollbackCursor = cursor.c.RootIndex;

                #region Choice
                // Choice is: ('new' | 'old') 'savepoint' 'level' ;
                if (cursor.c.MoveNext()) {
                    // Save is called once, after the first token is reached. Restore inside the
                    // loop and Rollback after it both use this saved point.
                    cursor.c.Save();
                    // Bit 0b1 records that the 'old' alternative has been tried. This limits the
                    // loop to at most two passes, one for each leading keyword.
                    var accepts = 0u;

                    var matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._NEW, this, default(RObjectType)) == true;
                    if (matched) {
                        this.MλMatched(cursor.c.Value);
                    } else {
                        this.MλFailed(cursor.c.Value);
                    }

                    // Example with "old savepoint level": the _NEW test fails, so the first pass
                    // skips the tail, sets the bit and tests the same token against _OLD. The
                    // second pass then matches 'savepoint' and 'level' and returns. With "new
                    // savepoint x", 'level' fails, Restore runs, and the 'old' test follows in the
                    // same pass.
                    while (true) {
                        if (matched) {
                            var token1 = cursor.c.Value;
                            if(cursor.c.MoveNext()) {
                                if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._SAVEPOINT, this, default(RObjectType)) != true) {
                                    this.MλFailed(cursor.c.Value);
                                } else {
                                    this.MλMatched(cursor.c.Value);
                                    var token2 = cursor.c.Value;
                                    if(cursor.c.MoveNext()) {
                                        if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._LEVEL, this, default(RObjectType)) != true) {
                                            this.MλFailed(cursor.c.Value);
                                        } else {
                                            this.MλMatched(cursor.c.Value);
                                            var token3 = cursor.c.Value;
                                            // SyncParent runs only on this success path, right
                                            // before the node is built. Every failing path ends
                                            // with Rollback and Reset instead.
                                            cursor.c.SyncParent();
                                            return CreateSavepointLevelIndication(token1, token2, token3);
                                        }
                                    }
                                }
                            }
                            // Restore is reached when the leading keyword matched but 'savepoint'
                            // or 'level' did not, or when the tokens ran out.
                            cursor.c.Restore();
                        }

                        // When the bit is already set, both leading keywords have had a turn, so
                        // the loop ends without a match.
                        if((accepts & 0b1) != 0) {
                            break;
                        }
                        accepts |= 0b1;
                        matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._OLD, this, default(RObjectType)) == true;
                        if (!matched) {
                            this.MλFailed(cursor.c.Value);
                            break;
                        }
                        this.MλMatched(cursor.c.Value);
                    }
                    // Every exit from the loop that falls through to here is a failure. Rollback
                    // closes the Save made before the loop.
                    cursor.c.Rollback();
                }
                #endregion
                cursor.c.Reset(rollbackCursor);
            }
            return null;
        }

        /// <summary>
        /// Matches a 'returns null' or 'called' prefix, parsed by ReturnsNullOrCalled, followed by
        /// 'on' 'null' 'input'. For example, "called on null input" passes the keyword atom and the
        /// three tokens to CreateNullCallClause.
        /// </summary>
        protected virtual SqlNullCallClause NullCallClause(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            // This starts at 0 because the Reset at the end also runs when allocation fails and
            // the root index was never read.
            var rollbackCursor = 0;
            Choice<SqlReturnsNull, SqlKeyword> n;
            if (s.MλAlloc(ref cursor)) {
                rollbackCursor = cursor.c.RootIndex;
                cursor.c.Save();
                // The prefix is parsed on a child fragment of this cursor. Its success is applied
                // to this cursor only through the Sync and Commit below.
                n = ReturnsNullOrCalled(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(n)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The tail is tried only if one of the choice's two slots is set. If neither
                    // is set, control falls through to Reset and null.
                    if (n.Value1 is not null || n.Value2 is not null) {
                        #region ST
                        // ST is: 'on' 'null' 'input';
                        if (cursor.c.MoveNext()) {
                            if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType)) != true) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                                var atom1 = cursor.c.Value;
                                if (cursor.c.MoveNext()) {
                                    if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType)) != true) {
                                        this.MλFailed(cursor.c.Value);
                                    } else {
                                        this.MλMatched(cursor.c.Value);
                                        var atom2 = cursor.c.Value;
                                        if(cursor.c.MoveNext()) {
                                            if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._INPUT, this, default(RObjectType)) != true) {
                                                this.MλFailed(cursor.c.Value);
                                            } else {
                                                this.MλMatched(cursor.c.Value);
                                                var atom3 = cursor.c.Value;
                                                cursor.c.SyncParent();
                                                // The whole choice is passed on, so the node keeps
                                                // whichever prefix form was matched.
                                                return CreateNullCallClause(n, atom1, atom2, atom3);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            // Every path that did not return ends here, whichever token failed.
            cursor.c.Reset(rollbackCursor);
            return null;
        }

        /// <summary>
        /// Tries 'called' and then 'returns' 'null', each from a fresh allocation of the same
        /// fragment. Returns the first match as the matching slot of the choice, or default when
        /// neither matches.
        /// </summary>
        protected virtual Choice<SqlReturnsNull, SqlKeyword> ReturnsNullOrCalled(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var rollbackCursor = 0;
            if (s.MλAlloc(ref cursor)) {
                rollbackCursor = cursor.c.RootIndex;
                #region LST
                // LST is: 'called';
                if (cursor.c.MoveNext()) {
                    if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._CALLED, this, default(RObjectType)) != true) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        var atom = cursor.c.Value;
                        cursor.c.SyncParent();
                        // The 'called' token is wrapped as an atom, and its Keyword value is taken
                        // from LastMatchedTokenClauseLength by a cast.
                        return ToAtom(atom, (Keyword)LastMatchedTokenClauseLength);
                    }
                }
                #endregion
            }
            // Resetting here makes the second alternative start from the beginning of the fragment
            // and not from after the rejected token.
            cursor.c.Reset(rollbackCursor);
            // The same cursor variable is allocated again, and a new root index is recorded for
            // the second attempt.
            if (s.MλAlloc(ref cursor)) {
                rollbackCursor = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    #region ST
                    // ST is: 'returns' 'null';
                    if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._RETURNS, this, default(RObjectType)) != true) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        var atom1 = cursor.c.Value;
                        if(cursor.c.MoveNext()) {
                            if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType)) != true) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                                var atom2 = cursor.c.Value;
                                cursor.c.SyncParent();
                                // Both tokens are kept, so the node covers the whole two-word
                                // phrase.
                                return CreateReturnsNull(atom1, atom2);
                            }
                        }
                    }
                    #endregion
                }
            }
            cursor.c.Reset(rollbackCursor);
            // When both alternatives fail, the result is the default choice. Callers detect this
            // with MλIsFail.
            return default;
        }

        /// <summary>
        /// Matches the single keyword 'strict'. Returns null when the fragment gives no cursor,
        /// when there is no token, or when the token is a different keyword.
        /// </summary>
        protected virtual SqlNullStrictClause NullStrictClause(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var rollbackCursor = 0;
            if (s.MλAlloc(ref cursor)) {
                rollbackCursor = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    #region LST
                    // LST is: 'strict';
                    if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._STRICT, this, default(RObjectType)) != true) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        var atom = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateNullStrictClause(atom);
                    }
                    #endregion
                }
            }
            cursor.c.Reset(rollbackCursor);
            return null;
        }

        /// <summary>
        /// Tries NullStrictClause first and then NullCallClause, each on its own child fragment,
        /// and returns the first that does not fail. The two rules begin with different keywords
        /// ('strict' versus 'called' or 'returns'), so at most one of them can succeed on a given
        /// input.
        /// </summary>
        protected virtual SqlNullClauseRoutine NullClauseRoutine(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var rollbackCursor = 0;
            SqlNullStrictClause m;
            if (s.MλAlloc(ref cursor)) {
                rollbackCursor = cursor.c.RootIndex;
                cursor.c.Save();
                m = NullStrictClause(cursor.c.CreateFragment());
                // MλIsFail decides success. On failure, Rollback undoes the Save and the Reset
                // below clears the position before the second rule is tried.
                if (MatcherOps.MλIsFail(m)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // This success sequence (Sync, Commit, SyncParent) applies the child's
                    // progress to this cursor and then to the caller's cursor.
                    cursor.c.SyncParent();
                    return m;
                }
            }
            cursor.c.Reset(rollbackCursor);
            SqlNullCallClause n;
            if (s.MλAlloc(ref cursor)) {
                rollbackCursor = cursor.c.RootIndex;
                cursor.c.Save();
                n = NullCallClause(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(n)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return n;
                }
            }
            cursor.c.Reset(rollbackCursor);
            return null;
        }

        /// <summary>
        /// Covers two shapes: ('no' | 'contains') 'sql', and ('reads' | 'modifies') 'sql' 'data'.
        /// The second block is tried only after the first has failed and been reset.
        /// </summary>
        protected virtual SqlSQLDataAccessIndication SQLDataAccessIndication(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            // One accepts word is shared by both blocks. The first block uses bit 0b1 and the
            // second uses bit 0b10, so a bit set while trying 'contains' does not end the
            // 'modifies' attempt early.
            var accepts = 0u;
            if (s.MλAlloc(ref cursor)) {
                var rollbackCursor = cursor.c.RootIndex;

                #region Choice
                // Choice is: ('no' | 'contains') 'sql' ;
                if (cursor.c.MoveNext()) {
                    cursor.c.Save();

                    var matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType)) == true;
                    if (matched) {
                        this.MλMatched(cursor.c.Value);
                    } else {
                        this.MλFailed(cursor.c.Value);
                    }

                    // Example with "contains sql": _NO fails, the bit is set, _CONTAINS matches,
                    // and the next pass matches 'sql' and returns.
                    while (true) {
                        if (matched) {
                            var token1 = cursor.c.Value;
                            if(cursor.c.MoveNext()) {
                                if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._SQL, this, default(RObjectType)) != true) {
                                    this.MλFailed(cursor.c.Value);
                                } else {
                                    this.MλMatched(cursor.c.Value);
                                    var token2 = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    // Both leading keywords lead to the same factory, which
                                    // receives the chosen token.
                                    return CreateNoOrContainsSQL(token1, token2);
                                }
                            }
                            cursor.c.Restore();
                        }

                        if((accepts & 0b1) != 0) {
                            break;
                        }
                        accepts |= 0b1;
                        matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._CONTAINS, this, default(RObjectType)) == true;
                        if (!matched) {
                            this.MλFailed(cursor.c.Value);
                            break;
                        }
                        this.MλMatched(cursor.c.Value);
                    }
                    cursor.c.Rollback();
                }
                #endregion
                // After the first shape fails, the cursor goes back to the root so that the second
                // shape reads the first token again.
                cursor.c.Reset(rollbackCursor);
            }

            // Example with "reads sql data": the first block rejects the token for both 'no' and
            // 'contains', and here _READS accepts it.
            if (s.MλAlloc(ref cursor)) {
                var rollbackCursor = cursor.c.RootIndex;

                #region Choice
                // Choice is: ('reads' | 'modifies') 'sql' 'data' ;
                if (cursor.c.MoveNext()) {
                    cursor.c.Save();

                    var matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._READS, this, default(RObjectType)) == true;
                    if (matched) {
                        this.MλMatched(cursor.c.Value);
                    } else {
                        this.MλFailed(cursor.c.Value);
                    }

                    while (true) {
                        if (matched) {
                            var token1 = cursor.c.Value;
                            if(cursor.c.MoveNext()) {
                                if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._SQL, this, default(RObjectType)) != true) {
                                    this.MλFailed(cursor.c.Value);
                                } else {
                                    this.MλMatched(cursor.c.Value);
                                    var token2 = cursor.c.Value;
                                    if(cursor.c.MoveNext()) {
                                        if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._DATA, this, default(RObjectType)) != true) {
                                            this.MλFailed(cursor.c.Value);
                                        } else {
                                            this.MλMatched(cursor.c.Value);
                                            var token3 = cursor.c.Value;
                                            cursor.c.SyncParent();
                                            // The three tokens go to one factory, whichever of
                                            // 'reads' or 'modifies' began the phrase.
                                            return CreateModifiesOrReadsSQL(token1, token2, token3);
                                        }
                                    }
                                }
                            }
                            cursor.c.Restore();
                        }

                        // This checks bit 0b10, which only this block sets, so 'modifies' gets its
                        // turn even after the first block has set 0b1.
                        if((accepts & 0b10) != 0) {
                            break;
                        }
                        accepts |= 0b10;
                        matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._MODIFIES, this, default(RObjectType)) == true;
                        if (!matched) {
                            this.MλFailed(cursor.c.Value);
                            break;
                        }
                        this.MλMatched(cursor.c.Value);
                    }
                    cursor.c.Rollback();
                }
                #endregion

                cursor.c.Reset(rollbackCursor);
            }
            // This is reached only when neither shape matched.
            return null;
        }

        /// <summary>
        /// Matches an optional 'not' followed by 'deterministic'. The first try takes a leading
        /// 'not'; if that path fails, it retries once with the option treated as absent.
        /// </summary>
        protected virtual SqlDeterministicCharacteristic DeterministicCharacteristic(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref cursor)) {
                var rollbackCursor = cursor.c.RootIndex;
                // Save marks the start, so the retry without 'not' can begin again from here.
                cursor.c.Save();

                #region OPT
                // OPT is: ('not')?;
                var option1 = default(Token);
                // Bit 0b1 means the option has already been treated as absent, so there will be no
                // further retry.
                var accepts1 = 0u;
                var optionFailed = false;
                // With no token at all, the option is marked absent at once. The loop then fails
                // on MoveNext and breaks without retrying.
                if (!cursor.c.MoveNext()) {
                    accepts1 |= 0b1;
                } else if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    // A first token that is not 'not' sets optionFailed. The first pass then skips
                    // the 'deterministic' test, and the retry reads from the saved start.
                    optionFailed = true;
                } else {
                    this.MλMatched(cursor.c.Value);
                    option1 = cursor.c.Value;
                }
                #endregion

                #region ST
                // ST is: 'deterministic';
                while (true) {
                    // Example with "deterministic": pass one skips because of optionFailed,
                    // Restore runs and option1 is cleared, and pass two matches 'deterministic',
                    // giving a node with a null option.
                    if(!optionFailed && cursor.c.MoveNext()) {
                        if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._DETERMINISTIC, this, default(RObjectType)) != true) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            var atom = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateDeterministicCharacteristic(option1, atom);
                        }
                    }

                    // After one retry without the option, any further failure ends the loop.
                    if((accepts1 & 0b1) != 0) {
                        break;
                    }
                    // Restore returns to the point saved before the option was read. The two
                    // assignments below then clear the option state for the second pass.
                    cursor.c.Restore();
                    accepts1 |= 0b1;
                    option1 = null;
                    optionFailed = false;
                }
                #endregion

                // Rollback closes the Save made at the start, and Reset returns the cursor to the
                // root before null is returned.
                cursor.c.Rollback();
                cursor.c.Reset(rollbackCursor);
            }
            return null;
        }

        /// <summary>
        /// Matches 'language' followed by a SpecificLanguage parsed on a child fragment. Returns
        /// null if the keyword is missing or the child rule fails.
        /// </summary>
        protected virtual SqlLanguageClause LanguageClause(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var rollbackCursor = 0;
            SqlSpecificLanguage n;
            if (s.MλAlloc(ref cursor)) {
                rollbackCursor = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    #region ST
                    // ST is: 'language' SpecificLanguage;
                    if(cursor.c.Value?.MλMatch<RObjectType>(Tokens._LANGUAGE, this, default(RObjectType)) != true) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        var atom = cursor.c.Value;
                        // Save is made after the keyword, so a failing SpecificLanguage is rolled
                        // back without affecting the keyword match. The Reset below still returns
                        // the cursor to the root.
                        cursor.c.Save();
                        n = SpecificLanguage(cursor.c.CreateFragment());
                        if (MatcherOps.MλIsFail(n)) {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // The node is built from the keyword token and the parsed language
                            // only after the child's progress has been committed and synced to the
                            // parent.
                            return CreateLanguageClause(atom, n);
                        }
                    }
                    #endregion
                }
            }
            // This is reached when allocation fails, the keyword does not match, or
            // SpecificLanguage fails.
            cursor.c.Reset(rollbackCursor);
            return null;
        }
    }
}
