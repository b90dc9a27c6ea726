/*
 * Parses the suffixes that may follow an already parsed expression `left` in this Oracle dialect,
 * extending the ANSI SQL parser it derives from. PostfixExpression tries its alternatives in a
 * fixed order and returns the node from the first one that matches. Those alternatives are
 * exponentiation, collection EXISTS, a dotted call on an invocation target, collection
 * COUNT/FIRST/LAST/LIMIT/NEXT/PRIOR, plain member access, IS JSON and IS type. If none matches, it
 * falls back to the base implementation. Each attempt allocates a cursor over the incoming
 * fragment and records its root index. Sub-rules get their own fragment, and the cursor is reset
 * to the root before the next alternative is tried.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using static Miberia.AnsiSql.Parser.Tokens;
    
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.Parser;
    using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using System.Collections.Immutable;

    
    public partial class OraParser : SqlParser
    {
    #line hidden
        /// <summary>
        /// Parses the collection method suffixes `. COUNT|FIRST|LAST|LIMIT [ ( Expression ) ]` and
        /// `. NEXT|PRIOR ( Expression )`, attaching them to collectionExpr. Returns the node built
        /// from the first alternative that matches, or null with the cursor reset to its root. For
        /// example, `.COUNT ;` yields a node whose lpar, expression and rpar are null. `.LIMIT ( n
        /// )` fills all three.
        /// </summary>
        protected virtual OraPlCollectionNumericSubExpr PlCollectionNumericSubExprPostfix(SqlExpr collectionExpr, in Fragment<Token> s)
        {
            // A single cursor is reused by both alternatives. `_fragmentRoot` keeps the index that
            // Reset returns to when an alternative fails.
            CursorForFragment<Token> _c = default(CursorForFragment<Token>);
            int _fragmentRoot = 0;
            // Shared by both alternatives. The second alternative only sets it to true, so if the
            // first alternative leaves it false, the second starts clean.
            bool succeeded = false;
            
            Token first_token = null;
            Token x_token = null;
            Token lpar = null;
            SqlExpr intgExpr = null;
            SqlExpr intgExpr_ = null;
            Token rpar = null;
            (Token rpar, SqlExpr expr, Token lpar) rr_option22 = default;

            // First alternative: the dot, then one of four keywords, then an optional
            // parenthesised expression.
            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;

                // '.' COUNT | FIRST | LAST | LIMIT [ '(' Expression ')' ]
                bool dotMatched = false;
                // If there is no token at all, dotMatched stays false and the alternative fails
                // without reporting a mismatch.
                if (_c.c.MoveNext())
                {
                    dotMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_DOT, this, default(RObjectType));
                    if (dotMatched)
                        this.MλMatched(_c.c.Value);
                    else
                        this.MλFailed(_c.c.Value);
                }

                if (dotMatched)
                {
                    first_token = _c.c.Value;
                    if (_c.c.MoveNext())
                    {
                        // Marks the keyword position before the keyword loop runs. The Rollback in
                        // the no-keyword branch below is paired with this Save.
                        _c.c.Save();
                        bool keywordMatched = false;
                        // Keywords are tried in this order, and the loop stops at the first match.
                        // Every keyword that fails to match is reported through MλFailed on the
                        // same token before the next one is tried.
                        foreach (var keyword in new[] { _COUNT, _FIRST, _LAST, _LIMIT })
                        {
                            keywordMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(keyword, this, default(RObjectType));
                            if (keywordMatched)
                            {
                                this.MλMatched(_c.c.Value);
                                break;
                            }
                            this.MλFailed(_c.c.Value);
                        }

                        if (keywordMatched)
                        {
                            x_token = _c.c.Value;
                            _c.c.Save();
                            // End of input directly after the keyword is a complete match with no
                            // parenthesised part, so `.FIRST` at the end of the fragment succeeds.
                            if (!_c.c.MoveNext())
                            {
                                succeeded = true;
                            }
                            else
                            {
                                // Records the empty values of the optional part, so a failed
                                // attempt at `( Expression )` can put lpar, the expression and
                                // rpar back to null.
                                rr_option22 = (rpar, intgExpr_, lpar);
                                bool lparMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_LPAR, this, default(RObjectType));
                                if (!lparMatched)
                                {
                                    this.MλFailed(_c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(_c.c.Value);
                                    lpar = _c.c.Value;
                                    _c.c.Save();
                                    // The inner Expression parse works on its own fragment. On
                                    // success, Sync and Commit bring its progress into this
                                    // cursor; on failure, Rollback discards it.
                                    var fragment = _c.c.CreateFragment();
                                    intgExpr = Expression(fragment);
                                    if (MatcherOps.MλIsFail<SqlExpr>(intgExpr))
                                    {
                                        _c.c.Rollback();
                                    }
                                    else
                                    {
                                        _c.c.Sync();
                                        _c.c.Commit();
                                        intgExpr_ = intgExpr;
                                        // A missing closing parenthesis, or a token that is not
                                        // `)`, leaves succeeded false. The code below then drops
                                        // the whole parenthesised part instead of failing the
                                        // alternative. For example, `.COUNT ( x ;` parses only as
                                        // `.COUNT`.
                                        if (_c.c.MoveNext())
                                        {
                                            bool rparMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_RPAR, this, default(RObjectType));
                                            if (!rparMatched)
                                            {
                                                this.MλFailed(_c.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(_c.c.Value);
                                                rpar = _c.c.Value;
                                                succeeded = true;
                                            }
                                        }
                                    }
                                }

                                // Reached whenever the keyword matched, so the first alternative
                                // always ends as succeeded here, with or without the parentheses.
                                if (!succeeded)
                                {
                                    // the parenthesized part is optional
                                    _c.c.Restore();
                                    rpar = rr_option22.rpar;
                                    intgExpr_ = rr_option22.expr;
                                    lpar = rr_option22.lpar;
                                    succeeded = true;
                                }
                            }
                        }
                        else
                        {
                            // None of the four keywords matched, so the keyword position saved
                            // above is rolled back and the first alternative fails.
                            _c.c.Rollback();
                        }
                    }
                }
            }
            else
            {
                // When the fragment cannot be allocated, the optional-part snapshot is restored
                // and this alternative is treated as failed.
                _c.c.Restore();
                rpar = rr_option22.rpar;
                intgExpr_ = rr_option22.expr;
                lpar = rr_option22.lpar;
                succeeded = false;
            }

            // SyncParent passes this cursor's progress back to the caller's fragment before the
            // node is built. It is called only on the success paths.
            if (succeeded)
            {
                _c.c.SyncParent();
                return CreatePlCollectionNumericSubExpr(collectionExpr, first_token, x_token, lpar, intgExpr_, rpar);
            }

            // if all failed, reset to root
            _c.c.Reset(_fragmentRoot);
            
            // '.' NEXT | PRIOR '(' Expression ')'
            Token dot = null;
            // Holds the NEXT or PRIOR token. Both keywords produce the same node through
            // CreatePlCollectionNumericSubExpr.
            Token next_token = null;
            Token lpar_2 = null;
            SqlExpr intgExpr_2 = null;
            SqlExpr intgExpr__2 = null;
            Token rpar_2 = null;
            // Becomes true only when a token after the dot was examined for NEXT, or when
            // allocation failed. If it stays false, the second alternative is skipped entirely.
            bool keywordsTried = false;
            bool nextKeywordMatched = false;

            // Second alternative: the dot, then NEXT or PRIOR, then a required parenthesised
            // expression.
            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;

                bool dotMatched = false;
                if (_c.c.MoveNext())
                {
                    dotMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_DOT, this, default(RObjectType));
                    if (dotMatched)
                        this.MλMatched(_c.c.Value);
                    else
                        this.MλFailed(_c.c.Value);
                }

                if (dotMatched)
                {
                    dot = _c.c.Value;
                    if (_c.c.MoveNext())
                    {
                        // Saves the position of the keyword token. The Restore after a failed
                        // parenthesised part returns here so PRIOR can be tested on the same
                        // token.
                        _c.c.Save();
                        nextKeywordMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_NEXT, this, default(RObjectType));
                        if (nextKeywordMatched)
                            this.MλMatched(_c.c.Value);
                        else
                            this.MλFailed(_c.c.Value);
                        keywordsTried = true;
                    }
                }
            }
            else
            {
                _c.c.Restore();
                keywordsTried = true;
            }

            if (keywordsTried)
            {
                bool priorTried = false;
                // The loop runs at most twice: first with the NEXT result, then with the PRIOR
                // result. For `.PRIOR ( i )`, NEXT fails on the first pass, PRIOR matches, and the
                // second pass parses `( i )` and breaks out with succeeded set.
                while (true)
                {
                    // A keyword matched, so `( Expression )` is required here. Unlike in the first
                    // alternative, any shortfall in the parentheses makes this keyword's attempt
                    // fail.
                    if (nextKeywordMatched)
                    {
                        next_token = _c.c.Value;
                        if (_c.c.MoveNext())
                        {
                            bool lparMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_LPAR, this, default(RObjectType));
                            if (!lparMatched)
                            {
                                this.MλFailed(_c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(_c.c.Value);
                                lpar_2 = _c.c.Value;
                                _c.c.Save();
                                var fragment = _c.c.CreateFragment();
                                intgExpr_2 = Expression(fragment);
                                if (MatcherOps.MλIsFail<SqlExpr>(intgExpr_2))
                                {
                                    _c.c.Rollback();
                                }
                                else
                                {
                                    _c.c.Sync();
                                    _c.c.Commit();
                                    intgExpr__2 = intgExpr_2;
                                    if (_c.c.MoveNext())
                                    {
                                        bool rparMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_RPAR, this, default(RObjectType));
                                        if (!rparMatched)
                                        {
                                            this.MλFailed(_c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(_c.c.Value);
                                            rpar_2 = _c.c.Value;
                                            succeeded = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // The parenthesised part was incomplete, so the cursor returns to the
                        // saved keyword position before PRIOR is tried or the loop ends.
                        _c.c.Restore();
                    }

                    // PRIOR has already been tried, so there is no further option and the loop
                    // ends with succeeded still false.
                    if (priorTried)
                        break;

                    // switch to next option
                    priorTried = true;
                    // PRIOR is tested against the current token, which is the keyword position
                    // that NEXT was tested on.
                    nextKeywordMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_PRIOR, this, default(RObjectType));
                    if (!nextKeywordMatched)
                    {
                        this.MλFailed(_c.c.Value);
                        break;
                    }
                    this.MλMatched(_c.c.Value);
                }

                // Undoes the keyword Save when neither NEXT nor PRIOR led to a full match.
                if (!succeeded)
                    _c.c.Rollback();
            }

            if (succeeded)
            {
                _c.c.SyncParent();
                return CreatePlCollectionNumericSubExpr(collectionExpr, dot, next_token, lpar_2, intgExpr__2, rpar_2);
            }

            // if all failed, reset to root
            _c.c.Reset(_fragmentRoot);
            // Both alternatives failed. Callers such as PostfixExpression test this result with
            // MλIsFail before using it.
            return null;
        }

        /// <summary>
        /// Parses `Name % ROWCOUNT`, for example `c1%ROWCOUNT`, into a named cursor attribute node.
        /// Returns null after resetting the cursor if any of the three parts fails to match.
        /// </summary>
        protected virtual OraPlNamedCursorPercentNumeric PlNamedCursorPercentNumeric(in Fragment<Token> s)
        {
            CursorForFragment<Token> _c = default(CursorForFragment<Token>);
            int _fragmentRoot = 0;
            
            SqlName sqlName = null;
            SqlName sqlName_ = null;
            Token token = null;
            Token token2 = null;
            
            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;

                // Name '%' ROWCOUNT
                _c.c.Save();
                var fragment = _c.c.CreateFragment();
                // The name is parsed by the Name rule on a sub-fragment, so a qualified or
                // otherwise multi-token name can come before the `%`.
                sqlName = Name(fragment);
                if (MatcherOps.MλIsFail<SqlName>(sqlName))
                {
                    _c.c.Rollback();
                }
                else
                {
                    _c.c.Sync();
                    _c.c.Commit();
                    sqlName_ = sqlName;
                    if (_c.c.MoveNext())
                    {
                        // The `%` must follow the name directly. Any other token ends the rule
                        // without trying anything else.
                        bool percentMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_PERC, this, default(RObjectType));
                        if (!percentMatched)
                        {
                            this.MλFailed(_c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(_c.c.Value);
                            token = _c.c.Value;
                            if (_c.c.MoveNext())
                            {
                                // Only ROWCOUNT is accepted after `%`, so `c1%FOUND` does not
                                // match here.
                                bool rowCountMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(Tokens._ROWCOUNT, this, default(RObjectType));
                                if (!rowCountMatched)
                                {
                                    this.MλFailed(_c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(_c.c.Value);
                                    token2 = _c.c.Value;
                                    // Progress is passed to the parent only once all three parts
                                    // have matched. Every failure path falls through to the Reset
                                    // below.
                                    _c.c.SyncParent();
                                    return CreateOraPlNamedCursorPercentNumeric(sqlName_, token, token2);
                                }
                            }
                        }
                    }
                }
            }

            // if all failed, reset to root
            _c.c.Reset(_fragmentRoot);
            return null;
        }

        /// <summary>
        /// Extends the base postfix rule with Oracle forms. The order of the attempts matters,
        /// because several of them begin with a dot. The dotted call on an invocation target and
        /// the collection numeric methods are both tried before the generic `. Ident` member
        /// access. A dot followed by one of those forms is therefore read as that form whenever
        /// both could match.
        /// </summary>
        protected override SqlExpr PostfixExpression(SqlExpr left, in Fragment<Token> s)
        {
            CursorForFragment<Token> _c = default(CursorForFragment<Token>);
            int _fragmentRoot = 0;

            // '**' UnaryExpression
            Token item = null;
            SqlExpr expr = null;
            SqlExpr ident = null;

            // `** UnaryExpression` binds left to a unary operand, so `a ** -b` builds an
            // exponentiation with `-b` as the exponent.
            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;
                if (_c.c.MoveNext())
                {
                    bool exponentMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(Tokens._EXPONENT, this, default(RObjectType));
                    if (!exponentMatched)
                    {
                        this.MλFailed(_c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_c.c.Value);
                        item = _c.c.Value;
                        _c.c.Save();
                        var fragment = _c.c.CreateFragment();
                        // The exponent is parsed by UnaryExpression rather than by a full
                        // expression, so only one unary operand is taken after `**`.
                        expr = UnaryExpression(fragment);
                        if (MatcherOps.MλIsFail<SqlExpr>(expr))
                        {
                            _c.c.Rollback();
                        }
                        else
                        {
                            _c.c.Sync();
                            _c.c.Commit();
                            ident = expr;
                            _c.c.SyncParent();
                            // Returns immediately, so none of the later alternatives are tried
                            // once `**` matches.
                            return CreateExponentiateExpression(left, item, ident);
                        }
                    }
                }
            }

            // if all failed, reset to root
            _c.c.Reset(_fragmentRoot);

            OraPlCollectionExists ple = null;
            OraPlCollectionExists pleResult = null;

            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;
                _c.c.Save();
                var fragment = _c.c.CreateFragment();
                ple = PlCollectionExists(left, fragment);
                if (MatcherOps.MλIsFail<OraPlCollectionExists>(ple))
                {
                    _c.c.Rollback();
                }
                else
                {
                    _c.c.Sync();
                    _c.c.Commit();
                    pleResult = ple;
                    _c.c.SyncParent();
                    return pleResult;
                }
            }

            _c.c.Reset(_fragmentRoot);

            // '.' Name [ ArgumentList ] on an invocation target
            OraGeneralizedInvocationTarget oldFunctionInvocation = null;
            Token dot_2 = null;
            SqlName subroutineName = null;
            SqlName subroutineName_ = null;
            SqlArgumentList arguments = null;
            SqlArgumentList arguments_ = null;
            SqlArgumentList argumentsBackup = arguments_;

            // The dotted-call alternative applies only when left is already an
            // OraGeneralizedInvocationTarget. For any other left expression it is skipped, and a
            // `.name` suffix is left to the later alternatives.
            if (left is OraGeneralizedInvocationTarget old)
            {
                oldFunctionInvocation = old;
                bool headFailed = true;
                // headFailed stays true until both the dot and the name have matched.
                // argumentsParsed records whether the optional argument list was found.
                bool argumentsParsed = false;

                if (s.MλAlloc(ref _c))
                {
                    _fragmentRoot = _c.c.RootIndex;
                    headFailed = true;
                    if (_c.c.MoveNext())
                    {
                        bool dotMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_DOT, this, default(RObjectType));
                        if (!dotMatched)
                        {
                            this.MλFailed(_c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(_c.c.Value);
                            dot_2 = _c.c.Value;
                            _c.c.Save();
                            var fragment = _c.c.CreateFragment();
                            subroutineName = Name(fragment);
                            if (MatcherOps.MλIsFail<SqlName>(subroutineName))
                            {
                                _c.c.Rollback();
                            }
                            else
                            {
                                _c.c.Sync();
                                _c.c.Commit();
                                subroutineName_ = subroutineName;
                                headFailed = false;

                                // Two positions are saved here. The inner one is used by the
                                // Rollback or Commit of the ArgumentList attempt, and the outer
                                // one is what the Restore below returns to when no argument list
                                // follows.
                                _c.c.Save();
                                argumentsBackup = arguments_;
                                _c.c.Save();
                                fragment = _c.c.CreateFragment();
                                arguments = ArgumentList(fragment);
                                if (MatcherOps.MλIsFail<SqlArgumentList>(arguments))
                                {
                                    _c.c.Rollback();
                                }
                                else
                                {
                                    _c.c.Sync();
                                    _c.c.Commit();
                                    arguments_ = arguments;
                                    argumentsParsed = true;
                                }
                            }
                        }
                    }
                }

                // Once the dot and the name have matched, the invocation succeeds whether or not
                // an argument list followed. For example, `pkg.proc.sub` without parentheses
                // passes null arguments to CreateDirectInvocation.
                if (!headFailed)
                {
                    if (!argumentsParsed)
                    {
                        // the argument list is optional
                        _c.c.Restore();
                        arguments_ = argumentsBackup;
                    }
                    _c.c.SyncParent();
                    return CreateDirectInvocation(oldFunctionInvocation, dot_2, subroutineName_, arguments_);
                }

                // Resets only when the dot or the name failed, before the collection method
                // alternatives run on the same left operand.
                _c.c.Reset(_fragmentRoot);
            }

            OraPlCollectionNumericSubExpr sep = null;
            OraPlCollectionNumericSubExpr sep_ = null;

            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;
                _c.c.Save();
                var fragment = _c.c.CreateFragment();
                // Hands left to the COUNT/FIRST/LAST/LIMIT/NEXT/PRIOR rule, which returns null
                // when none of its forms match.
                sep = PlCollectionNumericSubExprPostfix(left, fragment);
                if (MatcherOps.MλIsFail<OraPlCollectionNumericSubExpr>(sep))
                {
                    _c.c.Rollback();
                }
                else
                {
                    _c.c.Sync();
                    _c.c.Commit();
                    sep_ = sep;
                    _c.c.SyncParent();
                    return sep_;
                }
            }

            _c.c.Reset(_fragmentRoot);

            // '.' Ident
            Token dot_6 = null;
            Token member = null;

            // Generic member access: a dot followed by one identifier token. This is checked only
            // after the more specific dotted forms above have failed.
            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;
                if (_c.c.MoveNext())
                {
                    bool dotMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_DOT, this, default(RObjectType));
                    if (!dotMatched)
                    {
                        this.MλFailed(_c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_c.c.Value);
                        dot_6 = _c.c.Value;
                        if (_c.c.MoveNext())
                        {
                            // Only an identifier token is accepted after the dot, so a dot
                            // followed by anything else falls through to IS JSON and the later
                            // checks.
                            bool identMatched = !(_c.c.Value is null) && _c.c.Value.MλMatch<RObjectType>(_IDENT, this, default(RObjectType));
                            if (!identMatched)
                            {
                                this.MλFailed(_c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(_c.c.Value);
                                member = _c.c.Value;
                                _c.c.SyncParent();
                                return CreateMemberAccess(left, dot_6, member);
                            }
                        }
                    }
                }
            }

            _c.c.Reset(_fragmentRoot);

            OraIsJsonExpr ij0 = null;
            OraIsJsonExpr ij0_ = null;

            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;
                _c.c.Save();
                var fragment = _c.c.CreateFragment();
                // The IS JSON test is tried before the general IS type test, so `x IS JSON` is
                // handled by IsJsonExpr whenever that rule accepts it.
                ij0 = IsJsonExpr(left, fragment);
                if (MatcherOps.MλIsFail<OraIsJsonExpr>(ij0))
                {
                    _c.c.Rollback();
                }
                else
                {
                    _c.c.Sync();
                    _c.c.Commit();
                    ij0_ = ij0;
                    _c.c.SyncParent();
                    return ij0_;
                }
            }

            _c.c.Reset(_fragmentRoot);

            SqlExpr expColumnCast = null;
            SqlExpr expColumnCast_ = null;

            if (s.MλAlloc(ref _c))
            {
                _fragmentRoot = _c.c.RootIndex;
                _c.c.Save();
                var fragment = _c.c.CreateFragment();
                // IsType receives left as its operand and yields an SqlExpr. A non-failing result
                // is returned as the postfix expression.
                expColumnCast = IsType(left, fragment);
                if (MatcherOps.MλIsFail<SqlExpr>(expColumnCast))
                {
                    _c.c.Rollback();
                }
                else
                {
                    _c.c.Sync();
                    _c.c.Commit();
                    expColumnCast_ = expColumnCast;
                    _c.c.SyncParent();
                    return expColumnCast_;
                }
            }

            // if all failed, reset to root
            _c.c.Reset(_fragmentRoot);
            // None of the Oracle-specific suffixes matched, so the base SqlParser rule is tried
            // with the same left operand and the original fragment.
            return base.PostfixExpression(left, s);
        }
    #line default
    }
}
