/*
 * Recursive-descent parsing for two PL/SQL clauses over a token Fragment: BULK COLLECT INTO
 * followed by a comma list of collection targets, and USING followed by a comma list of bind
 * items. Each method tries its grammar alternatives in order on a cursor taken from the fragment,
 * and the first success wins. Each sub-parse gets its own child fragment and is bracketed by Save
 * and then either Sync and Commit on success or Rollback on failure. A failed alternative calls
 * Reset to the root index before the next is tried, while success calls SyncParent before building
 * the AST node. Failure is signalled by returning null, which callers test with MλIsFail.
 */
#pragma warning disable CS0105

using System;
using System.Collections.Generic;
using Zenletia.Matchine;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;


namespace Miberia.Ora.Parser
{
    public partial class OraParser: Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// """; PlBulkCollectIntoClause ::= BULK COLLECT INTO PlBulkCollectionItem                             
        /// (COMMA PlBulkCollectionItem)*""";
        /// </summary>
        protected virtual OraPlBulkCollectIntoClause BulkCollectIntoClause(in Fragment<Token> s) {
            // defined needed nodes
            var c_root = default(CursorForFragment<Token>);
            // __root keeps the cursor's starting index so a failure anywhere can rewind with
            // Reset(__root) before null is returned.
            int __root = 0;
            Token _BULK = null;
            Token _COLLECT = null;
            Token _INTO = null;
            IList<SqlArgumentBase> __items = null;
            IList<Token> __sepsOpt = null;
            #region choice: BULK COLLECT INTO PlBulkCollectionItem ( COMMA PlBulkCollectionItem ) *

            // BULK, COLLECT and INTO must be consecutive tokens; if any is missing, or the input
            // ends early, control falls out of the nested ifs to the reset below.
            if (s.MλAlloc(ref c_root))
            { // BULK
                __root = c_root.c.RootIndex;
                if (c_root.c.MoveNext()) {
                    // A mismatch is reported through MλFailed, but running out of tokens in
                    // MoveNext is not.
                    if (c_root.c.Value != null && c_root.c.Value.MλMatch<RObjectType>(Tokens._BULK, this)) {
                        MλMatched(c_root.c.Value);
                        _BULK=c_root.c.Value;
                        if (c_root.c.MoveNext()) {
                            if (c_root.c.Value != null && c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLLECT, this)) {
                                MλMatched(c_root.c.Value);
                                _COLLECT=c_root.c.Value;
                                if (c_root.c.MoveNext()) {
                                    if (c_root.c.Value != null && c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTO, this)) {
                                        MλMatched(c_root.c.Value);
                                        _INTO=c_root.c.Value;
                                        // The checkpoint taken here is what Rollback undoes if the
                                        // item list below fails, so the three matched keywords
                                        // stay consumed only on full success.
                                        c_root.c.Save();
                                        Fragment<Token> s2 = c_root.c.CreateFragment();
                                        // Seq parses one or more PlBulkCollectionItem entries
                                        // (minimum 1, no maximum) separated by COMMA, filling
                                        // __items and the separator tokens in __sepsOpt through
                                        // ref; BULK COLLECT INTO with no item therefore fails the
                                        // whole clause.
                                        if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<SqlArgumentBase, OraParser>(this, ref s2, (OraParser p2, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s3)=>p2.PlBulkCollectionItem(in s3), Miberia.AnsiSql.Parser.Tokens._COMMA, ref __items, ref __sepsOpt, false, 1, int.MaxValue))) {
                                            c_root.c.Sync();
                                            c_root.c.Commit(); goto c0;
                                        }
                                        // Reached only when the item list failed after all three
                                        // keywords matched.
                                        c_root.c.Rollback();
                                    } else MλFailed(c_root.c.Value);
                                }
                            } else MλFailed(c_root.c.Value);
                        }
                    } else MλFailed(c_root.c.Value);
                }
            }
            // Every failure path ends here, so a failed clause consumes nothing from the caller's
            // fragment.
            c_root.c.Reset(__root);
            return null;

            c0: // create result
            c_root.c.SyncParent();
            // The keyword tokens and separators are passed along with the items, so the node can
            // keep the exact source tokens.
            return CreatePlBulkCollectIntoClause(_BULK, _COLLECT, _INTO, __items, __sepsOpt);
            #endregion
        }

        /// <summary>
        /// """; PlBulkCollectionItem ::= HostParameterName                                             
        ///                       | QualifiedNameExpr ArgumentList PlBulkCollectionElementMember 
        ///                       | QualifiedNameExpr ArgumentList 
        ///                       | Name""";
        /// </summary>
        protected virtual OraPlBulkCollectionItem PlBulkCollectionItem(in Fragment<Token> s) {
            // defined needed nodes
            var c_root = default(CursorForFragment<Token>);
            // Four alternatives are tried in order, and the first that succeeds is returned.
            int __root = 0;
            SqlHostParameterName u1_x = null;
            #region choice: HostParameterName

            // First alternative: a host parameter name on its own.
            if (s.MλAlloc(ref c_root))
            { // HostParameterName
                __root = c_root.c.RootIndex;
                c_root.c.Save();
                OraParser p =this;
                Fragment<Token> s0 = c_root.c.CreateFragment();
                u1_x=p.HostParameterName(in s0);
                // On failure the checkpoint is rolled back and the shared cursor is reset below
                // before the next alternative is tried.
                if (u1_x.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto c0; }
            }
            // The same c_root is reused by each following alternative through MλAlloc, so this
            // reset must happen before moving on.
            c_root.c.Reset(__root);
            goto c1;
            c0: // create result
            c_root.c.SyncParent();
            return CreatePlBulkCollectionItem(u1_x);
            c1:;

            #endregion

            // defined needed nodes
            SqlExpr ql2 = null;
            SqlArgumentList al3 = null;
            SqlDirectInvocation pb4 = null;
            #region choice: QualifiedNameExpr ArgumentList PlBulkCollectionElementMember

            // The longer form QualifiedNameExpr ArgumentList plus member chain must come before
            // the plain QualifiedNameExpr ArgumentList form: since the first success returns, the
            // shorter prefix form would otherwise always win and the chain would never be parsed.
            if (s.MλAlloc(ref c_root))
            { // QualifiedNameExpr
                __root = c_root.c.RootIndex;
                c_root.c.Save();
                OraParser p =this;
                Fragment<Token> s1 = c_root.c.CreateFragment();
                ql2=p.QualifiedNameExpr(in s1);
                if (ql2.MλIsFail()) c_root.c.Rollback(); else {
                    c_root.c.Sync(); c_root.c.Commit();
                    // ArgumentList
                    c_root.c.Save();
                    Fragment<Token> s2 = c_root.c.CreateFragment();
                    al3=p.ArgumentList(in s2);
                    if (al3.MλIsFail()) c_root.c.Rollback(); else {
                        c_root.c.Sync(); c_root.c.Commit();
                        // PlBulkCollectionElementMember
                        c_root.c.Save();
                        // The name and argument list are folded into a function expression first
                        // and passed in as the left operand, so the member chain is built on top
                        // of it.
                        var fc_x = CreateFunctionExpr(ql2, al3);
                        Fragment<Token> s3 = c_root.c.CreateFragment();
                        pb4=p.PlBulkCollectionElementMember(fc_x, in s3);
                        if (pb4.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto c2; }
                    }
                }
            }
            c_root.c.Reset(__root);
            goto c3;
            c2: // create result
            c_root.c.SyncParent();
            // The result is whatever the member chain returned, which already wraps the function
            // expression.
            return CreatePlBulkCollectionItem(pb4);
            c3:;

            #endregion

            // defined needed nodes
            SqlExpr ql5 = null;
            SqlArgumentList al6 = null;
            #region choice: QualifiedNameExpr ArgumentList

            // Third alternative: a call with no trailing member access, such as a(1), parsed again
            // from the start because the previous attempt was reset.
            if (s.MλAlloc(ref c_root))
            { // QualifiedNameExpr
                __root = c_root.c.RootIndex;
                c_root.c.Save();
                OraParser p =this;
                Fragment<Token> s4 = c_root.c.CreateFragment();
                ql5=p.QualifiedNameExpr(in s4);
                if (ql5.MλIsFail()) c_root.c.Rollback(); else {
                    c_root.c.Sync(); c_root.c.Commit();
                    // ArgumentList
                    c_root.c.Save();
                    Fragment<Token> s5 = c_root.c.CreateFragment();
                    al6=p.ArgumentList(in s5);
                    if (al6.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto c5; }
                }
            }
            c_root.c.Reset(__root);
            goto c6;
            c5: // create result
            c_root.c.SyncParent();
            // Unlike the chained case, the function expression is built here only after both parts
            // succeed.
            return CreatePlBulkCollectionItem(CreateFunctionExpr(ql5, al6));
            c6:;

            #endregion

            // defined needed nodes
            SqlName __9 = null;
            #region Name

            // Last alternative: a bare Name.
            if (s.MλAlloc(ref c_root))
            {
                __root = c_root.c.RootIndex;
                c_root.c.Save();
                OraParser p =this;
                Fragment<Token> s9 = c_root.c.CreateFragment();
                __9=p.Name(in s9);
                if (__9.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto m_; }
            }
            c_root.c.Reset(__root);
            // All four alternatives failed, so null signals failure to the caller's Seq.
            return null;

            m_: // create result
                c_root.c.SyncParent();
            return CreatePlBulkCollectionItem(__9);
            #endregion
        }

        /// <summary>
        /// """; PlBulkCollectionElementMember ::= ArgumentList PlBulkCollectionElementMember           
        ///                                 | DOT Name ArgumentList ? PlBulkCollectionElementMember?""";
        /// </summary>
        protected virtual SqlDirectInvocation PlBulkCollectionElementMember(SqlExpr left, in Fragment<Token> s) {
            // defined needed nodes
            var c_root = default(CursorForFragment<Token>);
            // __c holds retry flags: bit 1 for the optional ArgumentList in the recursive DOT
            // alternative and bit 2 for the one in the final DOT alternative; a set bit means the
            // without-arguments retry has already been used.
            uint __c = 0u;
            int __root = 0;
            Fragment<Token> __s;
            SqlArgumentList al0 = null;
            SqlDirectInvocation pb2 = null;
            #region choice: ArgumentList PlBulkCollectionElementMember

            // First alternative: an argument list applied to left, such as the second (...) in
            // a(1)(2), which must be followed by more chain.
            if (s.MλAlloc(ref c_root))
            { // ArgumentList
                __root = c_root.c.RootIndex;
                c_root.c.Save();
                OraParser p =this;
                Fragment<Token> s0 = c_root.c.CreateFragment();
                al0=p.ArgumentList(in s0);
                if (al0.MλIsFail()) c_root.c.Rollback(); else {
                    c_root.c.Sync(); c_root.c.Commit();
                    // PlBulkCollectionElementMember
                    c_root.c.Save();
                    // The new function expression becomes left for the recursive call, so the node
                    // tree nests from the leftmost call outward.
                    var fc_x = CreateFunctionExpr(left, al0);
                    Fragment<Token> s1 = c_root.c.CreateFragment();
                    pb2=p.PlBulkCollectionElementMember(fc_x, in s1);
                    if (pb2.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto c0; }
                }
            }
            c_root.c.Reset(__root);
            goto c1;
            c0: // create result
            c_root.c.SyncParent();
            // The deepest recursive result is returned as is; since this alternative needs the
            // recursion to succeed, any chain must end in a DOT Name step.
            return pb2;
            c1:;

            #endregion

            // defined needed nodes
            Token _DOT = null;
            SqlName x1_n = null;
            SqlArgumentList al4 = null;
            // __al7 keeps the value al4 had before the optional parse, which is null here, so a
            // retry can put al4 back.
            SqlArgumentList __al7 = al4;
            SqlDirectInvocation pb6 = null;
            #region choice: DOT Name ArgumentList ? PlBulkCollectionElementMember

            if (!s.MλAlloc(ref c_root)) goto o_al4;
            __root = c_root.c.RootIndex;
            // Second alternative: DOT Name, an optional ArgumentList, then more chain parsed
            // recursively on the new direct invocation.
            if (!c_root.c.MoveNext()) goto f_c10;
            if (c_root.c.Value == null || !c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this)) {
                MλFailed(c_root.c.Value);
                goto f_c10;
            }
            MλMatched(c_root.c.Value);
            _DOT=c_root.c.Value;
            // Name
            c_root.c.Save();
            __s = c_root.c.CreateFragment();
            x1_n=Name(in __s);
            if (x1_n.MλIsFail()) { c_root.c.Rollback(); goto f_c10; }
            c_root.c.Sync(); c_root.c.Commit();
            // ArgumentList ?
            c_root.c.Save();
            // The bit is cleared so the first attempt includes the argument list and one retry
            // without it stays available.
            __c &= ~1u;
            __al7=al4;
            c_root.c.Save();
            __s = c_root.c.CreateFragment();
            al4=ArgumentList(in __s);
            // If no argument list parses, control goes straight to the retry without it.
            if (al4.MλIsFail()) { c_root.c.Rollback(); goto o_al4; }
            c_root.c.Sync(); c_root.c.Commit();
            l_pb6: // PlBulkCollectionElementMember
            c_root.c.Save();
            // The direct invocation built from left, the dot, the name and the arguments (or null)
            // becomes the left of the next step.
            var di_x = CreateDirectInvocation(left, _DOT, x1_n, al4);
            __s = c_root.c.CreateFragment();
            pb6=PlBulkCollectionElementMember(di_x, in __s);
            if (pb6.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto c10; }
            // On failure either of the optional list or of the recursion, the checkpoint is
            // restored once, al4 goes back to its saved value and the recursion is tried again
            // without arguments; a second failure ends this alternative.
            o_al4: // retry without the optional ArgumentList
            if ((__c & 1u) == 0u) {
                __c |= 1u;
                c_root.c.Restore();
                al4=__al7;
                goto l_pb6;
            }
            c_root.c.Rollback();
            f_c10:
            c_root.c.Reset(__root);
            goto c11;
            c10: // create result
            c_root.c.SyncParent();
            return pb6;
            c11:;

            #endregion

            // defined needed nodes
            Token __2 = null;
            SqlName __3 = null;
            SqlArgumentList __al9 = null;
            // al8 holds the pre-parse value of __al9, which is null, for the retry without
            // arguments.
            SqlArgumentList al8 = __al9;
            #region DOT Name ArgumentList ?

            // Final alternative and recursion base: DOT Name with an optional ArgumentList and
            // nothing after it. For a(1).b the recursive alternative fails, since nothing follows
            // b, and this one returns a direct invocation of b on a(1) with null arguments.
            if (s.MλAlloc(ref c_root))
            {
                __root = c_root.c.RootIndex;
                if (!c_root.c.MoveNext()) goto f_c12;
                if (c_root.c.Value == null || !c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this)) {
                    MλFailed(c_root.c.Value);
                    goto f_c12;
                }
                MλMatched(c_root.c.Value);
                __2=c_root.c.Value;
                // Name
                c_root.c.Save();
                __s = c_root.c.CreateFragment();
                __3=Name(in __s);
                if (__3.MλIsFail()) { c_root.c.Rollback(); goto f_c12; }
                c_root.c.Sync(); c_root.c.Commit();
                // ArgumentList ?
                c_root.c.Save();
                __c &= ~2u;
                al8=__al9;
                c_root.c.Save();
                __s = c_root.c.CreateFragment();
                __al9=ArgumentList(in __s);
                // With an argument list, the result is returned directly.
                if (__al9.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto c12; }
            }
            // Reached when ArgumentList failed after DOT and Name matched: the checkpoint is
            // restored and the step succeeds without arguments. The paths that jump to f_c12 skip
            // this block.
            if ((__c & 2u) == 0u) {
                __c |= 2u;
                c_root.c.Restore();
                __al9=al8;
                goto c12;
            }
            c_root.c.Rollback();
            f_c12:
            c_root.c.Reset(__root);
            return null;

            c12: // create result
            c_root.c.SyncParent();
            // This node ends the chain; callers wrap nothing further around it.
            return CreateDirectInvocation(left, __2, __3, __al9);
            #endregion
        }

        /// <summary>
        /// """; UsingClause ::= USING UsingClauseItem ( COMMA UsingClauseItem )*""";
        /// </summary>
        protected virtual SqlUsing UsingClause(in Fragment<Token> s) {
            // defined needed nodes
            var c_root = default(CursorForFragment<Token>);
            // Parses USING followed by one or more items; on any failure the cursor is reset and
            // null is returned.
            int __root = 0;
            Token _US = null;
            IList<ISqlUsingItem> __items = null;
            IList<Token> __sepsOpt = null;
            #region USING UsingClauseItem ( COMMA UsingClauseItem ) *

            if (s.MλAlloc(ref c_root))
            {
                __root = c_root.c.RootIndex;
                if (c_root.c.MoveNext()) {
                    if (c_root.c.Value != null && c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USING, this)) {
                        MλMatched(c_root.c.Value);
                        _US=c_root.c.Value;
                        c_root.c.Save();
                        Fragment<Token> s0 = c_root.c.CreateFragment();
                        // Unlike the bulk collect list, this Seq call also takes ArgumentRecovery
                        // and OraPlUsingClauseItem.Factory, so items are parsed with a recovery
                        // option and a factory of the item type, still with at least one item.
                        if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<ISqlUsingItem, OraParser, OraPlUsingClauseItem>(this, ref s0, (OraParser p2, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s1)=>p2.UsingClauseItem(in s1), Miberia.AnsiSql.Parser.Tokens._COMMA, ArgumentRecovery, OraPlUsingClauseItem.Factory, ref __items, ref __sepsOpt, false, 1, int.MaxValue))) {
                            c_root.c.Sync();
                            // Success of Seq alone is not enough: the collected item list must
                            // also not be a failure value before the clause is committed.
                            if (!__items.MλIsFail()) {
                                c_root.c.Commit(); goto m_; } }
                        c_root.c.Rollback();
                    } else MλFailed(c_root.c.Value);
                }
            }
            c_root.c.Reset(__root);
            return null;

                m_: // create result
                c_root.c.SyncParent();
            // The two null arguments leave those parts of the using node unset for this PL/SQL
            // form.
            return CreateUsing(_US, null, __items, __sepsOpt, null);
            #endregion
        }

        /// <summary>
        /// """; UsingClauseItem ::= IN ? OUT ? Expression""";
        /// </summary>
        protected virtual OraPlUsingClauseItem UsingClauseItem(in Fragment<Token> s) {
            // defined needed nodes
            var c_root = default(CursorForFragment<Token>);
            // __c holds retry flags: bit 1 lets RETURNING be tested after RETURN, bit 2 tracks the
            // OUT retry and bit 4 the IN retry.
            uint __c = 0u;
            int __root = 0;
            #region choice: RETURN | RETURNING

            if (!s.MλAlloc(ref c_root)) goto r_c0;
            __root = c_root.c.RootIndex;
            if (!c_root.c.MoveNext()) goto f_c0;
            c_root.c.Save();
            __c &= ~1u;
            // A leading RETURN or RETURNING ends item parsing here, so such a keyword is never
            // parsed as an item's Expression.
            if (c_root.c.Value != null && c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RETURN, this)) {
                MλMatched(c_root.c.Value);
                goto c0;
            }
            MλFailed(c_root.c.Value);
            // The same token is tested again against RETURNING; bit 1 makes sure this is done only
            // once.
            o_c0:
            if ((__c & 1u) == 0u) {
                __c |= 1u;
                if (c_root.c.Value != null && c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RETURNING, this)) {
                    MλMatched(c_root.c.Value);
                    goto c0;
                }
                MλFailed(c_root.c.Value);
            }
            c_root.c.Rollback();
            f_c0:
            c_root.c.Reset(__root);
            goto c1;
            r_c0:
            c_root.c.Restore();
            goto o_c0;
            c0:
            c_root.c.SyncParent();
            // A match of either keyword returns null, a failure for the item, and skips both the
            // IN/OUT/Expression alternative and the recovery at the end.
            return null;
            c1:;

            #endregion

            // defined needed nodes
            Token _N0 = null;
            Token _O1 = null;
            SqlExpr e2 = null;
            // __6 and __3 keep the values _O1 and _N0 had before the optional match (null here),
            // so a retry can clear a modifier it had set.
            Token __6 = _O1;
            Token __3 = _N0;
            Fragment<Token> __s;
            #region choice: IN ? OUT ? Expression

            if (!s.MλAlloc(ref c_root)) goto o_O1;
            __root = c_root.c.RootIndex;
            // IN ?
            c_root.c.Save();
            // At end of input the IN bit is set, so no retry without IN is made.
            if (!c_root.c.MoveNext()) __c |= 4u;
            else {
                __c &= ~4u;
                __3=_N0;
                // A token other than IN sends control to the retry that skips IN, which restores
                // the checkpoint so the token can be read as OUT or as the Expression.
                if (c_root.c.Value == null || !c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IN, this)) {
                    MλFailed(c_root.c.Value);
                    goto o_N0;
                }
                MλMatched(c_root.c.Value);
                _N0=c_root.c.Value;
            }
            l_O1: // OUT ?
            c_root.c.Save();
            if (!c_root.c.MoveNext()) __c |= 2u;
            else {
                __c &= ~2u;
                __6=_O1;
                if (c_root.c.Value == null || !c_root.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OUT, this)) {
                    MλFailed(c_root.c.Value);
                    goto o_O1;
                }
                MλMatched(c_root.c.Value);
                _O1=c_root.c.Value;
            }
            // The expression is parsed after whichever modifiers are currently accepted.
            l_e2: // Expression
            c_root.c.Save();
            __s = c_root.c.CreateFragment();
            e2=Expression(in __s);
            if (e2.MλIsFail()) c_root.c.Rollback(); else { c_root.c.Sync(); c_root.c.Commit(); goto c5; }
            // If Expression fails, the parse is retried once without OUT, so for OUT x where OUT
            // cannot be followed by an expression the OUT token is offered to Expression instead.
            o_O1: // retry without OUT
            if ((__c & 2u) == 0u) {
                c_root.c.Restore();
                __c |= 2u;
                _O1=__6;
                goto l_e2;
            }
            c_root.c.Rollback();
            // When the OUT retry is used up, IN is dropped and control goes back to the OUT step,
            // which clears bit 2 again, so the combinations with OUT are tried once more without
            // IN.
            o_N0: // retry without IN
            if ((__c & 4u) == 0u) {
                c_root.c.Restore();
                __c |= 4u;
                _N0=__3;
                goto l_O1;
            }
            c_root.c.Rollback();
            // Every combination of the two optional modifiers failed.
            c_root.c.Reset(__root);
            goto c6;
            c5: // create result
            c_root.c.SyncParent();
            return CreateUsingClauseItem(_N0, _O1, e2);
            c6:;

            #endregion
            #region recovery

            // As a last resort TryRecover uses ArgumentRecovery to build an item through the
            // factory; a non-failing result is returned as a parsed item.
            OraPlUsingClauseItem r_x = TryRecover<OraPlUsingClauseItem>(in s, ArgumentRecovery, OraPlUsingClauseItem.Factory);
            if (!r_x.MλIsFail()) return r_x;

            #endregion
            // Neither the grammar nor recovery produced an item.
            return null;
        }
    }
}
