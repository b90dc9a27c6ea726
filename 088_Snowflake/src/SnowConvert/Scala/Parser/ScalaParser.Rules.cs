// Added: the rule methods of ScalaParser that the other rules call but the first commit does not hold
// (Guard, IdAt, Patterns, PatternsComma, SimplePatternStableId, SimplePatternStableIdPatterns, AssignExpr1,
// SemiAsTokenOrTmplStatRecovery); written from their callers, the Create* helpers that build their nodes
// and the Scala grammar, in the form of the rules around them.
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Guard ::= 'if' PostfixExpr. Both parts are required; on a failure the cursor goes back to
        /// the start and null is returned.
        /// </summary>
        private SclGuard Guard(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            Token t = null;
            SclPostfixExpr x = null, @as = null;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(Tokens._IF_, this))
                    {
                        this.MλFailed(c.c.Value);
                        goto L_γ0;
                    }
                    this.MλMatched(c.c.Value);
                    t = c.c.Value;
                    c.c.Save();
                    var rule = c.c.CreateFragment();
                    x = this.PostfixExpr(in rule);
                    if (x.MλIsFail())
                    {
                        c.c.Rollback();
                        goto L_γ0;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    @as = x;
                    c.c.SyncParent();
                    return this.CreateGuard(t, @as);
                }
            }
        L_γ0:
            c.c.Reset(m);
            return null;
        }

        /// <summary>
        /// IdAt ::= id '@', the binder before a sequence wildcard ("rest @ _*").
        /// </summary>
        private SclIdAt IdAt(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclIdent p = null, t = null;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                var rule = c.c.CreateFragment();
                p = this.Ident(rule);
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                    goto L_γ0;
                }
                c.c.Sync();
                c.c.Commit();
                t = p;
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(Tokens._AT, this))
                    {
                        this.MλFailed(c.c.Value);
                        goto L_γ0;
                    }
                    this.MλMatched(c.c.Value);
                    var at = c.c.Value;
                    c.c.SyncParent();
                    return this.CreateIdAt(t, at);
                }
            }
        L_γ0:
            c.c.Reset(m);
            return null;
        }

        /// <summary>
        /// Patterns ::= '_' '*' | Pattern [',' Patterns]. The wildcard form is tried first, since a
        /// Pattern would take the '_' alone. A comma not followed by patterns is left unconsumed.
        /// </summary>
        private SclPatterns Patterns(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            Token t = null;
            SclPattern x = null, @as = null;
            SclPatterns at = null;
            SclCommaPatterns @by = null;
            if (!s.MλAlloc(ref c))
            {
                goto L_γ1;
            }
            m = c.c.RootIndex;
            if (c.c.MoveNext() && c.c.Value.MλMatch(Tokens._UNDERSCORE, this))
            {
                this.MλMatched(c.c.Value);
                t = c.c.Value;
                if (c.c.MoveNext() && c.c.Value.MλMatch(Tokens._ASTERISK, this))
                {
                    this.MλMatched(c.c.Value);
                    c.c.SyncParent();
                    return this.CreatePatternsWildcard(t, c.c.Value);
                }
            }
            if (c.c.Value != null)
            {
                this.MλFailed(c.c.Value);
            }
            c.c.Reset(m);
            c.c.Save();
            var rule = c.c.CreateFragment();
            x = this.Pattern(in rule, false);
            if (x.MλIsFail())
            {
                c.c.Rollback();
                goto L_γ1;
            }
            c.c.Sync();
            c.c.Commit();
            @as = x;
            int afterPattern = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!c.c.Value.MλMatch(Tokens._COMMA, this))
                {
                    this.MλFailed(c.c.Value);
                    goto L_γ0;
                }
                this.MλMatched(c.c.Value);
                t = c.c.Value;
                c.c.Save();
                rule = c.c.CreateFragment();
                at = this.Patterns(in rule);
                if (at.MλIsFail())
                {
                    c.c.Rollback();
                    goto L_γ0;
                }
                c.c.Sync();
                c.c.Commit();
                @by = this.CreateCommaPatterns(t, at);
                c.c.SyncParent();
                return this.CreatePatternsPattern(@as, @by);
            }
        // The optional ", Patterns" part is absent: the list ends after the pattern.
        L_γ0:
            c.c.Reset(afterPattern);
            c.c.SyncParent();
            return this.CreatePatternsPattern(@as, null);
        L_γ1:
            c.c.Reset(m);
            return null;
        }

        /// <summary>
        /// PatternsComma ::= Patterns ',' before "[IdAt] '_' '*'": the patterns are taken as long as a
        /// comma follows each, so "(a, b, rest @ _*)" leaves "rest @ _*" to the wildcard part.
        /// </summary>
        private SclPatternsComma PatternsComma(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            var patterns = new List<SclPattern>();
            var commas = new List<Token>();
            if (!s.MλAlloc(ref c))
            {
                goto L_γ0;
            }
            m = c.c.RootIndex;
            while (true)
            {
                int before = c.c.RootIndex;
                c.c.Save();
                var rule = c.c.CreateFragment();
                var x = this.Pattern(in rule, false);
                if (x.MλIsFail())
                {
                    c.c.Rollback();
                    c.c.Reset(before);
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                if (!c.c.MoveNext() || !c.c.Value.MλMatch(Tokens._COMMA, this))
                {
                    if (c.c.Value != null)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    c.c.Reset(before);
                    break;
                }
                this.MλMatched(c.c.Value);
                patterns.Add(x);
                commas.Add(c.c.Value);
            }
            if (patterns.Count == 0)
            {
                goto L_γ0;
            }
            // Built from the right: each pattern holds the comma after it and the patterns after that.
            SclPatterns tail = this.CreatePatternsPattern(patterns[patterns.Count - 1], null);
            for (int i = patterns.Count - 2; i >= 0; i--)
            {
                tail = this.CreatePatternsPattern(patterns[i], this.CreateCommaPatterns(commas[i], tail));
            }
            c.c.SyncParent();
            return this.CreatePatternsComma(tail, commas[commas.Count - 1]);
        L_γ0:
            c.c.Reset(m);
            return null;
        }

        /// <summary>
        /// SimplePattern ::= StableId, a constant or extractor named by a path.
        /// </summary>
        private SclSimplePatternStableId SimplePatternStableId(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclStableId p = null, t = null;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                var rule = c.c.CreateFragment();
                p = this.StableId(rule);
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    c.c.SyncParent();
                    return this.CreateSimplePatternStableId(t);
                }
            }
            c.c.Reset(m);
            return null;
        }

        /// <summary>
        /// SimplePattern ::= StableId '(' [Patterns] ')', an extractor pattern such as "Some(x)".
        /// </summary>
        private SclSimplePatternStableIdPatterns SimplePatternStableIdPatterns(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclStableId t = null;
            Token x = null;
            SclPatterns @as = null, at = null;
            if (!s.MλAlloc(ref c))
            {
                goto L_γ0;
            }
            m = c.c.RootIndex;
            c.c.Save();
            var rule = c.c.CreateFragment();
            t = this.StableId(rule);
            if (t.MλIsFail())
            {
                c.c.Rollback();
                goto L_γ0;
            }
            c.c.Sync();
            c.c.Commit();
            if (!c.c.MoveNext())
            {
                goto L_γ0;
            }
            if (!c.c.Value.MλMatch(Tokens._LPAR, this))
            {
                this.MλFailed(c.c.Value);
                goto L_γ0;
            }
            this.MλMatched(c.c.Value);
            x = c.c.Value;
            c.c.Save();
            rule = c.c.CreateFragment();
            @as = this.Patterns(rule);
            if (@as.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                at = @as;
            }
            if (c.c.MoveNext())
            {
                if (!c.c.Value.MλMatch(Tokens._RPAR, this))
                {
                    this.MλFailed(c.c.Value);
                    goto L_γ0;
                }
                this.MλMatched(c.c.Value);
                c.c.SyncParent();
                return this.CreateSimplePatternStableIdPatterns(t, x, at, c.c.Value);
            }
        L_γ0:
            c.c.Reset(m);
            return null;
        }

        /// <summary>
        /// The assignment forms of Expr1 that start with a simple expression: "SimpleExpr '.' id = Expr"
        /// and "SimpleExpr1 ArgumentExprs = Expr" (a.b = e, a(i) = e); the target's last argument list,
        /// the '=' and the value are taken by ArgAssignExpr1Remaining.
        /// </summary>
        private SclExpr1 AssignExpr1(in Fragment<Token> s, bool forLambda)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclSimpleExprBase p = null, t = null;
            SclExpr1 x = null;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                var rule = c.c.CreateFragment();
                p = this.SimpleExpr(in rule, -1, false, forLambda, true);
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                    goto L_γ0;
                }
                c.c.Sync();
                c.c.Commit();
                t = p;
                c.c.Save();
                rule = c.c.CreateFragment();
                x = this.ArgAssignExpr1Remaining(in rule, t);
                if (x.MλIsFail())
                {
                    c.c.Rollback();
                    goto L_γ0;
                }
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return x;
            }
        L_γ0:
            c.c.Reset(m);
            return null;
        }

        /// <summary>
        /// The separator of a statement list: a semicolon or a line break (SemiAsToken). Without one,
        /// when more text follows before the list's closing brace, a line end at the previous token
        /// stands for the separator, so the next statement rule, whose recovery (TemplateStatRecovery,
        /// TopStatRecovery) turns text no statement reads into an error node, takes that text and the
        /// list goes on instead of ending at it. Null at the end of the input or before '}'.
        /// </summary>
        private Token SemiAsTokenOrTmplStatRecovery(ref Cursor<Token> cursor)
        {
            var semi = SemiAsToken(ref cursor);
            if (semi != null)
            {
                return semi;
            }
            var previousToken = cursor.Current;
            if (previousToken == null || !PeekNextToken(ref cursor, out var nextToken) || nextToken.kind == Tokens._RBRACE)
            {
                return null;
            }
            return ((CommentsFilter)base.CommentsFilter).CreateEol(previousToken);
        }
    }
}
