/*
 * Parses pieces of SQL expression syntax from a token fragment into AST nodes: the IS [NOT] JSON
 * predicate with optional FORMAT, STRICT/LAX and unique-keys parts, FORMAT JSON or FORMAT OSON,
 * ROWNUM, dotted sequence references ending in CURRVAL or NEXTVAL, a WITHIN LEVEL/PARENT clause
 * and an across-ancestor wrapper. Each method allocates a cursor over its fragment, records the
 * root index, and matches tokens in order through ReportMatch and MλMatch. On success it calls
 * SyncParent and builds the node through a Create factory. On failure it resets to the recorded
 * index and returns null. Optional parts are tried after a Save, so a miss can Restore the cursor
 * to where the part began; nested rules run on a fragment from CreateFragment and are kept with
 * Sync and Commit or dropped with Rollback.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser {
    public partial class OraParser : SqlParser {
        /// <summary>
        /// Builds the predicate on an already parsed left operand; only IS and JSON are required,
        /// so for "x IS NOT JSON STRICT" the node gets is_, not_, json_ and strict_, with
        /// formatJson_ and the unique-keys clause left null.
        /// </summary>
        protected virtual OraIsJsonExpr IsJsonExpr(SqlExpr left, in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var pos = 0;
            Token is_ = null;
            Token not_ = null;
            Token json_ = null;
            OraFormatJson formatJson_ = null;
            Token strict_ = null;
            OraJsonObjectWithUniqueKeysClause jsonObjectWithUniqueKeysClause_ = null;
            var savedNot = not_;
            var savedFormatJson = formatJson_;
            var savedStrict = strict_;
            var savedUniqueKeys = jsonObjectWithUniqueKeysClause_;
            // When MλAlloc returns false, the cursor is restored and the node is built from the
            // fields as they stand at that point instead of matching IS.
            if (!s.MλAlloc(ref c)) {
                c.c.Restore();
                jsonObjectWithUniqueKeysClause_ = savedUniqueKeys;
                c.c.SyncParent();
                return CreateIsJsonExpr(left, is_, not_, json_, formatJson_, strict_, jsonObjectWithUniqueKeysClause_);
            }
            // pos is the start that every failing exit resets to, so a rejected predicate consumes
            // no tokens.
            pos = c.c.RootIndex;
            if (!c.c.MoveNext() || !ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IS, this, default(RObjectType)))) {
                c.c.Reset(pos);
                return null;
            }
            is_ = c.c.Value;
            // Checkpoint just after IS; the NOT branch rewinds here when NOT is not followed by
            // JSON.
            c.c.Save();
            var jsonFound = false;
            // NOT is only kept when JSON comes right after it; jsonFound then already holds the
            // JSON match.
            if (c.c.MoveNext()) {
                savedNot = not_;
                if (ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._NOT, this, default(RObjectType)))) {
                    not_ = c.c.Value;
                    jsonFound = c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._JSON, this, default(RObjectType)));
                }
                // Undoes a NOT-only match or a non-NOT token: the cursor returns to just after IS
                // and not_ goes back to its prior value.
                if (!jsonFound) {
                    c.c.Restore();
                    not_ = savedNot;
                }
            }
            // Second try for JSON directly after IS, reached for "IS JSON" or after the NOT path
            // was rewound.
            if (!jsonFound)
                jsonFound = c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._JSON, this, default(RObjectType)));
            // Without JSON the whole predicate fails: Rollback drops the checkpoint taken after IS
            // and Reset returns the cursor to pos.
            if (!jsonFound) {
                c.c.Rollback();
                c.c.Reset(pos);
                return null;
            }
            json_ = c.c.Value;
            c.c.Save();
            // The FORMAT clause is optional; the nested rule gets its own fragment so its cursor
            // moves can be kept or discarded as a unit.
            savedFormatJson = formatJson_;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var formatJsonMemo = FormatJson(in fragment);
            // A failing FORMAT leaves the cursor at the Save just before it and formatJson_ at its
            // saved value; a match is synced into this cursor and committed.
            if (MatcherOps.MλIsFail<OraFormatJson>(formatJsonMemo)) {
                c.c.Rollback();
                c.c.Restore();
                formatJson_ = savedFormatJson;
            } else {
                c.c.Sync();
                c.c.Commit();
                formatJson_ = formatJsonMemo;
            }
            // STRICT and LAX are alternatives for one optional token; any other token, or the end
            // of input, restores the cursor so the next part starts at the same place.
            c.c.Save();
            if (!c.c.MoveNext()) {
                c.c.Restore();
            } else {
                savedStrict = strict_;
                if (ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._STRICT, this, default(RObjectType)))
                    || ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LAX, this, default(RObjectType)))) {
                    strict_ = c.c.Value;
                } else {
                    c.c.Restore();
                    strict_ = savedStrict;
                }
            }
            // The unique-keys clause is the last optional part and is handled the same way as
            // FORMAT: nested fragment, then Commit on success or Rollback and Restore on failure.
            c.c.Save();
            savedUniqueKeys = jsonObjectWithUniqueKeysClause_;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var uniqueKeysMemo = JsonObjectWithUniqueKeysClause(in fragment);
            if (MatcherOps.MλIsFail<OraJsonObjectWithUniqueKeysClause>(uniqueKeysMemo)) {
                c.c.Rollback();
                c.c.Restore();
                jsonObjectWithUniqueKeysClause_ = savedUniqueKeys;
            } else {
                c.c.Sync();
                c.c.Commit();
                jsonObjectWithUniqueKeysClause_ = uniqueKeysMemo;
            }
            // Reached with IS and JSON matched, whatever the optional parts did; SyncParent passes
            // the final position to the caller's cursor.
            c.c.SyncParent();
            return CreateIsJsonExpr(left, is_, not_, json_, formatJson_, strict_, jsonObjectWithUniqueKeysClause_);
        }
        /// <summary>
        /// Two ordered alternatives that share the leading FORMAT token: FORMAT JSON builds a
        /// format-JSON node, otherwise the fragment is allocated again from the start and FORMAT
        /// OSON builds a format-OSON node.
        /// </summary>
        protected virtual OraFormatJson FormatJson(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var pos = 0;
            Token format_ = null;
            Token json_ = null;
            if (s.MλAlloc(ref c)) {
                pos = c.c.RootIndex;
                if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._FORMAT, this, default(RObjectType)))) {
                    format_ = c.c.Value;
                    if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._JSON, this, default(RObjectType)))) {
                        json_ = c.c.Value;
                        c.c.SyncParent();
                        return CreateFormatJson(format_, json_);
                    }
                }
            }
            // Rewinds to the fragment start before the second alternative, so FORMAT is matched
            // again rather than carried over.
            c.c.Reset(pos);
            Token osonFormat_ = null;
            Token oson_ = null;
            if (s.MλAlloc(ref c)) {
                pos = c.c.RootIndex;
                if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._FORMAT, this, default(RObjectType)))) {
                    osonFormat_ = c.c.Value;
                    if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._OSON, this, default(RObjectType)))) {
                        oson_ = c.c.Value;
                        c.c.SyncParent();
                        return CreateFormatOson(osonFormat_, oson_);
                    }
                }
            }
            // Neither FORMAT JSON nor FORMAT OSON matched; null is the no-match result.
            c.c.Reset(pos);
            return null;
        }
        /// <summary>
        /// Matches exactly one ROWNUM token.
        /// </summary>
        protected virtual OraRowNumExpr RowNumExpr(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var pos = 0;
            Token rownum_ = null;
            if (s.MλAlloc(ref c)) {
                pos = c.c.RootIndex;
                if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ROWNUM, this, default(RObjectType)))) {
                    rownum_ = c.c.Value;
                    c.c.SyncParent();
                    return CreateRowNumExpr(rownum_);
                }
            }
            c.c.Reset(pos);
            return null;
        }
        /// <summary>
        /// Tries the three-part form name.name.CURRVAL/NEXTVAL first, then the two-part form
        /// name.CURRVAL/NEXTVAL; each name may be a plain or a quoted identifier, so
        /// "hr.emp_seq.NEXTVAL" takes the first form with the name built from hr and emp_seq.
        /// </summary>
        protected virtual OraSeqCurrvalNextvalExpr SeqCurrvalNextvalExpr(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var pos = 0;
            Token name0_ = null;
            Token dot0_ = null;
            Token name1_ = null;
            Token dot1_ = null;
            Token sequenceOp_ = null;
            var found = false;
            // When MλAlloc returns false, resume is set: the cursor is restored and the identifier
            // and dot checks count as passed, so only the final keyword is tested.
            var resume = !s.MλAlloc(ref c);
            if (resume)
                c.c.Restore();
            else
                pos = c.c.RootIndex;
            if (resume || c.c.MoveNext()) {
                if (!resume)
                    c.c.Save();
                // first selects the identifier kind for the first name: 0 tries IDENT, 1 tries
                // QUOTEDIDENTIFIER on the same token after a Restore.
                for (var first = 0; first < 2 && !found; first++) {
                    var firstMatched = resume || ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(first == 0 ? SqlTokens._IDENT : SqlTokens._QUOTEDIDENTIFIER, this, default(RObjectType)));
                    if (firstMatched) {
                        var secondReady = resume;
                        if (!resume) {
                            name0_ = c.c.Value;
                            if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._DOT, this, default(RObjectType)))) {
                                dot0_ = c.c.Value;
                                if (c.c.MoveNext()) {
                                    c.c.Save();
                                    secondReady = true;
                                }
                            }
                        }
                        // secondReady is only set when a name, a dot and one more token were read,
                        // with a Save taken at that token for the second name.
                        if (secondReady) {
                            // The second name is tried first as IDENT and then as
                            // QUOTEDIDENTIFIER, like the first.
                            for (var second = 0; second < 2 && !found; second++) {
                                var secondMatched = resume || ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(second == 0 ? SqlTokens._IDENT : SqlTokens._QUOTEDIDENTIFIER, this, default(RObjectType)));
                                if (secondMatched) {
                                    var lastReady = resume;
                                    if (!resume) {
                                        name1_ = c.c.Value;
                                        if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._DOT, this, default(RObjectType)))) {
                                            dot1_ = c.c.Value;
                                            if (c.c.MoveNext()) {
                                                c.c.Save();
                                                lastReady = true;
                                            }
                                        }
                                    }
                                    if (lastReady) {
                                        // In the resume path CURRVAL is not tried; resume is then
                                        // cleared so later loop passes match every token in full.
                                        found = !resume && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CURRVAL, this, default(RObjectType)));
                                        resume = false;
                                        if (!found)
                                            found = ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NEXTVAL, this, default(RObjectType)));
                                        if (found)
                                            sequenceOp_ = c.c.Value;
                                        else
                                            c.c.Rollback();
                                    }
                                    if (!found)
                                        c.c.Restore();
                                }
                                // After both identifier kinds for this name fail, Rollback drops
                                // the Save taken before this loop.
                                if (!found && second == 1)
                                    c.c.Rollback();
                            }
                        }
                        if (!found)
                            c.c.Restore();
                    }
                    if (!found && first == 1)
                        c.c.Rollback();
                }
            }
            if (found) {
                c.c.SyncParent();
                // The first two names become one qualified name that holds only the first dot; the
                // second dot and the CURRVAL/NEXTVAL token are passed separately.
                return CreateOraSeqCurrvalNextvalExpr(CreateName(new List<Token>{name0_, name1_}, new List<Token>{dot0_}), dot1_, sequenceOp_);
            }
            // The three-part form failed; the cursor returns to the start and the fragment is
            // allocated again for the two-part form.
            c.c.Reset(pos);
            Token nameToken_ = null;
            SqlName createdName_ = null;
            SqlName name_ = null;
            Token dot_ = null;
            Token operation_ = null;
            resume = !s.MλAlloc(ref c);
            if (resume)
                c.c.Restore();
            else
                pos = c.c.RootIndex;
            if (resume || c.c.MoveNext()) {
                if (!resume)
                    c.c.Save();
                for (var attempt = 0; attempt < 2 && !found; attempt++) {
                    var nameMatched = resume || ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(attempt == 0 ? SqlTokens._IDENT : SqlTokens._QUOTEDIDENTIFIER, this, default(RObjectType)));
                    if (nameMatched) {
                        var lastReady = resume;
                        if (!resume) {
                            nameToken_ = c.c.Value;
                            // The single identifier is wrapped as a name; when CreateName reports
                            // a failure, lastReady stays false and this attempt fails.
                            createdName_ = CreateName(new List<Token>{nameToken_}, null);
                            if (!MatcherOps.MλIsFail<SqlName>(createdName_)) {
                                name_ = createdName_;
                                if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._DOT, this, default(RObjectType)))) {
                                    dot_ = c.c.Value;
                                    if (c.c.MoveNext()) {
                                        c.c.Save();
                                        lastReady = true;
                                    }
                                }
                            }
                        }
                        if (lastReady) {
                            found = !resume && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CURRVAL, this, default(RObjectType)));
                            resume = false;
                            if (!found)
                                found = ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NEXTVAL, this, default(RObjectType)));
                            if (found)
                                operation_ = c.c.Value;
                            else
                                c.c.Rollback();
                        }
                        if (!found)
                            c.c.Restore();
                    }
                    // After the quoted-identifier attempt fails too, Rollback drops the Save taken
                    // before the loop and the method falls through to Reset and null.
                    if (!found && attempt == 1)
                        c.c.Rollback();
                }
            }
            if (found) {
                c.c.SyncParent();
                return CreateOraSeqCurrvalNextvalExpr(name_, dot_, operation_);
            }
            c.c.Reset(pos);
            return null;
        }
        /// <summary>
        /// Matches WITHIN followed by LEVEL or PARENT; whichever keyword matched is stored as
        /// level_.
        /// </summary>
        protected virtual OraLeadLagClauseWith LeadLagClauseWith(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var pos = 0;
            Token within_ = null;
            Token level_ = null;
            var allocated = s.MλAlloc(ref c);
            // When MλAlloc returns false, the cursor is restored and WITHIN is skipped; in that
            // path LEVEL is not tried and only PARENT can match.
            var levelReady = !allocated;
            if (!allocated) {
                c.c.Restore();
            } else {
                pos = c.c.RootIndex;
                if (c.c.MoveNext() && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._WITHIN, this, default(RObjectType)))) {
                    within_ = c.c.Value;
                    if (c.c.MoveNext()) {
                        // Save marks the token after WITHIN so a failed LEVEL/PARENT check can be
                        // rolled back before the reset.
                        c.c.Save();
                        levelReady = true;
                    }
                }
            }
            if (levelReady) {
                var found = allocated && ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._LEVEL, this, default(RObjectType)));
                if (!found)
                    found = ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PARENT, this, default(RObjectType)));
                if (found) {
                    level_ = c.c.Value;
                    c.c.SyncParent();
                    return CreateLeadLagClauseWith(within_, level_);
                }
                c.c.Rollback();
            }
            c.c.Reset(pos);
            return null;
        }
        /// <summary>
        /// Consumes no token of its own: it succeeds exactly when the nested ancestor rule matches
        /// at the fragment start, and wraps that result.
        /// </summary>
        protected virtual OraLeadLagClauseAcross LeadLagClauseAcross(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var pos = 0;
            OraAcrossAncestor ancestor_ = null;
            if (s.MλAlloc(ref c)) {
                pos = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var ancestorMemo = AcrossAncestor(in fragment);
                // A failing ancestor rule is rolled back; a match is synced into this cursor and
                // committed before SyncParent.
                if (MatcherOps.MλIsFail<OraAcrossAncestor>(ancestorMemo)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    ancestor_ = ancestorMemo;
                    c.c.SyncParent();
                    return CreateOraLeadLagClauseAcross(ancestor_);
                }
            }
            // Only the failure paths reach here, returning the cursor to the fragment start.
            c.c.Reset(pos);
            return null;
        }
    }
}
