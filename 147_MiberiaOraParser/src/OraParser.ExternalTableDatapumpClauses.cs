/*
 * Parses the datapump clauses of an external table's access parameters, each through a virtual
 * method that takes a token fragment and returns a syntax node from a matching Create factory, or
 * null when the tokens don't fit. Every method takes the same path: allocate a cursor over the
 * fragment, remember its root index, and test tokens in order against keyword constants. Nested
 * pieces go to other rule methods such as Name, LabelNameColon, ParenthesizedValueExpression and
 * FieldList, each on a fresh fragment created at the cursor. Any failure resets the cursor to the
 * remembered index before null is returned. Optional and alternative parts are tracked by bits in
 * a local flag word, each bit recording that one fallback has already been tried.
 */
namespace Miberia.Ora.Parser {
    using System.Collections.Immutable;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;

    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser {

            /// <summary>
            /// Requires the fixed sequence DATAPUMP INTERNAL TABLE followed by a name. All four
            /// parts are mandatory, so a mismatch at any step drops through to the reset and the
            /// method returns null. The three keyword tokens and the parsed name go to
            /// CreateDatapumpClause in source order.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraDatapumpClause DatapumpClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                global::Zenletia.Parsers.Coco.Token λt1 = null;
                global::Zenletia.Parsers.Coco.Token λt2 = null;
                Miberia.AnsiSql.AST.SqlName λs0 = null;
                Miberia.AnsiSql.AST.SqlName λt3 = null;
                // When no cursor can be allocated, every nested test is skipped and the method
                // ends with null.
                if(s.MλAlloc(ref c)) {
                    sλi0 = c.RootIndex;
                    if(c.MoveNext()) {
                        // A null current token counts as a mismatch; each tested token is reported
                        // through MλMatched or MλFailed according to the result.
                        if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._DATAPUMP, this))))))) {
                            MλFailed(c.Value);
                        } else {
                            MλMatched(c.Value);
                            λt0 = c.Value;
                            if(c.MoveNext()) {
                                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._INTERNAL, this))))))) {
                                    MλFailed(c.Value);
                                } else {
                                    MλMatched(c.Value);
                                    λt1 = c.Value;
                                    if(c.MoveNext()) {
                                        if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this))))))) {
                                            MλFailed(c.Value);
                                        } else {
                                            MλMatched(c.Value);
                                            λt2 = c.Value;
                                            // Save before the nested Name call is paired with
                                            // Rollback when Name fails, or with Sync then Commit
                                            // when it succeeds; this file wraps every nested rule
                                            // call the same way.
                                            c.Save();
                                            λs0 = this.Name(c.CreateFragment());
                                            if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(λs0))))))) {
                                                c.Rollback();
                                            } else {
                                                c.Sync();
                                                c.Commit();
                                                λt3 = λs0;
                                                goto L0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Every failed path reaches this point, where the cursor goes back to the root
                // index taken at entry before null is returned.
                c.Reset(sλi0);
            goto L1;
            L0:
                c.SyncParent();
                // SyncParent runs before the node is built, and every successful exit in this file
                // does the same.
                return CreateDatapumpClause(λt0, λt1, λt2, λt3);
            L1:
                ;
                return null;
            }
            /// <summary>
            /// Matches DEBUG, then =, then a parenthesized value expression from the base parser.
            /// That call returns a general SqlExpr, so a result that parsed but is not a
            /// SqlParenthesizedExpr still fails here and the method returns null after the reset.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraDebugClause DebugClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                global::Zenletia.Parsers.Coco.Token λt1 = null;
                Miberia.AnsiSql.AST.SqlExpr λs0 = null;
                Miberia.AnsiSql.AST.SqlParenthesizedExpr λt2 = null;
                if(s.MλAlloc(ref c)) {
                    sλi0 = c.RootIndex;
                    if(c.MoveNext()) {
                        if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEBUG, this))))))) {
                            MλFailed(c.Value);
                        } else {
                            MλMatched(c.Value);
                            λt0 = c.Value;
                            if(c.MoveNext()) {
                                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))))))) {
                                    MλFailed(c.Value);
                                } else {
                                    MλMatched(c.Value);
                                    λt1 = c.Value;
                                    c.Save();
                                    λs0 = base.ParenthesizedValueExpression(c.CreateFragment());
                                    if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(λs0))))))) {
                                        c.Rollback();
                                    } else {
                                        c.Sync();
                                        c.Commit();
                                        {Miberia.AnsiSql.AST.SqlParenthesizedExpr tmpλt1 = λs0 as Miberia.AnsiSql.AST.SqlParenthesizedExpr;
                                        // The type test runs after Commit; when it fails, control
                                        // leaves the block and reaches the reset below rather than
                                        // a Rollback.
                                        if(tmpλt1!= null) {
                                            λt2 = tmpλt1;
                                            goto L0;
                                        }}
                                    }
                                }
                            }
                        }
                    }
                }
                c.Reset(sλi0);
            goto L1;
            L0:
                c.SyncParent();
                return CreateDebugClause(λt0, λt1, λt2);
            L1:
                ;
                return null;
            }
            /// <summary>
            /// Matches ENCRYPTION followed by an optional ENABLED or DISABLED. Bit 1 of sλf0 marks
            /// that DISABLED has been tried, and bit 2 that the no-setting fallback has been taken.
            /// Examples: ENCRYPTION ENABLED gives λt1 as the ENABLED token; ENCRYPTION DISABLED
            /// fails ENABLED, tries DISABLED at L1 and jumps back to store it; ENCRYPTION followed
            /// by any other token, or by nothing, succeeds with λt1 null.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraEncryptionClause EncryptionClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλf0 = default(uint);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                global::Zenletia.Parsers.Coco.Token λt1 = null;
                // sλt0 keeps the value λt1 had before the optional part, so the fallback can put
                // it back. That value is null here.
                global::Zenletia.Parsers.Coco.Token sλt0 = λt1;
                if(!(s.MλAlloc(ref c))) {
                    goto L3;
                }
                sλi0 = c.RootIndex;
                if(!(c.MoveNext())) {
                    goto L2;
                }
                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._ENCRYPTION, this))))))) {
                    MλFailed(c.Value);
                    goto L2;
                }
                MλMatched(c.Value);
                λt0 = c.Value;
                // This Save marks the point after ENCRYPTION; each path that gives up on the
                // optional setting calls Restore before the node is built.
                c.Save();
                // No token follows ENCRYPTION: bit 2 is set and the clause succeeds at once with
                // no setting.
                if(!(c.MoveNext())) {
                    c.Restore();
                    sλf0 |= (1u << ((1 + 1)));
                    goto L4;
                }
                sλf0 &= ~(1u << ((1 + 1)));
                sλt0 = λt1;
                sλf0 &= ~(1u << ((0 + 1)));
                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ENABLED, this))))))) {
                    MλFailed(c.Value);
                    goto L1;
                }
                MλMatched(c.Value);
                // ENABLED and DISABLED both arrive here, so λt1 holds whichever keyword matched.
                sλagain0:
                λt1 = c.Value;
                goto L4;
                // Bit 1 is clear only on the first pass through here, so DISABLED is tried once,
                // after ENABLED has failed.
                L1:
                if(((sλf0 & (1u << ((0 + 1))))==0)) {
                    sλf0 |= (1u << ((0 + 1)));
                    if(((((c.Value == null ? default(bool) : c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLED, this)))))) {
                        MλMatched(c.Value);
                        goto sλagain0;
                    }
                    MλFailed(c.Value);
                }
                // Neither keyword matched: the setting is treated as absent, λt1 is restored from
                // sλt0, and the clause still succeeds.
                if(((sλf0 & (1u << ((1 + 1))))==0)) {
                    sλf0 |= (1u << ((1 + 1)));
                    c.Restore();
                    λt1 = sλt0;
                    goto L4;
                }
                c.Rollback();
                L2:
                c.Reset(sλi0);
            goto L5;
            L3:
                if(((sλf0 & (1u << ((1 + 1))))==0)) {
                    c.Restore();
                    goto L1;
                }
                c.Rollback();
            goto L2;
            L4:
                c.SyncParent();
                return CreateEncryptionClause(λt0, λt1);
            L5:
                ;
                return null;
            }
            /// <summary>
            /// Same shape as EncryptionClause, with HADOOP_TRAILERS as the required leading keyword
            /// and an optional ENABLED or DISABLED after it. λt1 is null when neither keyword
            /// follows.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraHadoopTrailersClause HadoopTrailersClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλf0 = default(uint);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                global::Zenletia.Parsers.Coco.Token λt1 = null;
                global::Zenletia.Parsers.Coco.Token sλt0 = λt1;
                if(!(s.MλAlloc(ref c))) {
                    goto L3;
                }
                sλi0 = c.RootIndex;
                if(!(c.MoveNext())) {
                    goto L2;
                }
                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._HADOOP_TRAILERS, this))))))) {
                    MλFailed(c.Value);
                    goto L2;
                }
                MλMatched(c.Value);
                λt0 = c.Value;
                c.Save();
                if(!(c.MoveNext())) {
                    c.Restore();
                    sλf0 |= (1u << ((1 + 1)));
                    goto L4;
                }
                sλf0 &= ~(1u << ((1 + 1)));
                sλt0 = λt1;
                sλf0 &= ~(1u << ((0 + 1)));
                // ENABLED is tested first; on a mismatch, control goes to L1, where DISABLED gets
                // its single try.
                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ENABLED, this))))))) {
                    MλFailed(c.Value);
                    goto L1;
                }
                MλMatched(c.Value);
                sλagain0:
                λt1 = c.Value;
                goto L4;
                L1:
                if(((sλf0 & (1u << ((0 + 1))))==0)) {
                    sλf0 |= (1u << ((0 + 1)));
                    if(((((c.Value == null ? default(bool) : c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLED, this)))))) {
                        MλMatched(c.Value);
                        goto sλagain0;
                    }
                    MλFailed(c.Value);
                }
                // Fallback for the optional setting: the cursor is restored to the point saved
                // after HADOOP_TRAILERS, and λt1 keeps its entry value.
                if(((sλf0 & (1u << ((1 + 1))))==0)) {
                    sλf0 |= (1u << ((1 + 1)));
                    c.Restore();
                    λt1 = sλt0;
                    goto L4;
                }
                c.Rollback();
                L2:
                c.Reset(sλi0);
            goto L5;
            L3:
                if(((sλf0 & (1u << ((1 + 1))))==0)) {
                    c.Restore();
                    goto L1;
                }
                c.Rollback();
            goto L2;
            L4:
                c.SyncParent();
                return CreateHadoopTrailersClause(λt0, λt1);
            L5:
                ;
                return null;
            }
            /// <summary>
            /// Matches JOB followed by a parenthesized value expression. As in DebugClause, the
            /// parsed expression must be a SqlParenthesizedExpr; otherwise the method resets and
            /// returns null.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraJobClause JobClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                Miberia.AnsiSql.AST.SqlExpr λs0 = null;
                Miberia.AnsiSql.AST.SqlParenthesizedExpr λt1 = null;
                if(s.MλAlloc(ref c)) {
                    sλi0 = c.RootIndex;
                    if(c.MoveNext()) {
                        if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._JOB, this))))))) {
                            MλFailed(c.Value);
                        } else {
                            MλMatched(c.Value);
                            λt0 = c.Value;
                            c.Save();
                            λs0 = base.ParenthesizedValueExpression(c.CreateFragment());
                            if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(λs0))))))) {
                                c.Rollback();
                            } else {
                                c.Sync();
                                c.Commit();
                                {Miberia.AnsiSql.AST.SqlParenthesizedExpr tmpλt2 = λs0 as Miberia.AnsiSql.AST.SqlParenthesizedExpr;
                                // A failed cast after Commit falls through to the reset below.
                                if(tmpλt2!= null) {
                                    λt1 = tmpλt2;
                                    goto L0;
                                }}
                            }
                        }
                    }
                }
                c.Reset(sλi0);
            goto L1;
            L0:
                c.SyncParent();
                return CreateJobClause(λt0, λt1);
            L1:
                ;
                return null;
            }
            /// <summary>
            /// Matches LOGFILE or NOLOGFILE, then an optional LabelNameColon, then an optional
            /// Name, in that order. In sλf0, bit 1 marks that NOLOGFILE was tried, bit 2 that the
            /// label was skipped, and bit 3 that the name was skipped. Example: NOLOGFILE alone
            /// fails LOGFILE, matches NOLOGFILE at L4 and jumps back to store it in λt0; the label
            /// and name attempts then both fail, and their fallbacks succeed with λt1 and λt2 null.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraLogfileNologfileClause LogfileNologfileClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλf0 = default(uint);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                Miberia.AnsiSql.AST.SqlLabelNameColon λs0 = null;
                Miberia.AnsiSql.AST.SqlLabelNameColon λt1 = null;
                Miberia.AnsiSql.AST.SqlName λs1 = null;
                Miberia.AnsiSql.AST.SqlName λt2 = null;
                // sλt0 and sλt1 hold the values of λt2 and λt1 before each optional part, so that
                // part's fallback can restore them.
                Miberia.AnsiSql.AST.SqlName sλt0 = λt2;
                Miberia.AnsiSql.AST.SqlLabelNameColon sλt1 = λt1;
                if(!(s.MλAlloc(ref c))) {
                    goto L2;
                }
                sλi0 = c.RootIndex;
                if(!(c.MoveNext())) {
                    goto L5;
                }
                // This Save, taken before the keyword test, is paired with the Rollback that
                // follows the last keyword alternative.
                c.Save();
                sλf0 &= ~(1u << ((0 + 1)));
                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._LOGFILE, this))))))) {
                    MλFailed(c.Value);
                    goto L4;
                }
                MλMatched(c.Value);
                // LOGFILE and NOLOGFILE both continue here. The flag bits for the two optional
                // parts are cleared below each time this point is reached, so each fallback is
                // available again.
                sλagain0:
                λt0 = c.Value;
                c.Save();
                sλf0 &= ~(1u << ((1 + 1)));
                sλt1 = λt1;
                c.Save();
                // A failed label sends control to L3, which marks the label as skipped and jumps
                // to order to try the name.
                λs0 = this.LabelNameColon(c.CreateFragment());
                if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlLabelNameColon>(λs0))))))) {
                    c.Rollback();
                    goto L3;
                }
                c.Sync();
                c.Commit();
                λt1 = λs0;
                // Entry point for the optional name, reached either after a parsed label or after
                // the label fallback.
                order:
                c.Save();
                sλf0 &= ~(1u << ((2 + 1)));
                sλt0 = λt2;
                c.Save();
                λs1 = this.Name(c.CreateFragment());
                // On failure, control falls into L2, the name fallback.
                if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(λs1))))))) {
                    c.Rollback();
                } else {
                    c.Sync();
                    c.Commit();
                    λt2 = λs1;
                    goto L6;
                }
                L2:
                if(((sλf0 & (1u << ((2 + 1))))==0)) {
                    sλf0 |= (1u << ((2 + 1)));
                    c.Restore();
                    λt2 = sλt0;
                    goto L6;
                }
                c.Rollback();
                L3:
                if(((sλf0 & (1u << ((1 + 1))))==0)) {
                    sλf0 |= (1u << ((1 + 1)));
                    c.Restore();
                    λt1 = sλt1;
                    goto order;
                }
                c.Rollback();
                c.Restore();
                L4:
                if(((sλf0 & (1u << ((0 + 1))))==0)) {
                    sλf0 |= (1u << ((0 + 1)));
                    if(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._NOLOGFILE, this)))))) {
                        MλMatched(c.Value);
                        goto sλagain0;
                    }
                    MλFailed(c.Value);
                }
                c.Rollback();
                L5:
                c.Reset(sλi0);
            goto L7;
            L6:
                c.SyncParent();
                return CreateLogfileNologfileClause(λt0, λt1, λt2);
            L7:
                ;
                return null;
            }
            /// <summary>
            /// Matches WORKERID followed by a signed numeric literal. Both are required, and a
            /// failure at either one resets the cursor and returns null.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraWorkeridClause WorkeridClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                Miberia.AnsiSql.AST.SqlSignedNumericLiteral λs0 = null;
                Miberia.AnsiSql.AST.SqlSignedNumericLiteral λt1 = null;
                if(s.MλAlloc(ref c)) {
                    sλi0 = c.RootIndex;
                    if(c.MoveNext()) {
                        if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._WORKERID, this))))))) {
                            MλFailed(c.Value);
                        } else {
                            MλMatched(c.Value);
                            λt0 = c.Value;
                            c.Save();
                            λs0 = this.SignedNumericLiteral(c.CreateFragment());
                            if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSignedNumericLiteral>(λs0))))))) {
                                c.Rollback();
                            } else {
                                c.Sync();
                                c.Commit();
                                λt1 = λs0;
                                goto L0;
                            }
                        }
                    }
                }
                c.Reset(sλi0);
            goto L1;
            L0:
                c.SyncParent();
                return CreateWorkeridClause(λt0, λt1);
            L1:
                ;
                return null;
            }
            /// <summary>
            /// Accepts exactly one token, ENCRYPTPASSWORDISNULL or TABLEEXISTS, and passes
            /// whichever matched to CreateDatapumpAccessParameter. ENCRYPTPASSWORDISNULL is tested
            /// first; TABLEEXISTS gets one try at L1, guarded by bit 1 of sλf0.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraDatapumpAccessParameter DatapumpAccessParameter(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλf0 = default(uint);
                var sλi0 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                if(!(s.MλAlloc(ref c))) {
                    goto L3;
                }
                sλi0 = c.RootIndex;
                if(!(c.MoveNext())) {
                    goto L2;
                }
                c.Save();
                sλf0 &= ~(1u << ((0 + 1)));
                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._ENCRYPTPASSWORDISNULL, this))))))) {
                    MλFailed(c.Value);
                    goto L1;
                }
                MλMatched(c.Value);
                // Both alternatives store their token here and succeed.
                sλagain0:
                λt0 = c.Value;
                goto L4;
                L1:
                if(((sλf0 & (1u << ((0 + 1))))==0)) {
                    sλf0 |= (1u << ((0 + 1)));
                    if(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._TABLEEXISTS, this)))))) {
                        MλMatched(c.Value);
                        goto sλagain0;
                    }
                    MλFailed(c.Value);
                }
                // Both keywords failed: the Save taken before the first test is rolled back, the
                // cursor is reset, and the method returns null.
                c.Rollback();
                L2:
                c.Reset(sλi0);
            goto L5;
            L3:
                c.Restore();
                goto L1;
            L4:
                c.SyncParent();
                return CreateDatapumpAccessParameter(λt0);
            L5:
                ;
                return null;
            }
            /// <summary>
            /// Matches FIELDS, then zero or more FieldDefinitionsItem nodes, then an optional
            /// FieldList, but at least one of the two must be present. Example: FIELDS followed by
            /// two items and no field list gives λt1 with two entries and λt2 null. FIELDS alone
            /// leaves λt1 null; the field-list fallback sets λt2 to null, the presence check fails,
            /// and the method returns null.
            /// </summary>
            protected virtual Miberia.Ora.Sql.Ast.OraFieldDefinitions FieldDefinitions(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
                Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
                var sλf0 = default(uint);
                var sλi0 = 0;
                var sλi1 = 0;
                global::Zenletia.Parsers.Coco.Token λt0 = null;
                Miberia.Ora.Sql.Ast.OraFieldDefinitionsItem λs0 = null;
                // λt1 stays null until AddBinding receives the first item, because only that call
                // gets it by reference. The final presence check relies on this.
                System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraFieldDefinitionsItem> λt1 = null;
                Zenletia.Matchine.Runtime.Collections.Slice<global::Zenletia.Parsers.Coco.Token> λs1 = default(Zenletia.Matchine.Runtime.Collections.Slice<global::Zenletia.Parsers.Coco.Token>);
                Miberia.Ora.Sql.Ast.OraFieldList λs2 = null;
                Miberia.Ora.Sql.Ast.OraFieldList λt2 = null;
                Miberia.Ora.Sql.Ast.OraFieldList sλt0 = λt2;
                var sλi2 = 0;
                if(!(s.MλAlloc(ref c))) {
                    goto L1;
                }
                sλi1 = c.RootIndex;
                if(!(c.MoveNext())) {
                    goto L2;
                }
                if(!(((((c.Value == null ? default(bool) : c.Value.MλMatch(Tokens._FIELDS, this))))))) {
                    MλFailed(c.Value);
                    goto L2;
                }
                MλMatched(c.Value);
                λt0 = c.Value;
                // sλi2 records how many items have been bound so far, counting a null list as
                // zero. It is refreshed after each successful item.
                sλi2 = (((((((((λt1)==null)?(0):(λt1.Count))))))));
                // Each pass parses one item from a fresh fragment. The first failure rolls back
                // that attempt and leaves the loop at L0, so AddBinding only ever receives fully
                // parsed items.
                repeat:
                c.Save();
                λs0 = this.FieldDefinitionsItem(c.CreateFragment());
                if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraFieldDefinitionsItem>(λs0))))))) {
                    c.Rollback();
                    goto L0;
                }
                c.Sync();
                c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.Ora.Sql.Ast.OraFieldDefinitionsItem, Miberia.Ora.Sql.Ast.OraFieldDefinitionsItem>(ref λt1, λs0);
                sλi2 = (((((((((λt1)==null)?(0):(λt1.Count))))))));
                if(true) {
                    goto repeat;
                }
                // SetLength receives the item count recorded after the last successful pass.
                L0:
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.Ora.Sql.Ast.OraFieldDefinitionsItem>(λt1, sλi2);
                // sλi0 is one past the current root index and gives the start of the slice created
                // at L5.
                sλi0 = c.RootIndex + 1;
                c.Save();
                sλf0 &= ~(1u << ((0 + 1)));
                sλt0 = λt2;
                c.Save();
                λs2 = this.FieldList(c.CreateFragment());
                if((((((AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraFieldList>(λs2))))))) {
                    c.Rollback();
                    // A failed field list goes to L1, which marks the fallback as used, restores
                    // λt2 and runs the presence check again at L5.
                    goto L1;
                }
                c.Sync();
                c.Commit();
                λt2 = λs2;
                L5:
                c.CreateSlice(sλi0, ref λs1);
                // At least one of the item list and the field list must be present. Otherwise
                // control falls to L1 a second time, where the flag bit is already set, so the
                // method rolls back, resets and returns null.
                if(((((λt1!=null || λt2!= null))))) {
                    goto L3;
                }
                L1:
                if(((sλf0 & (1u << ((0 + 1))))==0)) {
                    sλf0 |= (1u << ((0 + 1)));
                    c.Restore();
                    λt2 = sλt0;
                    goto L5;
                }
                c.Rollback();
                L2:
                c.Reset(sλi1);
            goto L4;
            L3:
                c.SyncParent();
                return CreateFieldDefinitions(λt0, λt1, λt2);
            L4:
                ;
                return null;
            }
    }
}
