/*
 * Parses Scala type expressions and bracketed type parameter lists from a token fragment, building
 * AST nodes through the Create* calls. Every rule backtracks the same way: it allocates a cursor
 * on the incoming fragment, remembers its RootIndex, and calls Save before each sub-rule; a failed
 * sub-rule is rolled back, a successful one is synced and committed. When no alternative matches,
 * the cursor is Reset to the remembered index and default is returned; success paths call
 * SyncParent first. Callers test each result with MλIsFail.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Matcher = Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using System.Collections.Immutable;
#pragma warning disable 0162, 0219, 1591
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Parses a type with a stop token kind and isCaseClause fixed to false, delegating to the
        /// three-argument overload inside its own save point.
        /// </summary>
        private SclType? Type(in Fragment<Token> s, int stopTokenKind)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclType? p;
            SclType? t;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> v = c.c.CreateFragment();
                p = Type(v, stopTokenKind, false);
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L0;
                }
            }
            // Reached only when allocation or the inner parse failed; resetting to the remembered
            // root index leaves the caller's position where it was before this attempt.
            c.c.Reset(m);
            return default;
        L0:
            c.c.SyncParent();
            return t;
        }
        /// <summary>
        /// Parses a type for a given isCaseClause flag, passing -1 as the stop token kind to the
        /// three-argument overload.
        /// </summary>
        private SclType? Type(in Fragment<Token> s, bool isCaseClause)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclType? p;
            SclType? t;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> v = c.c.CreateFragment();
                p = Type(v, -1, isCaseClause);
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L0;
                }
            }
            c.c.Reset(m);
            return default;
        L0:
            c.c.SyncParent();
            return t;
        }
        /// <summary>
        /// Alternatives are ordered: a function type is tried first, and only if it fails is an
        /// infix type tried from the same starting position, so input that could be read as a
        /// function type never comes back as a bare infix type.
        /// </summary>
        private SclType? Type(in Fragment<Token> s, int stopTokenKind, bool isCaseClause)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclTypeFunctionArgTypes? p;
            SclTypeFunctionArgTypes? t;
            Fragment<Token> v;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                v = c.c.CreateFragment();
                p = TypeFunctionArgTypes(v, stopTokenKind, isCaseClause);
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L4;
                }
            }
            // Undoes anything the function-type attempt moved before the infix-type alternative
            // reuses the same fragment.
            c.c.Reset(m);
            SclTypeInfixType? q;
            SclTypeInfixType? b;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                v = c.c.CreateFragment();
                q = TypeInfixType(v);
                if (q.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    b = q;
                    goto L5;
                }
            }
            // Both alternatives failed, so the type rule as a whole fails.
            c.c.Reset(m);
            return default;
        L4:
            c.c.SyncParent();
            return t;
        L5:
            c.c.SyncParent();
            return b;
        }
        /// <summary>
        /// Parses a function type: argument types, then a right arrow, then a result type. The
        /// arrow is only looked for when StopIf with stopTokenKind and ContinueIf with the negated
        /// isCaseClause both succeed, so isCaseClause true or a matching stop token ends the
        /// attempt before the arrow.
        /// </summary>
        private SclTypeFunctionArgTypes? TypeFunctionArgTypes(in Fragment<Token> s, int stopTokenKind, bool isCaseClause)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclFunctionArgTypes? p;
            SclFunctionArgTypes? t;
            Token? v;
            SclType? q;
            SclType? b;
            Fragment<Token> w;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                w = c.c.CreateFragment();
                // The argument part is committed here, but if anything later fails the Reset below
                // still returns the cursor to the root index, discarding it.
                p = FunctionArgTypes(w);
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    if (
                        !StopIf(ref c.c, stopTokenKind).MλIsFail()
                        && !ContinueIf(ref c.c, !isCaseClause).MλIsFail()
                        && c.c.MoveNext()
                    )
                    {
                        // The token after the argument types must be a right arrow; any other
                        // token, or none, makes the whole function type fail.
                        if ( !(c.c.Value is not null &&
                        c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RIGHTARROW, this, default)) )
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            v = c.c.Value;
                            c.c.Save();
                            w = c.c.CreateFragment();
                            // The result type is parsed as a full type on a fresh fragment, so a
                            // function type can itself appear on the right of the arrow.
                            q = Type(w);
                            if (q.MλIsFail())
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                b = q;
                                goto L3;
                            }
                        }
                    }
                }
            }
            c.c.Reset(m);
            return default;
        L3:
            c.c.SyncParent();
            // Combines the argument types, the arrow token and the result type into one node.
            return CreateTypeFunctionArgTypes(t, v, b);
        }
        /// <summary>
        /// Chooses between a parenthesized parameter-type list and a single infix type, trying the
        /// parenthesized form first so that input starting with a left parenthesis is read as a
        /// list before being read as an infix type.
        /// </summary>
        private SclFunctionArgTypes? FunctionArgTypes(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclFunctionArgTypesParamTypes? p;
            SclFunctionArgTypesParamTypes? t;
            SclFunctionArgTypesInfixType? q;
            SclFunctionArgTypesInfixType? b;
            Fragment<Token> v;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                v = c.c.CreateFragment();
                p = FunctionArgTypesParamTypes(v);
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L0;
                }
            }
            // Clears the failed parenthesized attempt before the infix alternative starts from the
            // same root index.
            c.c.Reset(m);
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                v = c.c.CreateFragment();
                q = FunctionArgTypesInfixTypes(v);
                if (q.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    b = q;
                    goto L1;
                }
            }
            c.c.Reset(m);
            return default;
        L0:
            c.c.SyncParent();
            return t;
        L1:
            c.c.SyncParent();
            return b;
        }
        /// <summary>
        /// Wraps a single infix type as function argument types; it fails exactly when InfixType
        /// fails.
        /// </summary>
        private SclFunctionArgTypesInfixType? FunctionArgTypesInfixTypes(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclInfixType? p;
            SclInfixType? t;
            Fragment<Token> v;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                v = c.c.CreateFragment();
                p = InfixType(v);
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L0;
                }
            }
            c.c.Reset(m);
            return default;
        L0:
            c.c.SyncParent();
            return CreateFunctionArgTypesInfixType(t);
        }
        /// <summary>
        /// Parses "(" then a comma-separated ParamType list then ")"; x receives the parsed items
        /// and v the comma tokens, both filled by Seq.
        /// </summary>
        private SclFunctionArgTypesParamTypes? FunctionArgTypesParamTypes(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            Token? t;
            // These start as null and are passed by reference so Seq can create and fill them.
            IList<SclParamType>? x = null;
            IList<Token>? v = null;
            Token? @as;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A missing or non-"(" first token fails the rule without consuming anything.
                    if ( !(c.c.Value is not null &&
                    c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LPAR, this, default)) )
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        t = c.c.Value;
                        c.c.Save();
                        Fragment<Token> w = c.c.CreateFragment();
                        // Seq is given a lower count of 0 here where TypeParamClause gives 1, so a
                        // list with no parameter types can be accepted between the parentheses.
                        if (
                            base.Seq<
                            SclParamType
                            , ScalaParser
                            >
                            (this, ref w, (p, s2) => p.ParamType(in s2), Tokens._COMMA, ref x, ref v, false, 0
                            , 2147483647)
                            .MλIsFail()
                        )
                            goto L1;
                        c.c.Sync();
                        c.c.Commit();
                        // After the committed list, the next token must be ")"; if it is not,
                        // control falls to L0 and the reset discards the list as well.
                        if (c.c.MoveNext())
                        {
                            if ( !(c.c.Value is not null &&
                            c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RPAR, this, default)) )
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                @as = c.c.Value;
                                goto L2;
                            }
                        }
                    }
                }
            }
        // Shared failure exit: restores the root index and returns default.
        L0:
            c.c.Reset(m);
            return default;
        // Used when Seq fails: first undoes the save taken before the list, then joins the common
        // reset.
        L1:
            c.c.Rollback();
            goto L0;
        L2:
            c.c.SyncParent();
            return CreateFunctionArgTypesParamTypes(t, x, v, @as);
        }
        /// <summary>
        /// Parses "[" then a comma-separated VariantTypeParam list then "]", collecting items in x
        /// and comma tokens in v.
        /// </summary>
        private SclTypeParamClause? TypeParamClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            Token? t;
            IList<SclVariantTypeParam>? x = null;
            IList<Token>? v = null;
            Token? @as;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ( !(c.c.Value is not null &&
                    c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LBRACKET, this, default)) )
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        t = c.c.Value;
                        c.c.Save();
                        Fragment<Token> w = c.c.CreateFragment();
                        // Seq is given a lower count of 1 here, unlike the parenthesized parameter
                        // list which gives 0.
                        if (
                            base.Seq<
                            SclVariantTypeParam
                            , ScalaParser
                            >
                            (this, ref w, (p, s2) => p.VariantTypeParam(in s2), Tokens._COMMA, ref x, ref v, false
                            , 1, 2147483647).MλIsFail()
                        )
                            goto L1;
                        c.c.Sync();
                        c.c.Commit();
                        // The closing "]" must follow the list; otherwise the whole clause is
                        // reset and fails.
                        if (c.c.MoveNext())
                        {
                            if ( !(c.c.Value is not null &&
                            c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RBRACKET, this, default)) )
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                @as = c.c.Value;
                                goto L2;
                            }
                        }
                    }
                }
            }
        L0:
            c.c.Reset(m);
            return default;
        L1:
            c.c.Rollback();
            goto L0;
        L2:
            c.c.SyncParent();
            return CreateTypeParamClause(t, x, v, @as);
        }
        private SclVariantTypeParam? VariantTypeParam(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = 0;
            int p = 0;
            SclAnnotation? t;
            IList<SclAnnotation>? x = null;
            Token? @as = null;
            SclTypeParam? at;
            SclTypeParam? by;
            // ch keeps the no-variance value of @as so that falling back to the unsigned branch
            // can clear a sign chosen earlier.
            Token? ch = @as;
            int cl = 0;
            if (!s.MλAlloc(ref c))
                goto L2;
            p = c.c.RootIndex;
            // cl tracks how many annotations have been bound so far, starting from whatever x
            // already holds.
            cl = x is null ? 0 : x.Count;
            Fragment<Token> df;
            // Annotations are read greedily until one fails; a failed attempt is rolled back, so
            // it consumes no tokens.
            while (true)
            {
                c.c.Save();
                df = c.c.CreateFragment();
                t = Annotation(in df);
                if (t.MλIsFail())
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                // Each successful annotation is appended to x, which AddBinding receives by
                // reference and may create on first use.
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref x, t);
                cl = x is null ? 0 : x.Count;
            }
            // Truncates x to cl, the count recorded after the last successful annotation.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(x, cl);
            // This save point brackets the optional variance token so the unsigned branch can
            // return to it.
            c.c.Save();
            // With no token left, no sign can match, so the no-variance branch is marked as taken
            // and TypeParam is tried directly.
            if (!c.c.MoveNext())
            {
                c.c.Restore();
                m |= 0b10u;
                goto L1;
            }
            // A token exists, so both alternative bits are cleared before "+" is tested.
            m &= ~0b10u;
            ch = @as;
            m &= ~0b1u;
            // A non-"+" token is not consumed as a sign; L3 goes on to test the same token against
            // "-".
            if ( !(c.c.Value is not null &&
            c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._PLUS, this, default)) )
            {
                this.MλFailed(c.c.Value);
                goto L3;
            }
            this.MλMatched(c.c.Value);
        // Records the matched "+" or "-" token as the variance.
        L0:
            @as = c.c.Value;
        // Parses the type parameter itself; success exits through L5 with the annotations,
        // variance and parameter.
        L1:
            c.c.Save();
            df = c.c.CreateFragment();
            at = TypeParam(in df);
            if (at.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                by = at;
                goto L5;
            }
        // TypeParam failed. If the unsigned branch has already been tried, the variance save point
        // is dropped and the rule fails; otherwise the position goes back to before the variance
        // token so the remaining alternatives can run.
        L2:
            if ((m & 2u) != 0)
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Restore();
        // Tries "-" once, guarded by bit 1, so a failure after "-" does not test "-" again.
        L3:
            if ((m & 1u) == 0)
            {
                m |= 1u;
                if (c.c.Value is not null &&
                c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._MINUS, this, default))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            // Last alternative: go back before the token, clear any recorded sign via ch, and
            // parse TypeParam with no variance.
            if ((m & 2u) == 0)
            {
                m |= 2u;
                c.c.Restore();
                @as = ch;
                goto L1;
            }
            // Every alternative has been tried, so the variance save point is undone before the
            // final reset.
            c.c.Rollback();
        L4:
            c.c.Reset(p);
            return default;
        L5:
            c.c.SyncParent();
            return CreateVariantTypeParam(x, @as, by);
        }
        /// <summary>
        /// Parses a type parameter either as an identifier followed by TypeParamId or as "_"
        /// followed by TypeParamUnderscore; the identifier form is tried first, and any failure in
        /// it resets to the root index before the underscore form is tried.
        /// </summary>
        private SclTypeParam? TypeParam(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclIdent? p;
            SclIdent? t;
            SclTypeParamId? x;
            SclTypeParamId? v;
            Fragment<Token> w;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();
                w = c.c.CreateFragment();
                p = Ident(in w);
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    c.c.Save();
                    SclIdent q = t;
                    w = c.c.CreateFragment();
                    // The already parsed identifier is handed to TypeParamId, which parses what
                    // follows it and returns the complete node.
                    x = TypeParamId(q, in w);
                    if (x.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v = x;
                        goto L0;
                    }
                }
            }
            // Discards a partial identifier-based match before the underscore alternative starts
            // from the same root index.
            c.c.Reset(m);
            Token? b;
            SclTypeParamUnderscore? d;
            SclTypeParamUnderscore? e;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ( !(c.c.Value is not null &&
                    c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._UNDERSCORE, this, default)) )
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        b = c.c.Value;
                        c.c.Save();
                        Token _ = b;
                        w = c.c.CreateFragment();
                        // The matched "_" token is passed to TypeParamUnderscore, which parses the
                        // rest of this form and returns the node.
                        d = TypeParamUnderscore(_, in w);
                        if (d.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            e = d;
                            goto L1;
                        }
                    }
                }
            }
            // Neither the identifier form nor the underscore form matched, so the rule fails with
            // the cursor at its starting index.
            c.c.Reset(m);
            return default;
        L0:
            c.c.SyncParent();
            return v;
        L1:
            c.c.SyncParent();
            return e;
        }
    }
}
