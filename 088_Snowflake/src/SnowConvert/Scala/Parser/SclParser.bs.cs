/*
 * Parses Scala postfix, infix and prefix expressions from a token stream by recursive descent with
 * backtracking, as part of the partial ScalaParser class. PostfixExpr parses an infix expression
 * and then either an operator continuation after a line break or an optional trailing identifier.
 * InfixExpr parses a prefix expression and passes it to BinaryExpr, which adds an operator,
 * optional type arguments and a right operand. PrefixExpr matches an optional unary operator in
 * front of a simple expression. Each method allocates its own cursor from the incoming fragment
 * and uses the same pattern: Save before an attempt, Rollback when it fails, Sync and Commit when
 * it succeeds, SyncParent just before returning a result, and Reset to the root index when an
 * alternative fails as a whole.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Parses an infix expression and then makes at most two attempts at the postfix tail. The
        /// first attempt uses the newline token captured by NewLineAsToken. The second attempt,
        /// taken if the first fails or no newline was found, passes nl as null. Returns null when
        /// the infix expression fails or both attempts fail.
        /// </summary>
        SclPostfixExpr
        PostfixExpr(in Fragment<Token> s, bool allowParamNewLine, bool forLambda, bool hasTail)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                c.c.Save();

                Fragment<Token> __d_0 = c.c.CreateFragment();

                var infixExpr = InfixExpr(__d_0, allowParamNewLine, forLambda, hasTail);

                if ((infixExpr.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    var through_infixExpr = infixExpr;

                    // nl stays null unless NewLineAsToken succeeds.
                    var nl = default(Token);

                    // Bit 0 of state records that the null-newline retry has been used, so the
                    // loop below runs at most twice.
                    uint state = 0;

                    c.c.Save();
                    state &= ~1u;
                    var __label = NewLineAsToken(ref c.c);

                    // When no newline token is found, skipPostfix makes the first pass skip the
                    // call and go straight to the retry, so the null-newline attempt still runs.
                    var skipPostfix = __label.MλIsFail();

                    if (!skipPostfix)
                    {
                        nl = __label;
                    }

                    // Trace for input with no line break: skipPostfix is true, so the first pass
                    // skips the call. Bit 0 is clear, so it gets set, the cursor is restored, nl
                    // stays null, and the second pass calls the overload with nl null.
                    while (true)
                    {
                        if (!skipPostfix)
                        {
                            c.c.Save();

                            Fragment<Token> __d_3 = c.c.CreateFragment();

                            var postfixExpr = PostfixExpr(__d_3, through_infixExpr, nl, forLambda, hasTail);

                            if ((postfixExpr.MλIsFail()))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();

                                c.c.SyncParent();
                                return postfixExpr;
                            }
                        }

                        // On the first failure, Restore returns to the point saved before
                        // NewLineAsToken and nl is cleared, so the retry does not consume the
                        // newline.
                        if ((state & 1u) == 0)
                        {
                            state |= 1u;
                            c.c.Restore();
                            nl = default(Token);
                            skipPostfix = false;
                            continue;
                        }

                        // Reached on the second failure: the rollback pairs with the Save before
                        // NewLineAsToken.
                        c.c.Rollback();
                        break;
                    }
                }

                // Reached when the infix expression failed or both tail attempts failed.
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Tries two alternatives in order. When nl is non-null, it first tries an operator
        /// continuation on the following line through InfixExprWithNewLinePath, wrapped as a
        /// postfix expression with no identifier. Otherwise, or if that attempt fails, it returns
        /// the given infixExpr with an optional trailing identifier.
        /// </summary>
        SclPostfixExpr
        PostfixExpr(in Fragment<Token> s, SclInfixExpr infixExpr, Token nl, bool forLambda, bool hasTail)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                // ContinueIf gates this branch on nl being non-null, so a call with nl null goes
                // straight to the identifier alternative.
                if (((ContinueIf(ref c.c, nl is not null)).MλIsFail() is false))
                {
                    c.c.Save();

                    Fragment<Token> __d_2 = c.c.CreateFragment();

                    var newLinePath = InfixExprWithNewLinePath(__d_2, infixExpr, forLambda, hasTail);

                    if ((newLinePath.MλIsFail()))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        c.c.SyncParent();
                        return CreatePostfixExpr(newLinePath, null);
                    }
                }

                // The branch failed, so the cursor returns to the root before the identifier
                // alternative reuses the fragment.
                c.c.Reset(root);
            }

            // m stays null unless an identifier and the following OptNl both match.
            SclIdent m = default(SclIdent);

            if (s.MλAlloc(ref c))
            {
                c.c.Save();
                // Keeps the earlier value of m so it can be put back if the optional identifier
                // part fails.
                var __tmp = m;
                c.c.Save();

                Fragment<Token> __d_2 = c.c.CreateFragment();

                var ident = Ident(__d_2);

                var matched = false;

                if ((ident.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    m = ident;

                    // The identifier only counts if OptNl also succeeds. Otherwise the cursor is
                    // restored below and m returns to its earlier value.
                    matched = OptNl(ref c.c).MλIsFail() is false;
                }

                if (!matched)
                {
                    c.c.Restore();
                    m = __tmp;
                }

                // This alternative returns even when no identifier matched, as
                // CreatePostfixExpr(infixExpr, null). A call with nl null therefore gives null
                // only when MλAlloc fails.
                c.c.SyncParent();
                return CreatePostfixExpr(infixExpr, m);
            }

            return null;
        }

        /// <summary>
        /// Tries to extend expr with an operator and a right side parsed by InfixExprWithNewLine.
        /// When the operator, the right side or CheckIdentOperator fails, it returns expr itself
        /// rather than null.
        /// </summary>
        SclInfixExpr
        InfixExprWithNewLinePath(in Fragment<Token> s, SclInfixExpr expr, bool forLambda, bool hasTail)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                var op = default(Token);

                c.c.Save();

                Fragment<Token> __d_1 = c.c.CreateFragment();

                var operator_result = Operator(__d_1);

                if ((operator_result.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    op = operator_result;

                    var right = default(SclInfixExpr);

                    c.c.Save();

                    Fragment<Token> __d_3 = c.c.CreateFragment();

                    var infixExprWithNl = InfixExprWithNewLine(__d_3, forLambda, hasTail);

                    if ((infixExprWithNl.MλIsFail()))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        right = infixExprWithNl;

                        // CheckIdentOperator is only consulted after the right side has been
                        // parsed. If it rejects op, control falls through to Reset(root) and the
                        // parsed right side is discarded.
                        if (CheckIdentOperator(op).MλIsFail() is false)
                        {
                            c.c.SyncParent();

                            return CreateBinaryExpression(expr, op, null, right);
                        }
                    }
                }

                c.c.Reset(root);
            }

            // Returns the unchanged left operand, so a caller sees this as a non-null result.
            return expr;
        }

        /// <summary>
        /// Parses a right-nested chain of prefix expressions joined by operators, always building a
        /// binary expression node. PrefixExpr gets allowParamNewLine as false here. For a + b, the
        /// nested call on b finds no operator and yields CreateBinaryExpression(b, null, null,
        /// null), and the outer result is CreateBinaryExpression(a, +, null, that node).
        /// </summary>
        SclInfixExpr
        InfixExprWithNewLine(in Fragment<Token> s, bool forLambda, bool hasTail)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                c.c.Save();

                Fragment<Token> __d_2 = c.c.CreateFragment();

                var prefix = PrefixExpr(__d_2, false, forLambda, hasTail);

                if ((prefix.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    var prefix_through = prefix;

                    var op = default(Token);
                    var right = default(SclInfixExpr);

                    c.c.Save();

                    // Snapshot of right and op, both still default, put back if the optional
                    // operator part fails.
                    var session = (right, op);

                    var matched = false;

                    c.c.Save();

                    Fragment<Token> __d_4 = c.c.CreateFragment();

                    var operator_result = Operator(__d_4);

                    if ((operator_result.MλIsFail()))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        op = operator_result;

                        c.c.Save();

                        Fragment<Token> __d_6 = c.c.CreateFragment();

                        var infixExprWithNl = InfixExprWithNewLine(__d_6, forLambda, hasTail);

                        if ((infixExprWithNl.MλIsFail()))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            right = infixExprWithNl;

                            // The pair only counts when CheckIdentOperator accepts the operator;
                            // otherwise it is undone below.
                            matched = CheckIdentOperator(op).MλIsFail() is false;
                        }
                    }

                    // After this restore, op and right are null, so a lone prefix expression comes
                    // back as CreateBinaryExpression(prefix, null, null, null).
                    if (!matched)
                    {
                        c.c.Restore();
                        right = session.right;
                        op = session.op;
                    }

                    c.c.SyncParent();

                    return CreateBinaryExpression(prefix_through, op, null, right);
                }

                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Shorter overload used for right operands: it fixes forLambda to false and hasTail to
        /// true.
        /// </summary>
        SclInfixExpr
        InfixExpr(in Fragment<Token> s, bool allowParamNewLine)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                c.c.Save();

                Fragment<Token> __d_1 = c.c.CreateFragment();

                var infixExpr = InfixExpr(__d_1, allowParamNewLine, false, true);

                if ((infixExpr.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return infixExpr;
                }

                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Parses a prefix expression and hands it to BinaryExpr together with this method's own
        /// cursor by reference. BinaryExpr runs CheckNoNewLine on that cursor before looking for an
        /// operator.
        /// </summary>
        SclInfixExpr
        InfixExpr(in Fragment<Token> s, bool allowParamNewLine, bool forLambda, bool hasTail)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                c.c.Save();

                Fragment<Token> __d_1 = c.c.CreateFragment();

                var prefix1 = PrefixExpr(__d_1, allowParamNewLine, forLambda, hasTail);

                if ((prefix1.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    var prefix1_through = prefix1;

                    c.c.Save();

                    Fragment<Token> __d_3 = c.c.CreateFragment();

                    var infixExpr = BinaryExpr(__d_3, allowParamNewLine, prefix1_through, ref c.c);

                    if ((infixExpr.MλIsFail()))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        c.c.SyncParent();
                        return infixExpr;
                    }
                }

                // Reached when PrefixExpr failed or BinaryExpr's result counted as a failure.
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Adds an operator, optional type arguments and a right operand to expr. The right operand
        /// is parsed by the two-argument InfixExpr, so the tree nests to the right. For a + b * c
        /// the result is CreateBinaryExpression(a, +, null, x), where x is the node for b * c.
        /// Returns expr unchanged when nothing follows.
        /// </summary>
        SclInfixExpr
        BinaryExpr(in Fragment<Token> s, bool allowParamNewLine, SclPrefixExpr expr, ref Cursor<Token> cursor)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                var op = default(Token);
                var typeArgs = default(SclTypeArgs);

                uint state = 0;

                // The line-break check runs on the caller's cursor, not the one allocated here,
                // and depends on allowParamNewLine.
                if (CheckNoNewLine(ref cursor, allowParamNewLine).MλIsFail() is false)
                {
                    c.c.Save();

                    Fragment<Token> __d_6 = c.c.CreateFragment();

                    var opType = Operator(__d_6);

                    if ((opType.MλIsFail()))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        op = opType;

                        c.c.Save();
                        // Bit 0 of state marks that the retry without type arguments has been
                        // taken, limiting the loop to two passes.
                        state &= ~1u;
                        var previousTypeArgs = typeArgs;

                        c.c.Save();

                        Fragment<Token> __d_8 = c.c.CreateFragment();

                        var args = TypeArgs(__d_8);

                        // When TypeArgs fails, skipRight makes the first pass skip to the retry,
                        // so the right operand is still parsed without type arguments.
                        var skipRight = args.MλIsFail();

                        if (skipRight)
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            typeArgs = args;
                        }

                        while (true)
                        {
                            if (!skipRight)
                            {
                                c.c.Save();

                                Fragment<Token> __d_10 = c.c.CreateFragment();

                                var right = InfixExpr(__d_10, allowParamNewLine);

                                if ((right.MλIsFail()))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();

                                    c.c.SyncParent();
                                    return CreateBinaryExpression(expr, op, typeArgs, right);
                                }
                            }

                            // First failure: the cursor goes back to before TypeArgs and typeArgs
                            // to its earlier null value. The retry then parses the right operand
                            // starting at the tokens that had been read as type arguments.
                            if ((state & 1u) == 0)
                            {
                                state |= 1u;
                                c.c.Restore();
                                typeArgs = previousTypeArgs;
                                skipRight = false;
                                continue;
                            }

                            // Second failure: undo the operator attempt and return expr through
                            // the reset below.
                            c.c.Rollback();
                            break;
                        }
                    }
                }

                c.c.Reset(root);
            }

            return expr;
        }

        /// <summary>
        /// Shorter overload that fixes allowParamNewLine and forLambda to false and hasTail to
        /// true.
        /// </summary>
        SclPrefixExpr
        PrefixExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                c.c.Save();

                Fragment<Token> __d_1 = c.c.CreateFragment();

                var prefix = PrefixExpr(__d_1, false, false, true);

                if ((prefix.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return prefix;
                }

                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Tries a unary operator followed by SimpleExpr, then falls back to SimpleExpr alone with
        /// a null operator. For -x, op is the minus token and the result is CreatePrefixExpr(x, -).
        /// For a bare x, no operator matches and the fallback path parses it.
        /// </summary>
        SclPrefixExpr
        PrefixExpr(in Fragment<Token> s, bool allowParamNewLine, bool forLambda, bool hasTail)
        {
            CursorForFragment<Token> c = default;

            if (s.MλAlloc(ref c))
            {
                var root = c.c.RootIndex;

                var op = default(Token);

                c.c.Save();

                // MoveNext reads the first token so it can be compared with each prefix operator;
                // if there is no token, the operator path is skipped.
                if (c.c.MoveNext())
                {
                    var previousOp = op;

                    // Checked in this order: minus, plus, tilde, exclamation.
                    var prefixOperators = new[] { Tokens._MINUS, Tokens._PLUS, Tokens._TILDE, Tokens._EXCLAMATION };

                    foreach (var prefixOperator in prefixOperators)
                    {
                        var value = c.c.Value;

                        // A token that is null or does not match this operator is reported as a
                        // failed match, and the loop moves on to the next operator.
                        if (value is null || !value.MλMatch<RObjectType>(prefixOperator, this, default(RObjectType)))
                        {
                            this.MλFailed(value);
                            continue;
                        }

                        this.MλMatched(value);
                        op = c.c.Value;

                        c.c.Save();

                        Fragment<Token> __d_2 = c.c.CreateFragment();

                        var simpleExpr = SimpleExpr(__d_2, -1, allowParamNewLine, forLambda, hasTail);

                        if ((simpleExpr.MλIsFail()))
                        {
                            // SimpleExpr failed after the operator, so its attempt is undone and
                            // the cursor restored before the loop moves on to the remaining
                            // operators.
                            c.c.Rollback();
                            c.c.Restore();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            c.c.SyncParent();
                            return CreatePrefixExpr(simpleExpr, op);
                        }
                    }

                    // No operator path succeeded, so op goes back to null for the plain path.
                    op = previousOp;
                }

                // Rewinds to the point saved before MoveNext, so SimpleExpr starts at the first
                // token.
                c.c.Restore();

                c.c.Save();

                Fragment<Token> __d_3 = c.c.CreateFragment();

                var plainExpr = SimpleExpr(__d_3, -1, allowParamNewLine, forLambda, hasTail);

                if ((plainExpr.MλIsFail()))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return CreatePrefixExpr(plainExpr, op);
                }

                // Both the operator path and the plain path failed.
                c.c.Rollback();
                c.c.Reset(root);
            }

            return null;
        }
    }
}
