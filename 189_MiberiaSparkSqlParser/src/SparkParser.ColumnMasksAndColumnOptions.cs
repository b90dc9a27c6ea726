/*
 * Parses the Spark SQL pieces that go with column definitions and column changes into AST nodes.
 * These are FIRST/AFTER positions, MASK clauses with optional USING COLUMNS lists, SYNC IDENTITY,
 * SET/DROP MASK, SET/DROP NOT NULL, SET/UNSET TAGS, and parameter declarations. Each production
 * takes a token fragment and allocates a cursor on it, recording the cursor's root index so it can
 * rewind. It matches keywords in turn or calls sub-productions, and on success builds its node
 * through a Create* factory. Failure gives back null after the cursor is reset, and callers test
 * that with MλIsFail. ColumnDefinitionOption and ParameterDeclarationValue override the base
 * parser. The first tries Spark-only options before the inherited ones, and the second backtracks
 * over its optional parts.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Ast;
using AnyTypeMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Miberia.Spark.Sql.Parser
{ 
    /// <summary>
    /// Parser implementation
    /// </summary>
    public partial class SparkParser : HvParser
    {
        #region Productions

/// <summary> PositionIdentifierFirst </summary>
#line 9 "Transformations/SparkAst.atg"
        protected virtual SparkPositionIdentifierFirst PositionIdentifierFirst(in Fragment<Token> s)
        {
            // The cursor starts as default and is only filled when MλAlloc succeeds on the
            // incoming fragment; every later step reads and moves it through its inner c field.
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            Token a1 = null;

            // ( "FIRST" | "first" ) ^ %

            if (s.MλAlloc(out @c))
            {
                // The root index is taken before any token is consumed, so Reset(p0) on the
                // failure path rewinds to exactly where this production began.
                p0 = @c.c.RootIndex;

#line 18 "Transformations/SparkAst.atg"
                // A keyword is matched by advancing one token and testing it against the expected
                // token kind; a null current value only counts as a match when the expected kind
                // is itself null, so MλMatch is never called on a null value.
                if (
                 @c.c.MoveNext())
                    if ((
#line 18 "Transformations/SparkAst.atg"
                    @c.c.Value == null ? null == Tokens._FIRST : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._FIRST, this))
                    )
                    {
#line 18 "Transformations/SparkAst.atg"
                        // The match is reported before the token is kept; the token is the only
                        // input the FIRST node is built from.
                        MλMatched(@c.c.Value);
                        a1 = @c.c.Value;
                        goto L0;
                    }
                    else
                    {
#line 18 "Transformations/SparkAst.atg"
                        // A mismatch is reported, then control leaves the if and reaches the
                        // reset, so a failed FIRST consumes nothing.
                        MλFailed(@c.c.Value);
                    }
            }
            // Rewinding to the recorded root index undoes the MoveNext above; the null return is
            // how callers see the failure.
            @c.c.Reset(p0);
            goto L1;
            // SyncParent runs only on the success path, after the keyword has been consumed.
            L0: @c.c.SyncParent();

#line 18 "Transformations/SparkAst.atg"
            // Example: for input FIRST the node is built from that one token and the cursor ends
            // just past it.
            return CreatePositionIdentifierFirst(a1);
            L1:
            return null;
        }

/// <summary> PositionIdentifierAfter </summary>
#line 20 "Transformations/SparkAst.atg"
        protected virtual SparkPositionIdentifierAfter PositionIdentifierAfter(in Fragment<Token> s)
        {
            // a3 is the sub-fragment handed to Name, a4 its raw result, and a2 receives it only
            // once it has passed the failure test.
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            Token a1 = null;
            SqlName a2 = null;
            Fragment<Token> a3;
            SqlName a4 = null;

            // ( "AFTER" | "after" ) ^
            //    Name
            //    % 

            if (s.MλAlloc(out @c))
            {
                p0 = @c.c.RootIndex;

#line 26 "Transformations/SparkAst.atg"
                if (
                 @c.c.MoveNext())
                    if ((
#line 26 "Transformations/SparkAst.atg"
                    @c.c.Value == null ? null == Tokens._AFTER : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._AFTER, this))
                    )
                    {
#line 26 "Transformations/SparkAst.atg"
                        MλMatched(@c.c.Value);
                        a1 = @c.c.Value;
#line 27 "Transformations/SparkAst.atg"
                        // A save point is taken before calling Name so that a failed Name can be
                        // undone without losing the already matched AFTER token.
                        @c.c.Save();
                        SparkParser p2 = this;
#line 27 "Transformations/SparkAst.atg"
                        // The sub-fragment starts at the current cursor position, which is just
                        // after AFTER, so Name only sees what follows the keyword.
                        @a3 = @c.c.CreateFragment();
                        #line default
#line 27 "Transformations/SparkAst.atg"
                        @a4 = p2.Name(in @a3);
                        #line default
#line 27 "Transformations/SparkAst.atg"
                        // When Name fails, the save point is rolled back and control falls through
                        // to Reset(p0), so the AFTER keyword is given back as well and the whole
                        // production fails.
                        if (AnyTypeMatcherOps.MλIsFail(@a4))
                        {
#line 27 "Transformations/SparkAst.atg"
                            @c.c.Rollback();
                        }
                        else
                        {
#line 27 "Transformations/SparkAst.atg"
                            // On success the cursor is first synced with what Name consumed and
                            // then the save point is committed; the name is only accepted after
                            // both.
                            @c.c.Sync();
#line 27 "Transformations/SparkAst.atg"
                            @c.c.Commit();
                            #line default
#line 27 "Transformations/SparkAst.atg"
                            a2 = @a4;
                            goto L2;
                        }
                    }
                    else
                    {
#line 26 "Transformations/SparkAst.atg"
                        MλFailed(@c.c.Value);
                    }
            }
            @c.c.Reset(p0);
            goto L1;
            L2: @c.c.SyncParent();

#line 20 "Transformations/SparkAst.atg"
            // Example: for AFTER price, a1 holds the AFTER token and a2 the parsed name price.
            return CreatePositionIdentifierAfter(a1, a2);
            L1:
            return null;
        }

/// <summary> MaskClause </summary>
#line 31 "Transformations/SparkAst.atg"
        protected virtual SparkMaskClause MaskClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            // p0 is a bit set for the optional USING COLUMNS part; bit 0 records whether the path
            // without it has already been taken. p1 holds the root index for the final reset.
            uint p0 = 0;
            int p1 = 0;
            Token a2 = null;
            SqlName a3 = null;
            Fragment<Token> a4;
            SqlName a5 = null;
            SparkUsingColumns a6 = null;
            Fragment<Token> a7;
            SparkUsingColumns a8 = null;
            SparkUsingColumns a9 = null;
            // a10 keeps the value a9 had before the optional part, null here, so it can be put
            // back if that part is abandoned.
            SparkUsingColumns a10 = a9;

            // ( "MASK" | "mask" ) ^
            //    Name<out name>
            //    [ UsingColumns<out columns> ]  %

            if (s.MλAlloc(out @c))
            {
                p1 = @c.c.RootIndex;

#line 38 "Transformations/SparkAst.atg"
                if (
                 @c.c.MoveNext())
                    if ((
#line 38 "Transformations/SparkAst.atg"
                    @c.c.Value == null ? null == Tokens._MASK : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._MASK, this))
                    )
                    {
#line 38 "Transformations/SparkAst.atg"
                        MλMatched(@c.c.Value);
                        a2 = @c.c.Value;
#line 39 "Transformations/SparkAst.atg"
                        @c.c.Save();
                        SparkParser p3 = this;
#line 39 "Transformations/SparkAst.atg"
                        @a4 = @c.c.CreateFragment();
                        #line default
#line 39 "Transformations/SparkAst.atg"
                        @a5 = p3.Name(in @a4);
                        #line default
#line 39 "Transformations/SparkAst.atg"
                        if (AnyTypeMatcherOps.MλIsFail(@a5))
                        {
#line 39 "Transformations/SparkAst.atg"
                            @c.c.Rollback();
#line 31 "Transformations/SparkAst.atg"
                            // A missing or failed name jumps straight to the reset, skipping the
                            // optional-part logic, so MASK without a name is not a mask clause.
                            goto L0;
                        }
                        else
                        {
#line 39 "Transformations/SparkAst.atg"
                            @c.c.Sync();
#line 39 "Transformations/SparkAst.atg"
                            @c.c.Commit();
#line 31 "Transformations/SparkAst.atg"
                            #line default
#line 39 "Transformations/SparkAst.atg"
                            a3 = @a5;
#line 43 "Transformations/SparkAst.atg"
                            // This outer save point marks the position right after the name, which
                            // is where parsing resumes if USING COLUMNS is absent.
                            @c.c.Save();
                            // Clearing bit 0 means the path without USING COLUMNS has not been
                            // tried yet for this pass.
                            p0 &= unchecked((uint)~1);
                            a10 = a9;
#line 43 "Transformations/SparkAst.atg"
                            // A second, inner save point guards the UsingColumns call itself,
                            // separate from the outer one.
                            @c.c.Save();
                            SparkParser p6 = this;
#line 43 "Transformations/SparkAst.atg"
                            @a7 = @c.c.CreateFragment();
                            #line default
#line 43 "Transformations/SparkAst.atg"
                            @a8 = p6.UsingColumns(in @a7);
                            #line default
#line 43 "Transformations/SparkAst.atg"
                            if (AnyTypeMatcherOps.MλIsFail(@a8))
                            {
#line 43 "Transformations/SparkAst.atg"
                                // A failed UsingColumns only rolls back the inner save point and
                                // then goes to the optional-part handler instead of failing the
                                // clause.
                                @c.c.Rollback();
                                goto L3;
                            }
                            else
                            {
#line 43 "Transformations/SparkAst.atg"
                                @c.c.Sync();
#line 43 "Transformations/SparkAst.atg"
                                @c.c.Commit();
#line 43 "Transformations/SparkAst.atg"
                                #line default
                                // Success stores the columns and jumps to the success path; the
                                // handler at L3 is skipped.
                                a9 = a8;
                                goto L2;
                            }
                        }
                    }
                    else
                    {
#line 38 "Transformations/SparkAst.atg"
                        MλFailed(@c.c.Value);
                    }
                goto L0;
            }
            // The first time the optional part fails, bit 0 is clear, so the clause is accepted
            // without columns; the else branch is only reached if that path was already taken.
            L3:
#line 44 "Transformations/SparkAst.atg"
            if ((p0 & 1) == 0)
            {
#line 44 "Transformations/SparkAst.atg"
                p0 |= 1;
#line 44 "Transformations/SparkAst.atg"
                // Restore returns the cursor to the outer save point, just after the name, so
                // tokens touched by the failed attempt are not consumed.
                @c.c.Restore();
                // a9 goes back to its saved value, null, so the node is built without columns.
                a9 = a10;
                goto L2;
            }
            else
            {
#line 44 "Transformations/SparkAst.atg"
                @c.c.Rollback();
            }
            // Every failure of this production ends here: the cursor is rewound to its root index
            // and null is returned.
            L0: @c.c.Reset(p1);
            goto L1;
            L2: @c.c.SyncParent();

#line 31 "Transformations/SparkAst.atg"
            // Example: MASK m USING COLUMNS (a, b) gives a2 = MASK, a3 = m and a9 = the column
            // list; MASK m followed by anything else gives the same first two values and a9 =
            // null.
            return CreateMaskClause(a2, a3, a9);
            L1:
            return null;
        }

/// <summary> UsingColumns </summary>
#line 45 "Transformations/SparkAst.atg"
        protected virtual SparkUsingColumns UsingColumns(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            Token a2 = null;
            Token a3 = null;
            Token a4 = null;
            // a5 collects the names parsed by Seq and a6 a list of tokens filled by the same call;
            // both are passed to the node factory as they are.
            IList<SqlName> a5 = null;
            IList<Token> a6 = null;
            Token a7 = null;

            // ( "USING" | "using" ) ^
            //    ( "COLUMNS" | "columns" )
            //    "(" ^
            //    Seq<out discard, out discard, out cols>(ela=>%(t=> {return Name(out t);}, "," ^ %, ela), 2)
            //    ")" ^  %

            if (s.MλAlloc(out @c))
            {
                // Recorded before USING is read, so any later mismatch rewinds over all keywords
                // matched so far.
                p0 = @c.c.RootIndex;

#line 53 "Transformations/SparkAst.atg"
                if (
                 @c.c.MoveNext())
                    if ((
#line 53 "Transformations/SparkAst.atg"
                    @c.c.Value == null ? null == Tokens._USING : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._USING, this))
                    )
                    {
#line 53 "Transformations/SparkAst.atg"
                        MλMatched(@c.c.Value);
                        a2 = @c.c.Value;
#line 54 "Transformations/SparkAst.atg"
                        // COLUMNS must follow USING directly; a mismatch here fails the whole
                        // production rather than accepting USING alone.
                        if (
                         @c.c.MoveNext())
                            if ((
#line 54 "Transformations/SparkAst.atg"
                            @c.c.Value == null ? null == Tokens._COLUMNS : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._COLUMNS, this))
                            )
                            {
#line 54 "Transformations/SparkAst.atg"
                                MλMatched(@c.c.Value);
                                a3 = @c.c.Value;
#line 55 "Transformations/SparkAst.atg"
                                if (
                                 @c.c.MoveNext())
                                    if ((
#line 55 "Transformations/SparkAst.atg"
                                    @c.c.Value == null ? null == Tokens._LPAR : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LPAR, this))
                                    )
                                    {
#line 55 "Transformations/SparkAst.atg"
                                        MλMatched(@c.c.Value);
                                        a4 = @c.c.Value;
#line 56 "Transformations/SparkAst.atg"
                                        // The save point is taken before the list so that a failed
                                        // Seq can be rolled back before the cursor is reset.
                                        @c.c.Save();
#line 56 "Transformations/SparkAst.atg"
                                        // Seq repeatedly calls Name through the lambda with the
                                        // comma token as separator, writing into a5 and a6 by
                                        // reference; the 1 and int.MaxValue arguments are the
                                        // count bounds it is given.
                                        if (NullableMatcherOps.MλIsFail(base.Seq<SqlName, SparkParser>(this, @c.c.CreateFragment(), (SparkParser p5, Fragment<Token> s6) => {return p5.Name(in s6);}, Tokens._COMMA, ref a5, ref a6, false, 1, int.MaxValue)))
                                        #line default
                                        {
#line 56 "Transformations/SparkAst.atg"
                                            // A failed list goes to L1, which rolls back the save
                                            // point and then falls to the reset, so the two
                                            // cleanup steps run in that order.
                                            goto L1;
                                        }
#line 56 "Transformations/SparkAst.atg"
                                        // The cursor is synced with what Seq consumed and the save
                                        // point committed before the closing parenthesis is
                                        // checked.
                                        @c.c.Sync();
#line 56 "Transformations/SparkAst.atg"
                                        @c.c.Commit();
#line 57 "Transformations/SparkAst.atg"
                                        // The closing parenthesis is required; without it the
                                        // production fails even though the list itself parsed.
                                        if (
                                         @c.c.MoveNext())
                                            if ((
#line 57 "Transformations/SparkAst.atg"
                                            @c.c.Value == null ? null == Tokens._RPAR : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RPAR, this))
                                            )
                                            {
#line 57 "Transformations/SparkAst.atg"
                                                MλMatched(@c.c.Value);
                                                a7 = @c.c.Value;
                                                goto L2;
                                            }
                                            else
                                            {
#line 57 "Transformations/SparkAst.atg"
                                                MλFailed(@c.c.Value);
                                            }
                                    }
                                    else
                                    {
#line 55 "Transformations/SparkAst.atg"
                                        MλFailed(@c.c.Value);
                                    }
                            }
                            else
                            {
#line 54 "Transformations/SparkAst.atg"
                                MλFailed(@c.c.Value);
                            }
                    }
                    else
                    {
#line 53 "Transformations/SparkAst.atg"
                        MλFailed(@c.c.Value);
                    }
            }
            // Token mismatches come here directly with no save point open, which is why they skip
            // the rollback at L1.
            L0: @c.c.Reset(p0);
            goto L3;
            // Only the Seq failure path passes through here; it undoes its own save point and then
            // joins the common reset.
            L1: @c.c.Rollback();
#line 45 "Transformations/SparkAst.atg"
            goto L0;
            L2: @c.c.SyncParent();

#line 45 "Transformations/SparkAst.atg"
            // Example: USING COLUMNS (a, b) gives a2 = USING, a3 = COLUMNS, a4 = (, a5 = [a, b],
            // the Seq token list in a6, and a7 = ).
            return CreateUsingColumns(a2, a3, a4, a5, a6, a7);
            L3:
            return null;
        }

/// <summary> SyncIdentity </summary>
#line 60 "Transformations/SparkAst.atg"
        protected virtual SparkSyncIdentity SyncIdentity(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            Token a1 = null;
            Token a2 = null;

            // ( "SYNC" | "sync" ) ^
            //    ( "IDENTITY" | "identity" )  %

            if (s.MλAlloc(out @c))
            {
                // The root index is kept so a failure after SYNC can also give that token back.
                p0 = @c.c.RootIndex;

#line 64 "Transformations/SparkAst.atg"
                if (
                 @c.c.MoveNext())
                    if ((
#line 64 "Transformations/SparkAst.atg"
                    @c.c.Value == null ? null == Tokens._SYNC : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SYNC, this))
                    )
                    {
#line 64 "Transformations/SparkAst.atg"
                        MλMatched(@c.c.Value);
                        a1 = @c.c.Value;
#line 65 "Transformations/SparkAst.atg"
                        // IDENTITY must be the very next token; SYNC followed by anything else is
                        // rejected.
                        if (
                         @c.c.MoveNext())
                            if ((
#line 65 "Transformations/SparkAst.atg"
                            @c.c.Value == null ? null == Tokens._IDENTITY : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._IDENTITY, this))
                            )
                            {
#line 65 "Transformations/SparkAst.atg"
                                MλMatched(@c.c.Value);
                                a2 = @c.c.Value;
                                goto L0;
                            }
                            else
                            {
#line 65 "Transformations/SparkAst.atg"
                                MλFailed(@c.c.Value);
                            }
                    }
                    else
                    {
#line 64 "Transformations/SparkAst.atg"
                        MλFailed(@c.c.Value);
                    }
            }
            // Both mismatch paths come here, so partial input such as SYNC alone consumes nothing.
            @c.c.Reset(p0);
            goto L1;
            L0: @c.c.SyncParent();

#line 60 "Transformations/SparkAst.atg"
            // Both keyword tokens are kept in the node, in source order.
            return CreateSyncIdentity(a1, a2);
            L1:
            return null;
        }

/// <summary> MaskSet </summary>
#line 67 "Transformations/SparkAst.atg"
        protected virtual SparkMaskSet MaskSet(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            Token a1 = null;
            SparkMaskClause a2 = null;
            Fragment<Token> a3;
            SparkMaskClause a4 = null;

            // ( "SET" | "set" ) ^
            //    MaskClause<out maskClause>  %

            if (s.MλAlloc(out @c))
            {
                // The root index is taken before SET so that a failed mask clause also gives SET
                // back.
                p0 = @c.c.RootIndex;

#line 70 "Transformations/SparkAst.atg"
                if (
                 @c.c.MoveNext())
                    if ((
#line 70 "Transformations/SparkAst.atg"
                    @c.c.Value == null ? null == Tokens._SET : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SET, this))
                    )
                    {
#line 70 "Transformations/SparkAst.atg"
                        MλMatched(@c.c.Value);
                        a1 = @c.c.Value;
#line 71 "Transformations/SparkAst.atg"
                        // The save point guards the nested MaskClause call, which does its own
                        // backtracking inside the sub-fragment.
                        @c.c.Save();
                        SparkParser p2 = this;
#line 71 "Transformations/SparkAst.atg"
                        @a3 = @c.c.CreateFragment();
                        #line default
#line 71 "Transformations/SparkAst.atg"
                        // Reusing MaskClause means SET accepts the same forms, for example SET
                        // MASK m USING COLUMNS (x).
                        @a4 = p2.MaskClause(in @a3);
                        #line default
#line 71 "Transformations/SparkAst.atg"
                        if (AnyTypeMatcherOps.MλIsFail(@a4))
                        {
#line 71 "Transformations/SparkAst.atg"
                            // A failed mask clause is rolled back and control falls to the reset,
                            // so SET without a valid mask fails as a whole.
                            @c.c.Rollback();
                        }
                        else
                        {
#line 71 "Transformations/SparkAst.atg"
                            @c.c.Sync();
#line 71 "Transformations/SparkAst.atg"
                            @c.c.Commit();
#line 67 "Transformations/SparkAst.atg"
                            #line default
#line 71 "Transformations/SparkAst.atg"
                            a2 = @a4;
                            goto L2;
                        }
                    }
                    else
                    {
#line 70 "Transformations/SparkAst.atg"
                        MλFailed(@c.c.Value);
                    }
            }
            @c.c.Reset(p0);
            goto L1;
            L2: @c.c.SyncParent();

#line 67 "Transformations/SparkAst.atg"
            // The node pairs the SET token with the parsed mask clause.
            return CreateMaskSet(a1, a2);
            L1:
            return null;
        }

/// <summary> MaskDrop </summary>
#line 73 "Transformations/SparkAst.atg"
        protected virtual SparkMaskDrop MaskDrop(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            Token a1 = null;
            Token a2 = null;

            // ( "DROP" | "drop" ) ^
            //    ( "MASK" | "mask" )  %

            if (s.MλAlloc(out @c))
            {
                // Taken before DROP so that DROP followed by a non-MASK token leaves the cursor
                // untouched.
                p0 = @c.c.RootIndex;

#line 77 "Transformations/SparkAst.atg"
                if (
                 @c.c.MoveNext())
                    if ((
#line 77 "Transformations/SparkAst.atg"
                    @c.c.Value == null ? null == Tokens._DROP : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._DROP, this))
                    )
                    {
#line 77 "Transformations/SparkAst.atg"
                        MλMatched(@c.c.Value);
                        a1 = @c.c.Value;
#line 78 "Transformations/SparkAst.atg"
                        // The second token is checked against the same MASK token kind that
                        // MaskClause uses.
                        if (
                         @c.c.MoveNext())
                            if ((
#line 78 "Transformations/SparkAst.atg"
                            @c.c.Value == null ? null == Tokens._MASK : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._MASK, this))
                            )
                            {
#line 78 "Transformations/SparkAst.atg"
                                MλMatched(@c.c.Value);
                                a2 = @c.c.Value;
                                goto L0;
                            }
                            else
                            {
#line 78 "Transformations/SparkAst.atg"
                                MλFailed(@c.c.Value);
                            }
                    }
                    else
                    {
#line 77 "Transformations/SparkAst.atg"
                        MλFailed(@c.c.Value);
                    }
            }
            @c.c.Reset(p0);
            goto L1;
            L0: @c.c.SyncParent();

#line 73 "Transformations/SparkAst.atg"
            // Only the two keyword tokens are stored; DROP MASK carries no name or column list.
            return CreateMaskDrop(a1, a2);
            L1:
            return null;
        }

/// <summary> SetDropNotNull </summary>
#line 80 "Transformations/SparkAst.atg"
        protected virtual SparkSetDropNotNull SetDropNotNull(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            // a1 is the raw sub-production result and a2 the accepted one, the same pattern used
            // for a3 and a4.
            SparkSetDropKeyword a1 = null;
            SparkSetDropKeyword a2 = null;
            SqlNotNullClause a3 = null;
            SqlNotNullClause a4 = null;

            // SetDropKeyword<out setDrop>
            //    NotNullClause<out notNull>

            if (s.MλAlloc(out @c))
            {
                p0 = @c.c.RootIndex;

#line 83 "Transformations/SparkAst.atg"
                // No keyword is matched directly here: both parts are sub-productions, each
                // guarded by its own save point.
                @c.c.Save();
                SparkParser p1 = this;
                Fragment<Token> p2 = @c.c.CreateFragment();
                #line default
#line 83 "Transformations/SparkAst.atg"
                // The set/drop keyword is parsed from a fresh sub-fragment at the current
                // position.
                a1 = p1.SetDropKeyword(in p2);
                #line default
#line 83 "Transformations/SparkAst.atg"
                if (AnyTypeMatcherOps.MλIsFail(a1))
                {
#line 83 "Transformations/SparkAst.atg"
                    // A failed keyword rolls back and falls through to the reset without trying
                    // the NOT NULL part.
                    @c.c.Rollback();
                }
                else
                {
#line 83 "Transformations/SparkAst.atg"
                    @c.c.Sync();
#line 83 "Transformations/SparkAst.atg"
                    @c.c.Commit();
                    #line default
#line 83 "Transformations/SparkAst.atg"
                    a2 = a1;
#line 84 "Transformations/SparkAst.atg"
                    @c.c.Save();
                    SparkParser p3 = this;
                    // The same fragment variable is reused for the second sub-fragment, now
                    // starting after the keyword.
                    p2 = @c.c.CreateFragment();
                    #line default
#line 84 "Transformations/SparkAst.atg"
                    a3 = p3.NotNullClause(in p2);
                    #line default
#line 84 "Transformations/SparkAst.atg"
                    if (AnyTypeMatcherOps.MλIsFail(a3))
                    {
#line 84 "Transformations/SparkAst.atg"
                        // If NOT NULL fails after the keyword succeeded, this rollback plus the
                        // reset below give back the keyword too.
                        @c.c.Rollback();
                    }
                    else
                    {
#line 84 "Transformations/SparkAst.atg"
                        @c.c.Sync();
#line 84 "Transformations/SparkAst.atg"
                        @c.c.Commit();
#line 82 "Transformations/SparkAst.atg"
                        #line default
#line 84 "Transformations/SparkAst.atg"
                        a4 = a3;
                        goto L1;
                    }
                }
            }
            @c.c.Reset(p0);
            goto L2;
            L1: @c.c.SyncParent();

#line 81 "Transformations/SparkAst.atg"
            // Example: for a SET or DROP keyword followed by NOT NULL, a2 holds the keyword node
            // and a4 the NOT NULL clause.
            return CreateSetDropNotNull(a2, a4);
            L2:
            return null;
        }

/// <summary> SetUnsetTags </summary>
#line 86 "Transformations/SparkAst.atg"
        protected virtual SparkSetUnsetTags SetUnsetTags(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            HvSetUnsetKeyword a1 = null;
            HvSetUnsetKeyword a2 = null;
            Token a3 = null;
            SqlArgumentList a4 = null;
            SqlArgumentList a5 = null;

            // SetUnsetKeyword<out setUnset>
            //    ( "TAGS" | "TAGS" )
            //    ArgumentList<out arguments>

            if (s.MλAlloc(out @c))
            {
                p0 = @c.c.RootIndex;

#line 90 "Transformations/SparkAst.atg"
                @c.c.Save();
                SparkParser p1 = this;
                Fragment<Token> p2 = @c.c.CreateFragment();
                #line default
#line 90 "Transformations/SparkAst.atg"
                // The set/unset keyword comes from a production inherited from the base parser,
                // since it is not defined in this class.
                a1 = p1.SetUnsetKeyword(in p2);
                #line default
#line 90 "Transformations/SparkAst.atg"
                if (AnyTypeMatcherOps.MλIsFail(a1))
                {
#line 90 "Transformations/SparkAst.atg"
                    @c.c.Rollback();
                }
                else
                {
#line 90 "Transformations/SparkAst.atg"
                    @c.c.Sync();
#line 90 "Transformations/SparkAst.atg"
                    @c.c.Commit();
                    #line default
#line 90 "Transformations/SparkAst.atg"
                    a2 = a1;
#line 91 "Transformations/SparkAst.atg"
                    // After the keyword, the TAGS token must come next; otherwise the production
                    // resets and returns null.
                    if (
                     @c.c.MoveNext())
                        if ((
#line 91 "Transformations/SparkAst.atg"
                        @c.c.Value == null ? null == Tokens._TAGS : @c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._TAGS, this))
                        )
                        {
#line 91 "Transformations/SparkAst.atg"
                            MλMatched(@c.c.Value);
                            a3 = @c.c.Value;
#line 92 "Transformations/SparkAst.atg"
                            @c.c.Save();
                            SparkParser p4 = this;
                            p2 = @c.c.CreateFragment();
                            #line default
#line 92 "Transformations/SparkAst.atg"
                            // The argument list is parsed from a sub-fragment starting just after
                            // TAGS.
                            a4 = p4.ArgumentList(in p2);
                            #line default
#line 92 "Transformations/SparkAst.atg"
                            if (AnyTypeMatcherOps.MλIsFail(a4))
                            {
#line 92 "Transformations/SparkAst.atg"
                                // Rolling back here and then resetting means a tag list that does
                                // not parse gives back both keywords as well.
                                @c.c.Rollback();
                            }
                            else
                            {
#line 92 "Transformations/SparkAst.atg"
                                @c.c.Sync();
#line 92 "Transformations/SparkAst.atg"
                                @c.c.Commit();
#line 89 "Transformations/SparkAst.atg"
                                #line default
#line 92 "Transformations/SparkAst.atg"
                                a5 = a4;
                                goto L1;
                            }
                        }
                        else
                        {
#line 91 "Transformations/SparkAst.atg"
                            MλFailed(@c.c.Value);
                        }
                }
            }
            @c.c.Reset(p0);
            goto L2;
            L1: @c.c.SyncParent();

#line 88 "Transformations/SparkAst.atg"
            // The node keeps the keyword node, the TAGS token and the parsed argument list.
            return CreateSetUnsetTags(a2, a3, a5);
            L2:
            return null;
        }

#line 93 "Transformations/SparkAst.atg"
        /// <summary>
        /// Ordered choice: a position (FIRST/AFTER), then a comment, then a mask clause are tried
        /// in that order, and the first that succeeds is returned; only when all three fail does
        /// the inherited option parser run on the same fragment.
        /// </summary>
        protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            int p0 = 0;
            #region Choice1
            {
                SparkPositionIdentifier a1 = null;
                SparkPositionIdentifier a2 = null;

                // Each choice allocates the cursor again from the same input fragment, so every
                // alternative starts from the same position.
                if (s.MλAlloc(out @c))
                {
                    p0 = @c.c.RootIndex;

#line 100 "Transformations/SparkAst.atg"
                    @c.c.Save();
                    SparkParser p3 = this;
#line 100 "Transformations/SparkAst.atg"
                    Fragment<Token> p4 = @c.c.CreateFragment();
                    #line default
#line 100 "Transformations/SparkAst.atg"
                    // PositionIdentifier is not defined in this class; its result is returned as
                    // is when it succeeds.
                    a1 = p3.PositionIdentifier(in p4);
                    #line default
#line 100 "Transformations/SparkAst.atg"
                    if (AnyTypeMatcherOps.MλIsFail(a1))
                    {
#line 100 "Transformations/SparkAst.atg"
                        // A failed alternative is rolled back and control moves straight to the
                        // next choice instead of returning null.
                        @c.c.Rollback();
                        goto L1;
                    }
                    else
                    {
#line 100 "Transformations/SparkAst.atg"
                        @c.c.Sync();
#line 100 "Transformations/SparkAst.atg"
                        @c.c.Commit();
                        #line default
#line 100 "Transformations/SparkAst.atg"
                        a2 = a1;
                        goto L0;
                    }
                }
                @c.c.Reset(p0);
                goto L1;
                L0: @c.c.SyncParent();

#line 93 "Transformations/SparkAst.atg"
                // Returning here ends the choice, so later alternatives are never tried once one
                // succeeds.
                return a2;
            }
            L1:
            #endregion
            #region Choice2
            {
                SqlCommentClause a3 = null;
                SqlCommentClause a4 = null;

                if (s.MλAlloc(out @c))
                {
                    p0 = @c.c.RootIndex;

#line 101 "Transformations/SparkAst.atg"
                    @c.c.Save();
                    SparkParser p5 = this;
#line 101 "Transformations/SparkAst.atg"
                    Fragment<Token> p6 = @c.c.CreateFragment();
                    #line default
#line 101 "Transformations/SparkAst.atg"
                    // The second alternative is the comment clause; an input the position
                    // alternative rejected is tried here from the start.
                    a3 = p5.Comment(in p6);
                    #line default
#line 101 "Transformations/SparkAst.atg"
                    if (AnyTypeMatcherOps.MλIsFail(a3))
                    {
#line 101 "Transformations/SparkAst.atg"
                        @c.c.Rollback();
                        goto L3;
                    }
                    else
                    {
#line 101 "Transformations/SparkAst.atg"
                        @c.c.Sync();
#line 101 "Transformations/SparkAst.atg"
                        @c.c.Commit();
                        #line default
#line 101 "Transformations/SparkAst.atg"
                        a4 = a3;
                        goto L2;
                    }
                }
                @c.c.Reset(p0);
                goto L3;
                L2: @c.c.SyncParent();

#line 101 "Transformations/SparkAst.atg"
                return a4;
            }
            L3:
            #endregion
            #region Choice3
            {
                SparkMaskClause a5 = null;
                SparkMaskClause a6 = null;

                if (s.MλAlloc(out @c))
                {
                    p0 = @c.c.RootIndex;

#line 102 "Transformations/SparkAst.atg"
                    @c.c.Save();
                    SparkParser p7 = this;
#line 102 "Transformations/SparkAst.atg"
                    Fragment<Token> p8 = @c.c.CreateFragment();
                    #line default
#line 102 "Transformations/SparkAst.atg"
                    // The mask clause comes last among the Spark-specific options, so an input
                    // accepted by an earlier alternative never reaches it.
                    a5 = p7.MaskClause(in p8);
                    #line default
#line 102 "Transformations/SparkAst.atg"
                    if (AnyTypeMatcherOps.MλIsFail(a5))
                    {
#line 102 "Transformations/SparkAst.atg"
                        @c.c.Rollback();
                        goto L5;
                    }
                    else
                    {
#line 102 "Transformations/SparkAst.atg"
                        @c.c.Sync();
#line 102 "Transformations/SparkAst.atg"
                        @c.c.Commit();
                        #line default
#line 102 "Transformations/SparkAst.atg"
                        a6 = a5;
                        goto L4;
                    }
                }
                @c.c.Reset(p0);
                goto L5;
                L4: @c.c.SyncParent();

#line 102 "Transformations/SparkAst.atg"
                return a6;
            }
            // All three alternatives failed: control passes to the base implementation with the
            // original fragment, so standard column options still parse.
            L5:
            #endregion

            return base.ColumnDefinitionOption(in s);
        }

#line 104 "Transformations/SparkAst.atg"
        /// <summary>
        /// Parses an optional parameter mode, a name, a type and an optional default clause,
        /// backtracking over the two optional parts so that a failed later step can be retried
        /// without them.
        /// </summary>
        protected override SqlParameterDeclarationValue ParameterDeclarationValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default;
            // Bit 2 of p0 marks that the path without a parameter mode has been taken, and bit 1
            // the same for the default clause; p1 is the root index for the final reset.
            uint p0 = 0;
            int p1 = 0;
            SqlBaseParameterMode a2 = null;
            SqlBaseParameterMode a3 = null;
            SqlName a4 = null;
            SqlName a5 = null;
            SqlDataType a6 = null;
            SqlDataType a7 = null;
            SqlDefaultClause a8 = null;
            SqlDefaultClause a9 = null;
            // a10 and a11 keep the values of a9 and a3 from before each optional part, null at
            // this point, to restore when that part is skipped.
            SqlDefaultClause a10 = a9;
            SqlBaseParameterMode a11 = a3;

            // [ ParameterMode<out mode> ]
            //    Name<out parameter>
            //    Type<out type>
            //    [ DefaultClause<out defaultValue> ]

            if (!s.MλAlloc(out @c))
                goto L1;
            // Recorded once; the reset at the end uses it to give back everything consumed on
            // every path.
            p1 = @c.c.RootIndex;

#line 109 "Transformations/SparkAst.atg"
            // Outer save point before the optional mode; the path without a mode resumes here.
            @c.c.Save();
            // Clearing bit 2 means the no-mode path is still available.
            p0 &= unchecked((uint)~2);
            a11 = a3;
#line 109 "Transformations/SparkAst.atg"
            @c.c.Save();
            SparkParser p3 = this;
#line 109 "Transformations/SparkAst.atg"
            Fragment<Token> p4 = @c.c.CreateFragment();
            #line default
#line 109 "Transformations/SparkAst.atg"
            // The mode is tried first, from a sub-fragment guarded by an inner save point.
            a2 = p3.ParameterMode(in p4);
            #line default
#line 109 "Transformations/SparkAst.atg"
            if (AnyTypeMatcherOps.MλIsFail(a2))
            {
#line 109 "Transformations/SparkAst.atg"
                @c.c.Rollback();
#line 109 "Transformations/SparkAst.atg"
                // A failed mode goes to the handler at L2, which retries from the outer save point
                // with no mode.
                goto L2;
            }
#line 109 "Transformations/SparkAst.atg"
            @c.c.Sync();
#line 109 "Transformations/SparkAst.atg"
            @c.c.Commit();
#line 109 "Transformations/SparkAst.atg"
            #line default
            a3 = a2;
            // Reached either after a mode was accepted or after the handler chose the no-mode
            // path; the name is parsed from the current position in both cases.
            L0:
#line 110 "Transformations/SparkAst.atg"
            @c.c.Save();
            SparkParser p5 = this;
#line 110 "Transformations/SparkAst.atg"
            p4 = @c.c.CreateFragment();
            #line default
#line 110 "Transformations/SparkAst.atg"
            // The name is required: there is no optional-part handling for it.
            a4 = p5.Name(in p4);
            #line default
#line 110 "Transformations/SparkAst.atg"
            if (AnyTypeMatcherOps.MλIsFail(a4))
            {
#line 110 "Transformations/SparkAst.atg"
                @c.c.Rollback();
#line 109 "Transformations/SparkAst.atg"
                // A failed name also goes to the mode handler, so if a mode had consumed tokens,
                // the parse is tried again with no mode. Example: if ParameterMode accepted the
                // first token and Name or Type then failed, the second pass reads that first token
                // as the Name.
                goto L2;
            }
#line 110 "Transformations/SparkAst.atg"
            @c.c.Sync();
#line 110 "Transformations/SparkAst.atg"
            @c.c.Commit();
#line 109 "Transformations/SparkAst.atg"
            #line default
#line 110 "Transformations/SparkAst.atg"
            a5 = a4;
#line 111 "Transformations/SparkAst.atg"
            @c.c.Save();
            SparkParser p6 = this;
#line 111 "Transformations/SparkAst.atg"
            p4 = @c.c.CreateFragment();
            #line default
#line 111 "Transformations/SparkAst.atg"
            // The type is required and parsed right after the name.
            a6 = p6.Type(in p4);
            #line default
#line 111 "Transformations/SparkAst.atg"
            if (AnyTypeMatcherOps.MλIsFail(a6))
            {
#line 111 "Transformations/SparkAst.atg"
                @c.c.Rollback();
#line 109 "Transformations/SparkAst.atg"
                // Like a failed name, a failed type sends control back to try the no-mode path.
                goto L2;
            }
#line 111 "Transformations/SparkAst.atg"
            @c.c.Sync();
#line 111 "Transformations/SparkAst.atg"
            @c.c.Commit();
#line 109 "Transformations/SparkAst.atg"
            #line default
#line 111 "Transformations/SparkAst.atg"
            a7 = a6;
#line 112 "Transformations/SparkAst.atg"
            // Outer save point before the optional default clause; a missing default resumes here.
            @c.c.Save();
            // Clearing bit 1 allows the no-default path once for this pass.
            p0 &= unchecked((uint)~1);
            a10 = a9;
#line 112 "Transformations/SparkAst.atg"
            @c.c.Save();
            SparkParser p7 = this;
#line 112 "Transformations/SparkAst.atg"
            p4 = @c.c.CreateFragment();
            #line default
#line 112 "Transformations/SparkAst.atg"
            // The default clause is tried from a sub-fragment guarded by its own inner save point.
            a8 = p7.DefaultClause(in p4);
            #line default
#line 112 "Transformations/SparkAst.atg"
            if (AnyTypeMatcherOps.MλIsFail(a8))
            {
#line 112 "Transformations/SparkAst.atg"
                // A failed default is rolled back and control falls into the handler below instead
                // of failing the declaration.
                @c.c.Rollback();
            }
            else
            {
#line 112 "Transformations/SparkAst.atg"
                @c.c.Sync();
#line 112 "Transformations/SparkAst.atg"
                @c.c.Commit();
#line 112 "Transformations/SparkAst.atg"
                #line default
                a9 = a8;
                goto L3;
            }
            // The first time the default fails, bit 1 is clear, so the declaration is accepted
            // without it.
            L1:
#line 113 "Transformations/SparkAst.atg"
            if ((p0 & 1) == 0)
            {
#line 113 "Transformations/SparkAst.atg"
                p0 |= 1;
#line 113 "Transformations/SparkAst.atg"
                // Restore returns to the position after the type; a9 is reset to null before going
                // to the success path.
                @c.c.Restore();
                a9 = a10;
                goto L3;
            }
            else
            {
#line 113 "Transformations/SparkAst.atg"
                @c.c.Rollback();
            }
            // The first visit sets bit 2 and retries from the name with no mode; a second visit
            // means the no-mode path has also failed.
            L2:
#line 109 "Transformations/SparkAst.atg"
            if ((p0 & 2) == 0)
            {
#line 109 "Transformations/SparkAst.atg"
                p0 |= 2;
#line 109 "Transformations/SparkAst.atg"
                @c.c.Restore();
                a3 = a11;
                // Going back to L0 reruns the name, type and default steps; a3 is null so the node
                // will have no mode.
                goto L0;
            }
            else
            {
#line 109 "Transformations/SparkAst.atg"
                @c.c.Rollback();
            }
            // Reached only when every path has failed: the cursor is rewound to the root index and
            // null is returned.
            @c.c.Reset(p1);
            goto L4;
            L3: @c.c.SyncParent();

#line 99 "Transformations/SparkAst.atg"
            // Example: for a name, a type and a default, a3 is null, a5 is the name, a7 the type
            // and a9 the default clause.
            return CreateParameterDeclarationValue(a3, a5, a7, a9);
            L4:
            return null;
        }

        #endregion
    }
}
