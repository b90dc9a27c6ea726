/*
 * Parses the tails that follow a Scala expression, and function calls, into AST nodes by ordered
 * backtracking. TailExpr tries five tail shapes in a fixed order and returns the first that does
 * not fail. CallFunctionExpr reads an optional prefix of 'Ident .' pairs, then one call through
 * TailCallFunction, then any number of TailExpr tails. TailCallFunction retries itself with and
 * without a leading dot and with and without type arguments, and collects argument lists through
 * CallFunctionArgumentOpt. Each rule allocates a cursor from its fragment and records the root
 * index. On success it calls SyncParent and returns the node; on failure it calls Reset on that
 * index and returns default.
 */
namespace Snowflake.SnowConvert.Scala.Parser
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Parsers.Coco;

    using Core = Zenletia.Matchine.Runtime.Matcher;
    using AST = global::Snowflake.SnowConvert.Scala.AST;
    /// <summary>
    /// Partial de la ScalaParser
    /// </summary>
    public partial class ScalaParser : Zenletia.Common.Tools.Parser.BaseParser<AST.SclSource>
    {
        ///<summary>
        ///Regla: Tail
        ///Producción: TailExpr ::= TailCallFunction | TailExprDotId | TailExprTypeArgs | TailExprArgumentExprs | TailExprUnderscore
        ///</summary>
        private AST.SclTailExpr TailExpr(in Fragment<Token> s, AST.SclSingleExpr sexpr, int stopTokenKind, ref Cursor<Token> cursor, bool allowParamNewLine)
        {
            // The cursor over fragment s is reallocated for each alternative below, and i records
            // the root index that Reset returns to before the next alternative is tried.
            var c = (CursorForFragment<Token>)default;
            var i = 0;

            // TailCallFunction
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                // needDot is true and dt is null here, so TailCallFunction succeeds only when it
                // consumes its own leading dot. For '.f(x)' it returns a call of f. For a bare
                // 'f(x)' it fails and the next alternative runs.
                var m = TailCallFunction(in f, stopTokenKind, true, null, allowParamNewLine);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    // SyncParent carries the consumed position back to the owner of the fragment
                    // before returning; every successful branch in this file ends the same way.
                    c.c.SyncParent(); return m;
                }
            }
            // Resetting to the recorded root index drops whatever the failed alternative consumed,
            // so the next alternative starts at the same token.
            c.c.Reset(i);

            // TailExprDotId
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                var m = TailExprDotId(in f, stopTokenKind);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return m;
                }
            }
            c.c.Reset(i);

            // TailExprTypeArgs
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                var m = TailExprTypeArgs(in f);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return m;
                }
            }
            c.c.Reset(i);

            // TailExprArgumentExprs
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                // The caller's cursor is passed through because TailExprArgumentExprs and
                // TailExprUnderscore look for a newline on that outer cursor before reading their
                // own tokens.
                var m = TailExprArgumentExprs(in f, sexpr, ref cursor);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return m;
                }
            }
            c.c.Reset(i);

            // TailExprUnderscore
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                var m = TailExprUnderscore(in f, sexpr, ref cursor);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return m;
                }
            }
            c.c.Reset(i);

            // No alternative matched. The TailExpr* loops in CallFunctionExpr test this result
            // with MλIsFail to decide when to stop.
            return default;
        }
    }

    public partial class ScalaParser
    {
        #region Function Call

        /// <summary>
        /// Regla: CallFunctionExpr
        /// Producción: CallFunctionExpr ::= (Ident '.')+ TailCallFunction TailExpr*
        ///                                  | TailCallFunction TailExpr*
        /// </summary>
        private AST.SclSimpleExprBase CallFunctionExpr(in Fragment<Token> s, int stopTokenKind, bool allowParamNewLine)
        {
            var c = (CursorForFragment<Token>)default;
            var i = 0;

            // (Ident '.')+ TailCallFunction TailExpr*
            if (s.MλAlloc(ref c))
            {
                var r = (uint)0; // 0-bit: at least one "Ident ." pair matched
                // The qualifier tokens are gathered into these lists, which stay null until
                // AddBinding first adds to them.
                IList<Token> idents = null;
                IList<Token> dots = null;

                i = c.c.RootIndex;
                r &= ~1U;
                // cc snapshots both list lengths at the start of each pass. A pass that binds an
                // identifier but finds no dot can then be cut back to the last complete pair.
                var cc = (dots: 0, ids: 0);
                // exhausted records that the tokens ran out at the start of a pass. In that case
                // the pass added nothing, and cc still holds the lengths from before the previous
                // committed pair. Truncating would wrongly drop that pair.
                var exhausted = false;
                while (true)
                {
                    // Each pass saves the cursor and commits only after a full pair. The Rollback
                    // after the loop returns to the save of the unfinished pass.
                    c.c.Save();
                    if (!(c.c.MoveNext())) { exhausted = true; break; }

                    cc = (dots: dots?.Count ?? 0, ids: idents?.Count ?? 0);

                    if (!(c.c.Value?.MλMatch(Tokens._IDENT, this, default(RObjectType)) == true))
                    {
                        // A token that is not an identifier ends the qualifier prefix; nothing was
                        // bound in this pass.
                        MλFailed(c.c.Value); break;
                    }
                    MλMatched(c.c.Value);
                    MatcherOps.AddBinding(ref idents, c.c.Value);

                    // Running out of tokens after an identifier leaves that identifier unpaired;
                    // the truncation below removes it.
                    if (!(c.c.MoveNext())) { break; }
                    if (!(c.c.Value?.MλMatch(Tokens._DOT, this, default(RObjectType)) == true))
                    {
                        MλFailed(c.c.Value); break;
                    }
                    MλMatched(c.c.Value);
                    MatcherOps.AddBinding(ref dots, c.c.Value);

                    r |= 1U; c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    // Example: for 'a.b.f(x)' the passes commit 'a.' and 'b.'. The third pass
                    // binds f and then meets '(' instead of a dot. idents is cut from [a, b, f]
                    // back to [a, b], and the cursor returns to f.
                    MatcherOps.SetLength(dots, cc.dots);
                    MatcherOps.SetLength(idents, cc.ids);
                }

                // This alternative goes on only if at least one full 'Ident .' pair was read.
                // Otherwise control falls through to the unqualified alternative.
                if ((r & 1U) != 0U)
                {
                    c.c.Save();
                    var f = c.c.CreateFragment();
                    // After truncation each list holds one entry per committed pair, so needDot is
                    // false. The last qualifier dot is passed as dt, and TailCallFunction falls
                    // back to it when the name has no dot of its own, as f in 'a.b.f(x)'.
                    var m = TailCallFunction(in f, stopTokenKind, !(idents.Count() == dots.Count()), dots.Last(), allowParamNewLine);
                    if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync(); c.c.Commit();

                        var call = m;
                        IList<AST.SclTailExpr> exprs = null;
                        var j = exprs?.Count ?? 0;
                        // Tails are collected until the first TailExpr that fails; that attempt is
                        // rolled back and the loop ends.
                        while (true)
                        {
                            c.c.Save();
                            f = c.c.CreateFragment();
                            // TailExpr receives a null expression here. That null is what
                            // TailExprUnderscore later passes to CheckSingle.
                            var e = TailExpr(in f, null, stopTokenKind, ref c.c, allowParamNewLine);
                            if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e)))
                            {
                                c.c.Rollback(); break;
                            }
                            else
                            {
                                c.c.Sync(); c.c.Commit();
                                MatcherOps.AddBinding(ref exprs, e);
                                j = exprs?.Count ?? 0;
                            }
                        }
                        MatcherOps.SetLength(exprs, j);

                        c.c.SyncParent();
                        // The qualified call node is built from the qualifier tokens, the call and
                        // its tails. SetLength does not take exprs by ref, so exprs stays null
                        // when no tail followed.
                        return CreateCallFunctionExpr(idents, dots, call, exprs);
                    }
                }
            }
            // When the qualified form fails, anything it consumed is dropped before the plain call
            // is tried.
            c.c.Reset(i);

            // TailCallFunction TailExpr*
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                // With needDot false and no inherited dot, both 'f(x)' and '.f(x)' are accepted
                // here as the start of a call.
                var m = TailCallFunction(in f, stopTokenKind, false, null, allowParamNewLine);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    var cc = m;
                    IList<AST.SclTailExpr> ee = null;

                    var j = 0;

                    j = ee?.Count ?? 0;
                    while (true)
                    {
                        c.c.Save();
                        f = c.c.CreateFragment();
                        var e = TailExpr(in f, null, stopTokenKind, ref c.c, allowParamNewLine);
                        if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e)))
                        {
                            c.c.Rollback(); break;
                        }
                        else
                        {
                            c.c.Sync(); c.c.Commit();
                            MatcherOps.AddBinding(ref ee, e);
                            j = ee?.Count ?? 0;
                        }
                    }
                    MatcherOps.SetLength(ee, j);

                    c.c.SyncParent();
                    // The tails are collected by the same loop as above. The two-argument
                    // CreateCallFunctionExpr overload builds a call without qualifiers.
                    return CreateCallFunctionExpr(cc, ee);
                }
            }
            c.c.Reset(i);

            return default;
        }
        #endregion
    }

    public partial class ScalaParser
    {
        ///<summary>
        ///Regla: Tail
        ///Producción: TailCallFunction ::= ['.'] [NewLineSeq] Ident [TypeArgs] CallFunctionArgumentOpt+
        ///</summary>
        private AST.SclTailCallFunction TailCallFunction(in Fragment<Token> s, int stopTokenKind, bool needDot, Token dt, bool allowParamNewLine)
        {
            var c = (CursorForFragment<Token>)default;
            var t = (uint)0; // 0-bit: at least one argument list matched
            // 1-bit: alternative without type arguments already tried
            // 2-bit: alternative without leading dot already tried
            var i = 0;
            // k is the index just past the root and is the start of the slice created on each
            // pass.
            var k = 0;
            var slice = default(Slice<Token>);
            IList<Token> newLines = null;
            Token ident = null;
            AST.SclTypeArgs typeArgs = null;
            IList<AST.SclArgumentExprs> args = null;
            // savedTypeArgs and dotToken hold the values restored when a retry drops the type
            // arguments or the leading dot.
            var savedTypeArgs = typeArgs;
            var dotToken = dt;

            // The first token is checked for an optional leading dot. The Save before it lets the
            // no-dot retry at the end of the loop return to this point.
            var allocated = s.MλAlloc(ref c);
            var dotMismatch = false;
            if (allocated)
            {
                i = c.c.RootIndex;
                k = c.c.RootIndex + 1;
                c.c.Save();
                // With no token at all, bit 2 is set so that no retry without a dot is made.
                if (!(c.c.MoveNext())) { t |= 4U; }
                else
                {
                    t &= ~4U;
                    dotToken = dt;
                    if (!(c.c.Value?.MλMatch(Tokens._DOT, this, default(RObjectType)) == true))
                    {
                        MλFailed(c.c.Value);
                        // When the first token is not a dot, the first pass is skipped. The retry
                        // then starts from the saved point and reads that token as the name.
                        dotMismatch = true;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        // A matched dot replaces dt, so the node records this call's own dot
                        // rather than a dot passed in.
                        dt = c.c.Value;
                    }
                }
            }

            var skipToArguments = !allocated;
            while (true)
            {
                if (!dotMismatch)
                {
                    var reachedTypeArgs = skipToArguments;
                    var typeArgsMatched = false;
                    if (!skipToArguments)
                    {
                        c.c.CreateSlice(k, ref slice);

                        // This fails only when needDot is true and no dot is known. Inside
                        // TailExpr, dt starts null, so a call there needs its own leading dot.
                        var ok = !(needDot && (!needDot || dt == null));
                        if (ok)
                        {
                            // Optional newlines may stand between the dot and the name; they are
                            // kept for the node.
                            var n = NewLineSeqAsToken(ref c.c);
                            ok = !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n);
                            if (ok) { newLines = n; }
                        }
                        if (ok) { ok = c.c.MoveNext(); }
                        if (ok)
                        {
                            if (!(c.c.Value?.MλMatch(Tokens._IDENT, this, default(RObjectType)) == true))
                            {
                                MλFailed(c.c.Value); ok = false;
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                ident = c.c.Value;
                            }
                        }
                        if (ok)
                        {
                            // CheckNoNewLine, given allowParamNewLine, must not fail for the name
                            // to be accepted.
                            ok = !FailTest.Nullable.MatcherOps.MλIsFail(CheckNoNewLine(ref c.c, allowParamNewLine));
                        }
                        if (ok)
                        {
                            // This outer Save marks the point just after the name. The Restore
                            // below returns here to try the arguments without type arguments.
                            c.c.Save();
                            t &= ~2U;
                            savedTypeArgs = typeArgs;
                            c.c.Save();
                            var f = c.c.CreateFragment();
                            var g = TypeArgs(in f);
                            if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(g)))
                            {
                                // Missing type arguments are not a failure. The first argument
                                // round is skipped and the round without type arguments runs
                                // directly.
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync(); c.c.Commit();
                                typeArgs = g;
                                typeArgsMatched = true;
                            }
                            reachedTypeArgs = true;
                        }
                    }
                    skipToArguments = false;

                    if (reachedTypeArgs)
                    {
                        // Arguments are tried after the type arguments only if TypeArgs matched.
                        // The later round, after Restore, tries them straight after the name.
                        var tryArguments = typeArgsMatched;
                        while (true)
                        {
                            if (tryArguments)
                            {
                                t &= ~1U;
                                var j = args?.Count ?? 0;
                                while (true)
                                {
                                    c.c.Save();
                                    var o = c.c.CreateFragment();
                                    // Every consecutive argument list is gathered into args. One
                                    // list is enough for the call to match.
                                    var w = CallFunctionArgumentOpt(in o, ref c.c, allowParamNewLine);
                                    if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(w)))
                                    {
                                        c.c.Rollback(); break;
                                    }
                                    else
                                    {
                                        c.c.Sync(); c.c.Commit();
                                        MatcherOps.AddBinding(ref args, w);

                                        t |= 1U;
                                        j = args?.Count ?? 0;
                                    }
                                }
                                if ((t & 1U) != 0U)
                                {
                                    MatcherOps.SetLength(args, j);

                                    c.c.SyncParent();
                                    // dt is this call's own dot, the qualifier dot passed in, or
                                    // null when neither exists.
                                    return CreateTailCallFunction(dt, newLines, ident, typeArgs, args);
                                }
                            }
                            tryArguments = true;

                            // Bit 1 allows one retry without type arguments. Restore returns the
                            // cursor to just after the name, and typeArgs is reset so a discarded
                            // match is not kept in the node.
                            if ((t & 2U) == 0U)
                            {
                                t |= 2U;
                                c.c.Restore();
                                typeArgs = savedTypeArgs;
                                continue;
                            }
                            // Both rounds failed; the Rollback drops the save taken after the
                            // name.
                            c.c.Rollback();
                            break;
                        }
                    }
                }
                dotMismatch = false;

                // Bit 2 allows one more pass that ignores the leading dot. Restore goes back to
                // before the first token and dt is reset to the value passed in. For f in
                // 'a.b.f(x)', this pass reads f and keeps the qualifier dot.
                if ((t & 4U) == 0U)
                {
                    c.c.Restore(); t |= 4U;
                    dt = dotToken;
                    continue;
                }

                // No pass produced a call. The cursor is rolled back and reset to the root index,
                // and default is returned.
                c.c.Rollback();
                c.c.Reset(i);
                return default;
            }
        }
        #region ArgumentExprs

        /// <summary>
        /// Regla: CallFunctionArgumentOpt
        /// Producción: CallFunctionArgumentOpt ::= ParArgumentExprs
        ///                                         | BraceArgumentExprs
        /// </summary>
        private AST.SclArgumentExprs CallFunctionArgumentOpt(in Fragment<Token> s, ref Cursor<Token> cursor, bool allowParamNewLine)
        {
            var c = (CursorForFragment<Token>)default;
            var i = 0;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                // When the IsTrue check on !allowParamNewLine passes, a newline on the caller's
                // cursor makes this rule return null before any argument is read.
                if (!(FailTest.Nullable.MatcherOps.MλIsFail(IsTrue(ref c.c, !allowParamNewLine))))
                {
                    var newLine = NewLineAsToken(ref cursor);
                    if (!(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newLine)))
                    {
                        c.c.SyncParent(); return null;
                    }
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                // Parenthesised arguments are tried before brace arguments, and the first that
                // matches is returned.
                var m = ParArgumentExprs(in f);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return m;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                var m = BraceArgumentExprs(in f);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return m;
                }
            }
            c.c.Reset(i);

            return default;
        }

        #endregion
    }

    public partial class ScalaParser
    {
        #region DotId
        /// <summary>
        /// Regla: Tail
        /// Producción: TailExprDotId ::= DotToken [NewLineSeq] Ident
        /// </summary>
        private AST.SclTailExprDotId TailExprDotId(in Fragment<Token> s, int stopTokenKind)
        {
            var c = (CursorForFragment<Token>)default;
            var i = 0;
            Token dotToken = null;
            IList<Token> newlines = null;
            AST.SclIdent ident = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Tokens._DOT, this, default(RObjectType)) == true))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        dotToken = c.c.Value;
                        // Newlines after the dot are allowed before the identifier, the same
                        // layout TailCallFunction accepts.
                        var n = NewLineSeqAsToken(ref c.c);
                        if (!(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n)))
                        {
                            newlines = n;
                            c.c.Save();
                            var f = c.c.CreateFragment();
                            // The name is parsed by the Ident rule and kept as an AST node,
                            // whereas TailCallFunction keeps the raw identifier token.
                            var m = Ident(in f);
                            if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync(); c.c.Commit();
                                ident = m;

                                // StopIf with stopTokenKind must not fail. Otherwise the dot,
                                // newlines and identifier already read are discarded by the Reset
                                // below.
                                if (!FailTest.Nullable.MatcherOps.MλIsFail(StopIf(ref c.c, stopTokenKind)))
                                {
                                    c.c.SyncParent();
                                    return CreateTailExprDotId(dotToken, newlines, ident);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(i);
            return default;
        }
        #endregion

        #region TypeArgs
        /// <summary>
        /// Regla: Tail
        /// Producción: TailExprTypeArgs ::= TypeArgs
        /// </summary>
        private AST.SclTailExprTypeArgs TailExprTypeArgs(in Fragment<Token> s)
        {
            var c = (CursorForFragment<Token>)default;
            var i = 0;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                // TypeArgs is wrapped on its own as a tail, without a name or arguments around it.
                var m = TypeArgs(in f);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return CreateTailExprTypeArgs(m);
                }
            }
            c.c.Reset(i);
            return default;
        }
        #endregion

        #region ArgumentExprs

        /// <summary>
        /// Regla: Tail
        /// Producción: TailExprArgumentExprs ::= ArgumentExprs
        /// </summary>
        private AST.SclTailExprArgumentExprs TailExprArgumentExprs(in Fragment<Token> s, AST.SclSingleExpr expr, ref Cursor<Token> cursor)
        {
            var c = (CursorForFragment<Token>)default;
            var i = 0;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                // A newline found on the caller's cursor returns null at once, without trying
                // ArgumentExprs on this fragment.
                var newLine = NewLineAsToken(ref cursor);
                if (!(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newLine)))
                {
                    c.c.SyncParent(); return null;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                // Unlike TailCallFunction, any argument form accepted by ArgumentExprs is read
                // here, with no name in front of it.
                var m = ArgumentExprs(in f);
                if ((FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();

                    c.c.SyncParent(); return CreateTailExprArgumentExprs(m);
                }
            }
            c.c.Reset(i);
            return default;
        }
        #endregion

        #region Underscore
        /// <summary>
        /// Regla: Tail
        /// Producción: TailExprUnderscore ::= '_'
        /// </summary>
        private AST.SclTailExprUnderscore TailExprUnderscore(in Fragment<Token> s, AST.SclSingleExpr expr, ref Cursor<Token> cursor)
        {
            var c = (CursorForFragment<Token>)default;
            var i = 0;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                // The same newline check as in TailExprArgumentExprs: a newline on the caller's
                // cursor returns null before the underscore is looked for.
                var newLine = NewLineAsToken(ref cursor);
                if (!(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newLine)))
                {
                    c.c.SyncParent(); return null;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Tokens._UNDERSCORE, this, default(RObjectType)) == true))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        var underscoreToken = c.c.Value;

                        // CheckSingle receives the expression passed down through TailExpr and
                        // must not fail for '_' to be accepted. When the tail comes from
                        // CallFunctionExpr, that expression is null.
                        if (!FailTest.Nullable.MatcherOps.MλIsFail(CheckSingle(ref c.c, expr)))
                        {
                            c.c.SyncParent();
                            return CreateTailExprUnderscore(underscoreToken);
                        }
                    }
                }
            }
            c.c.Reset(i);
            return default;
        }
        #endregion
    }
}
