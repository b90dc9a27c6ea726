/*
 * Parses short keyword-led clauses from a token fragment and turns each match into a syntax node
 * through the matching Create method, or returns null when the input does not fit. Every rule
 * method follows the same shape: it takes a cursor over its fragment with MλAlloc, keeps the root
 * index it started at, and compares tokens in order. On failure it rewinds with Reset to that
 * index. On success it calls SyncParent before building the node. Nested rules such as
 * SchemaSpecification or OutputOrFilter run on a child fragment between Save and either Rollback
 * or Sync plus Commit, so the parent cursor only moves past what the child consumed.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser {
    public partial class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.T12Data.Script.Ast.TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
    {
        /// <summary>
        /// Matches the two-token sequence FASTLOAD INMOD and passes both tokens to
        /// CreateTptFastloadInmod; any shortfall, whether a missing token or a mismatch, yields
        /// null with the cursor reset.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptFastloadInmod FastloadInmod (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // The cursor starts as its default value and is only usable after MλAlloc succeeds on
            // the fragment; the Reset at the failure exit still goes through it even when
            // allocation did not happen.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Holds the cursor's root index on entry, so that every failure path can rewind to
            // exactly where this rule began and leave no partial progress behind.
            int _entryIndex = 0;
            Zenletia.Parsers.Coco.Token s1 = null;
            Zenletia.Parsers.Coco.Token s2 = null;
            // Each nested if below is one more token the rule requires. Falling out of any level,
            // because MoveNext found no token or a token did not match, drops through to the
            // shared reset-and-return-null exit.
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    // The pattern test guards against a null current token before MλMatch compares
                    // it with the expected keyword; a null token counts as a mismatch and is
                    // passed to MλFailed like any other miss.
                    if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._FASTLOAD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        // Each successful comparison is reported through MλMatched before the
                        // token is kept, and each miss goes through MλFailed, so both outcomes are
                        // visible to the parser's own bookkeeping.
                        this.MλMatched(cursor.c.Value);
                        s1 = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (!((cursor.c.Value is {} cursorValue1) && cursorValue1.MλMatch(Tokens._INMOD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                this.MλFailed(cursor.c.Value);
                            }
                            else {
                                this.MλMatched(cursor.c.Value);
                                s2 = cursor.c.Value;
                                // Jumping to L0 skips the reset below; the only way to reach the
                                // node builder is through this jump after every required token has
                                // matched.
                                goto L0;
                            }
                        }
                    }
                }
            }
            // Failure exit: rewinds to the entry index, then jumps past the success block so that
            // null is returned.
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            // SyncParent runs only on the success path and ties this cursor's consumed position
            // back to the enclosing fragment before the node is built.
            cursor.c.SyncParent();
            return CreateTptFastloadInmod (s1, s2); 
            L1:;
            return null; 
        }

        /// <summary>
        /// Same two-token shape as FastloadInmod, here requiring FASTEXPORT followed by OUTMOD; the
        /// node is built from those two tokens, and null is returned on any mismatch or early end
        /// of input.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptFastExportOutmod FastexportOutmod (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int _entryIndex = 0;
            Zenletia.Parsers.Coco.Token s1 = null;
            Zenletia.Parsers.Coco.Token s2 = null;
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._FASTEXPORT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        s1 = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (!((cursor.c.Value is {} cursorValue1) && cursorValue1.MλMatch(Tokens._OUTMOD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                this.MλFailed(cursor.c.Value);
                            }
                            else {
                                this.MλMatched(cursor.c.Value);
                                s2 = cursor.c.Value;
                                goto L0;
                            }
                        }
                    }
                }
            }
            // Reached whenever either keyword is absent, or when no cursor could be allocated; in
            // both cases the position is rewound and null is returned.
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            cursor.c.SyncParent();
            return CreateTptFastexportOutmod (s1, s2); 
            L1:;
            return null; 
        }

        /// <summary>
        /// Requires the keyword OS followed by COMMAND and builds the node from both tokens; there
        /// is no optional part, so a lone OS fails the whole rule.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptOsCommand OsCommand (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int _entryIndex = 0;
            Zenletia.Parsers.Coco.Token s1 = null;
            Zenletia.Parsers.Coco.Token s2 = null;
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._OS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        s1 = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (!((cursor.c.Value is {} cursorValue1) && cursorValue1.MλMatch(Tokens._COMMAND, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                this.MλFailed(cursor.c.Value);
                            }
                            else {
                                this.MλMatched(cursor.c.Value);
                                s2 = cursor.c.Value;
                                goto L0;
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            cursor.c.SyncParent();
            return CreateTptOsCommand (s1, s2); 
            L1:;
            return null; 
        }

        /// <summary>
        /// Matches MULTILOAD INMOD followed by one required OutputOrFilter clause, and builds the
        /// node from the two keywords and the chosen clause.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptMultiloadInmod MultiloadInmod (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int _entryIndex = 0;
            Zenletia.Parsers.Coco.Token s1 = null;
            Zenletia.Parsers.Coco.Token s2 = null;
            // _i0 receives the raw result of OutputOrFilter, and _x0 receives it only once it has
            // been accepted, so the builder never sees a result that failed the check.
            Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec , Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput> _i0;
            _i0 = default(Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec , Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput>);
            Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec , Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput> _x0;
            _x0 = default(Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec , Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput>);
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._MULTILOAD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        s1 = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (!((cursor.c.Value is {} cursorValue1) && cursorValue1.MλMatch(Tokens._INMOD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                this.MλFailed(cursor.c.Value);
                            }
                            else {
                                this.MλMatched(cursor.c.Value);
                                s2 = cursor.c.Value;
                                // Save marks the position before the sub-rule. CreateFragment then
                                // gives OutputOrFilter its own view starting after INMOD, so a
                                // failed attempt can be rolled back without disturbing this rule's
                                // position.
                                cursor.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s3 = cursor.c.CreateFragment();
                                _i0 = OutputOrFilter(in s3);
                                // A failed sub-parse rolls back to the saved mark and falls
                                // through to the reset exit. A success is folded in with Sync and
                                // then Commit, which advances this cursor past the tokens the
                                // clause used.
                                if (MatcherOps.MλIsFail(_i0)) {
                                    cursor.c.Rollback();
                                }
                                else {
                                    cursor.c.Sync();
                                    cursor.c.Commit();

                                    _x0 = _i0;
                                    // Even a non-failing result is accepted only if one of its two
                                    // alternatives is filled. For example, a default Choice with
                                    // both values null falls through and the whole rule returns
                                    // null.
                                    if ((_x0.Value1 is not null) || (_x0.Value2 is not null)) {
                                        goto L0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            cursor.c.SyncParent();
            return CreateTptMultiloadInmod (s1, s2, _x0); 
            L1:;
            return null; 
        }

        /// <summary>
        /// Ordered choice between two clauses. OutputSchemaSpec is tried first and, if it fails,
        /// FilterInputOutput is tried from the same start. The first success is returned as that
        /// side of the Choice, and if neither matches the default Choice is returned, with both
        /// sides null.
        /// </summary>
        protected Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec , Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput> OutputOrFilter (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int _entryIndex = 0;
            Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec _i0 = null;
            Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec _x0 = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s1;
            // First alternative: runs OutputSchemaSpec on a child fragment bracketed by Save and
            // Rollback, or by Sync and Commit on success.
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                cursor.c.Save();
                s1 = cursor.c.CreateFragment();
                _i0 = OutputSchemaSpec(in s1);
                if (MatcherOps.MλIsFail(_i0)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // On success the OutputSchemaSpec node is returned directly and becomes the
                    // first side of the Choice through the return type's conversion.
                    _x0 = _i0;goto L0;
                }
            }
            // Rewinding here matters because the second alternative must start from the same token
            // the first one saw; it must not resume after anything the first alternative partly
            // read.
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            cursor.c.SyncParent();
            return _x0; 
            L1:;
            // Second alternative, reached only after the first has failed and been reset.
            Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput _i1 = null;
            Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput _x1 = null;
            // MλAlloc is called again on the same fragment for the second attempt, and _entryIndex
            // is refreshed from the new cursor.
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                cursor.c.Save();
                s1 = cursor.c.CreateFragment();
                _i1 = FilterInputOutput(in s1);
                if (MatcherOps.MλIsFail(_i1)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    _x1 = _i1;goto L2;
                }
            }
            cursor.c.Reset(_entryIndex);goto L3;
            L2:;
            cursor.c.SyncParent();
            // A FilterInputOutput success fills the second side of the Choice.
            return _x1; 
            L3:;
            // Neither alternative matched. This default value is what MultiloadInmod rejects
            // through its check that both values are null.
            return default(
            Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec, Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput>); 
        }

        /// <summary>
        /// Parses an optional OUTPUT keyword followed by a required SchemaSpecification. The
        /// keyword is first tried as present; if that path fails, the schema is retried from the
        /// saved position without the keyword. s1 stays null when the keyword is absent.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptOutputSchemaSpec OutputSchemaSpec (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 of l_ records whether the keyword-absent path has already been taken: set
            // means there is no further fallback left. Without this bit the fallback at L1 would
            // loop forever.
            uint l_ = 0;int _entryIndex = 0;Zenletia.Parsers.Coco.Token s1 = null;
            // Snapshot of s1 before the keyword attempt, restored when the rule falls back to the
            // no-keyword path so that a consumed OUTPUT token is not reported.
            Zenletia.Parsers.Coco.Token _valueSaveS1_0_ = s1;
            Miberia.T12Data.Script.Ast.TdsTptSchemaSpecification _i0 = null;
            Miberia.T12Data.Script.Ast.TdsTptSchemaSpecification _x0 = null;
            if (!s.MλAlloc(ref cursor)) {
                goto L1;
            }

            _entryIndex = cursor.c.RootIndex;
            cursor.c.Save();
            // With no token left, the rule marks the fallback as used and goes straight on to
            // SchemaSpecification, which runs on an empty remainder.
            if (!cursor.c.MoveNext()) {
                l_ |= 1<<0;
            }
            else {
                l_ &= ~(1u<<0);
                _valueSaveS1_0_ = s1;
                // A token that is not OUTPUT jumps to L1. Because bit 0 is still clear there, the
                // rule restores the saved position and retries the schema with the keyword treated
                // as absent.
                if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._OUTPUT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    goto L1;
                }
                else {
                    this.MλMatched(cursor.c.Value);
                    s1 = cursor.c.Value;
                }
            }
            // SchemaSpecification attempt, reached either after an OUTPUT token or through the
            // fallback with s1 restored to null.
            L0:;
            cursor.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2 = cursor.c.CreateFragment();
            _i0 = SchemaSpecification(in s2);
            // A failed schema also falls into L1. For example, input OUTPUT followed by a
            // non-schema token first fails here with bit 0 clear, so the rule restores and tries
            // the schema starting at OUTPUT itself. A second failure then finds bit 0 set and
            // exits with null.
            if (MatcherOps.MλIsFail(_i0)) {
                cursor.c.Rollback();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                _x0 = _i0;goto L2;
            }
            L1:;
            // Restore returns to the Save taken at entry and undoes the OUTPUT token, and setting
            // bit 0 makes this fallback a one-time step.
            if ((l_ & 1<<0) == 0) {
                cursor.c.Restore();
                l_ |= 1<<0;
                s1 = _valueSaveS1_0_;
                goto L0;
            }

            // Both paths have failed: the saved mark is dropped with Rollback, and the cursor is
            // rewound to the entry index.
            cursor.c.Rollback();
            cursor.c.Reset(_entryIndex);goto L3;
            L2:;
            cursor.c.SyncParent();
            // s1 is either the matched OUTPUT token or null, and _x0 is always the parsed schema
            // on this path.
            return CreateTptOutputSchemaSpec (s1, _x0); 
            L3:;
            return null; 
        }

        /// <summary>
        /// Parses FILTER INPUT, a schema, OUTPUT, and a second schema, all required and in that
        /// order. The three keyword tokens and both schemas go to CreateTptFilterInputOutput.
        /// Failure at any step rewinds to the entry index and returns null.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptFilterInputOutput FilterInputOutput (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int _entryIndex = 0;
            Zenletia.Parsers.Coco.Token s1 = null;
            Zenletia.Parsers.Coco.Token s2 = null;
            Miberia.T12Data.Script.Ast.TdsTptSchemaSpecification _i0 = null;
            Miberia.T12Data.Script.Ast.TdsTptSchemaSpecification _x0 = null;
            Zenletia.Parsers.Coco.Token s3 = null;
            Miberia.T12Data.Script.Ast.TdsTptSchemaSpecification _i1 = null;
            Miberia.T12Data.Script.Ast.TdsTptSchemaSpecification _x1 = null;
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._FILTER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        s1 = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (!((cursor.c.Value is {} cursorValue1) && cursorValue1.MλMatch(Tokens._INPUT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                this.MλFailed(cursor.c.Value);
                            }
                            else {
                                this.MλMatched(cursor.c.Value);
                                s2 = cursor.c.Value;
                                // The input schema runs in a child fragment. The variable s4 is
                                // reused below for the output schema's fragment, which is created
                                // afresh after the first schema has been committed.
                                cursor.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s4 = cursor.c.CreateFragment();
                                _i0 = SchemaSpecification(in s4);
                                if (MatcherOps.MλIsFail(_i0)) {
                                    cursor.c.Rollback();
                                }
                                else {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    _x0 = _i0;
                                    // The OUTPUT keyword is read from the cursor position after
                                    // the first schema's Sync and Commit, so it must come directly
                                    // after the tokens that schema consumed.
                                    if (cursor.c.MoveNext()) {
                                        if (!((cursor.c.Value is {} cursorValue2) && cursorValue2.MλMatch(Tokens._OUTPUT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                        else {
                                            this.MλMatched(cursor.c.Value);
                                            s3 = cursor.c.Value;
                                            cursor.c.Save();
                                            s4 = cursor.c.CreateFragment();
                                            _i1 = SchemaSpecification(in s4);
                                            // If the output schema fails, its attempt is rolled
                                            // back and the whole rule fails. The input schema
                                            // already parsed is discarded by the reset at the
                                            // exit.
                                            if (MatcherOps.MλIsFail(_i1)) {
                                                cursor.c.Rollback();
                                            }
                                            else {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                _x1 = _i1;goto L0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            cursor.c.SyncParent();
            // Only reached after all five parts have matched, so none of the arguments is null on
            // this path.
            return CreateTptFilterInputOutput (s1 , s2 , _x0 , s3 , _x1); 
            L1:;
            return null; 
        }

        /// <summary>
        /// Requires UPDATE followed by STANDALONE; a bare UPDATE is left for other rules, because
        /// this rule resets and returns null.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptUpdateStandalone UpdateStandalone (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int _entryIndex = 0;
            Zenletia.Parsers.Coco.Token s1 = null;
            Zenletia.Parsers.Coco.Token s2 = null;
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._UPDATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        s1 = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (!((cursor.c.Value is {} cursorValue1) && cursorValue1.MλMatch(Tokens._STANDALONE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                this.MλFailed(cursor.c.Value);
                            }
                            else {
                                this.MλMatched(cursor.c.Value);
                                s2 = cursor.c.Value;
                                goto L0;
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            cursor.c.SyncParent();
            return CreateTptUpdateStandalone (s1, s2); 
            L1:;
            return null; 
        }

        /// <summary>
        /// Reads one token and accepts it if it is any of eight operator keywords, trying EXPORT
        /// first and then INSERTER, LOAD, ODBC, SCHEMAMAPPER, SELECTOR, STREAM and UPDATE in that
        /// order against the same token. The matched token goes to CreateTptStandardOperatorType.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptStandardOperatorTypes StandardOperatorType (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bits 0 to 6 of l_ each mark one fallback keyword that has already been tried; they
            // are cleared before the first comparison so that each keyword is tested once.
            uint l_ = 0;int _entryIndex = 0;Zenletia.Parsers.Coco.Token s1 = null;
            if (!s.MλAlloc(ref cursor)) {
                goto L3;
            }

            _entryIndex = cursor.c.RootIndex;
            // With no token to read, the rule goes straight to the reset exit and returns null.
            if (!cursor.c.MoveNext()) {
                goto L2;
            }

            cursor.c.Save();
            l_ &= ~(1u<<6);
            l_ &= ~(1u<<5);
            l_ &= ~(1u<<4);
            l_ &= ~(1u<<3);
            l_ &= ~(1u<<2);
            l_ &= ~(1u<<1);
            l_ &= ~(1u<<0);
            // EXPORT is tested outside the bit chain. A miss jumps to L1, where the remaining
            // keywords are tried in sequence on the same current token without advancing.
            if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._EXPORT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                this.MλFailed(cursor.c.Value);
                goto L1;
            }
            else {
                this.MλMatched(cursor.c.Value);
            }
            // Shared success point for every keyword: the current token is kept as the single
            // operator token.
            L0:;
            s1 = cursor.c.Value;
            goto L4;
            L1:;
            // Each block below tests its keyword only if its bit is still clear, then sets the
            // bit. A match jumps back to L0, while a miss falls through to the next keyword. For
            // example, the token LOAD fails EXPORT and INSERTER and then matches in the second
            // block.
            if ((l_ & (1<<0)) == 0) {
                l_ |= 1<<0;
                if ((cursor.c.Value is {} cursorValue1) && cursorValue1.MλMatch(Tokens._INSERTER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto L0;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if ((l_ & (1<<1)) == 0) {
                l_ |= 1<<1;
                if ((cursor.c.Value is {} cursorValue2) && cursorValue2.MλMatch(Tokens._LOAD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto L0;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if ((l_ & (1<<2)) == 0) {
                l_ |= 1<<2;
                if ((cursor.c.Value is {} cursorValue3) && cursorValue3.MλMatch(Tokens._ODBC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto L0;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if ((l_ & (1<<3)) == 0) {
                l_ |= 1<<3;
                if ((cursor.c.Value is {} cursorValue4) && cursorValue4.MλMatch(Tokens._SCHEMAMAPPER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto L0;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if ((l_ & (1<<4)) == 0) {
                l_ |= 1<<4;
                if ((cursor.c.Value is {} cursorValue5) && cursorValue5.MλMatch(Tokens._SELECTOR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto L0;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if ((l_ & (1<<5)) == 0) {
                l_ |= 1<<5;
                if ((cursor.c.Value is {} cursorValue6) && cursorValue6.MλMatch(Tokens._STREAM, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto L0;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            // UPDATE is the last candidate, so a miss here leaves no keyword untried.
            if ((l_ & (1<<6)) == 0) {
                l_ |= 1<<6;
                if ((cursor.c.Value is {} cursorValue7) && cursorValue7.MλMatch(Tokens._UPDATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto L0;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            // All eight keywords have failed: the Save mark is dropped, and control continues into
            // the reset-and-null exit.
            cursor.c.Rollback();
            L2:;
            cursor.c.Reset(_entryIndex);goto L5;
            L3:;
            cursor.c.Restore();goto L1;
            L4:;
            cursor.c.SyncParent();
            return CreateTptStandardOperatorType (s1); 
            L5:;
            return null; 
        }

        /// <summary>
        /// Matches a single DDL token and builds the node from it. An empty fragment or any other
        /// token gives null.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsTptDdl DDL (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int _entryIndex = 0;
            Zenletia.Parsers.Coco.Token s1 = null;
            if (s.MλAlloc(ref cursor)) {
                _entryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value is {} cursorValue) && cursorValue.MλMatch(Tokens._DDL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        s1 = cursor.c.Value;
                        goto L0;
                    }
                }
            }
            // Shared failure exit for the DDL rule; it rewinds to the entry index before returning
            // null.
            cursor.c.Reset(_entryIndex);goto L1;
            L0:;
            cursor.c.SyncParent();
            return CreateTptDDL (s1); 
            L1:;
            return null; 
        }
    }
}
