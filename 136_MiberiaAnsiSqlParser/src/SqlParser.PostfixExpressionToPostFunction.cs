/*
 * Parses the postfix forms that can follow an already parsed SQL expression. Each method takes
 * that left operand and a token fragment, and returns a new node or null. PostfixExpression tries
 * its alternatives in a fixed order: composite function suffixes, array access, OutExpr, COLLATE,
 * argument lists, interval qualifier, dot-name invocation, explicit cast, qualified names and the
 * outer join marker. Every alternative follows the same cursor protocol. It allocates a cursor
 * from the fragment, records RootIndex, calls Save and parses a child fragment. On success it
 * calls Sync, Commit and SyncParent; on failure it calls Rollback, then Reset to the recorded
 * index. QualifiedExpression and CompositeFunction collect repeated pieces into lists, and
 * NameExpr and PostFunction supply single pieces.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser
{

    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {


        /// <summary>
        /// Returns the first postfix form that parses, so the order of the blocks decides which
        /// reading wins. For example, a SqlFunctionExpr followed by post functions becomes a
        /// composite before array access or argument lists are tried. If no form matches, it
        /// returns null after a final reset to the last recorded RootIndex.
        /// </summary>
        protected virtual SqlExpr PostfixExpression(SqlExpr left, in Fragment<Token> s)
        {
            // One cursor is shared by every alternative below and passed by ref to each MλAlloc
            // call, whose result decides whether that alternative runs at all.
            var cursor = default(CursorForFragment<Token>);
            uint flags = 0;
            // Holds the RootIndex recorded when the latest alternative began; each failed
            // alternative resets to it before the next one is tried.
            int restoreIndex = 0;
            Fragment<Token> fragment;

            // Composite suffixes are tried only when left is a function call, because
            // CompositeFunction rebuilds the call from its Name and ArgumentList.
            if (left is SqlFunctionExpr functionExpr)
            {
                if (s.MλAlloc(ref cursor))
                {
                    restoreIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlCompositeFunction composite = this.CompositeFunction(in fragment, functionExpr);
                    if (!FailOps.MλIsFail(composite))
                    {
                        // This success sequence ends every successful branch in this file: Sync
                        // and Commit close the child's save, and SyncParent runs before returning
                        // the node.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return composite;
                    }

                    // On failure the child's save is discarded, and the Reset after this block
                    // puts the cursor back at restoreIndex for the next alternative.
                    cursor.c.Rollback();
                }

                cursor.c.Reset(restoreIndex);
            }

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlExpr arrayAccess = this.ArrayAccess(left, in fragment);
                if (!FailOps.MλIsFail(arrayAccess))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return arrayAccess;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlExprOut outExpr = this.OutExpr(left, in fragment);
                if (!FailOps.MλIsFail(outExpr))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return outExpr;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Collate parses only the collation clause, so the node joining it to left is
                // built here with CreateExprCollate.
                SqlCollate collate = this.Collate(in fragment);
                if (!FailOps.MλIsFail(collate))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateExprCollate(left, collate);
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            // Argument lists are attached only when IsInvocableCallee accepts left; otherwise this
            // whole block is skipped.
            if (IsInvocableCallee(left))
            {
                if (s.MλAlloc(ref cursor))
                {
                    restoreIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlArgumentList argumentList = this.ArgumentList(in fragment);
                    if (!FailOps.MλIsFail(argumentList))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateFunctionExpr(left, argumentList);
                    }

                    cursor.c.Rollback();
                }

                cursor.c.Reset(restoreIndex);
            }

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // An interval qualifier directly after the value is combined with left by
                // CreateValueExpressionInterval.
                SqlIntervalQualifier intervalQualifier = this.IntervalQualifier(in fragment);
                if (!FailOps.MλIsFail(intervalQualifier))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateValueExpressionInterval(left, intervalQualifier);
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            // State for the dot-name invocation form. arguments stays null unless an argument list
            // parses, and savedArguments keeps the value that the fallback below returns.
            Token dot = null;
            SqlName name = null;
            SqlArgumentList arguments = null;
            SqlArgumentList savedArguments = arguments;
            // Starts as false and is also cleared when a fragment is allocated. It is set only
            // after a dot and a name have matched and the argument list then failed. A lone
            // dot, or a dot without a valid name, therefore never reaches the fallback.
            bool tryWithoutArguments = false;
            // Matches a dot, then a Name, then an ArgumentList; when all three match, a direct
            // invocation is returned at once.
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                tryWithoutArguments = false;
                // With no token left, tryWithoutArguments stays false and this form simply fails.
                if (cursor.c.MoveNext())
                {
                    bool isDot = cursor.c.Value != null &&
                                 cursor.c.Value.MλMatch(Tokens._DOT, this, default(RObjectType));
                    if (!isDot)
                    {
                        // A token other than a dot is reported through MλFailed, and the block
                        // ends without any child parse.
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        dot = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlName nameResult = this.Name(in fragment);
                        if (FailOps.MλIsFail(nameResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            name = nameResult;
                            cursor.c.Save();
                            // Clearing bit 0 here means the bit is always clear whenever
                            // tryWithoutArguments is set, so the fallback below always returns
                            // once a dot and a name have matched.
                            flags &= ~1u;
                            savedArguments = arguments;
                            // A second save is stacked for the argument attempt, so its Rollback
                            // undoes only that attempt and leaves the save made after the name for
                            // the fallback's Restore.
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlArgumentList argumentsResult = this.ArgumentList(in fragment);
                            if (!FailOps.MλIsFail(argumentsResult))
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                arguments = argumentsResult;
                                cursor.c.SyncParent();
                                return CreateDirectInvocation(left, dot, name, arguments);
                            }

                            cursor.c.Rollback();
                            tryWithoutArguments = true;
                        }
                    }
                }
            }

            // Worked case: left followed by .foo with no argument list. The list fails, bit 0 is
            // clear, and the method returns CreateDirectInvocation(left, dot, foo, null), because
            // savedArguments was copied from the still-null arguments.
            if (tryWithoutArguments)
            {
                if ((flags & 1u) == 0u)
                {
                    flags |= 1u;
                    // Restore returns to the save taken right after the name, so tokens examined
                    // by the failed argument attempt are left for the caller.
                    cursor.c.Restore();
                    arguments = savedArguments;
                    cursor.c.SyncParent();
                    return CreateDirectInvocation(left, dot, name, arguments);
                }

                cursor.c.Rollback();
            }

            // Execution reaches this point only when the dot-name form did not return.
            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // ExplicitCast looks for a double colon and a type after left.
                SqlExpr explicitCast = this.ExplicitCast(left, in fragment);
                if (!FailOps.MλIsFail(explicitCast))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return explicitCast;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Runs only after the dot-name form declined, for example when a dot is followed
                // by something Name rejects; this form reads its names through NameExpr instead.
                SqlExpr qualifiedExpression = this.QualifiedExpression(left, in fragment);
                if (!FailOps.MλIsFail(qualifiedExpression))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return qualifiedExpression;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The outer join marker is tried last, so every other postfix form takes
                // precedence over it.
                SqlExpr outerJoin = this.ExprOuterJoin(left, in fragment);
                if (!FailOps.MλIsFail(outerJoin))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return outerJoin;
                }

                cursor.c.Rollback();
            }

            // Every alternative failed, so the method resets and reports no postfix form.
            cursor.c.Reset(restoreIndex);
            return null;
        }

        /// <summary>
        /// Collects one or more dot-name pairs after left into the parallel lists dots0 and names0;
        /// for example, .a.b gives two dot tokens and two name expressions. It returns null when
        /// not even the first pair completes.
        /// </summary>
        protected virtual SqlExpr QualifiedExpression(SqlExpr left, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint flags = 0;
            int restoreIndex = 0;
            IList<Token> dots0 = null;
            SqlExpr expr = null;
            IList<SqlExpr> names0 = null;
            // Holds list counts taken before each round's token is checked; after the loop they
            // are used to trim anything added by a round that did not finish.
            ax<int, int> lengths = null;
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                // Bit 0 of flags records that at least one complete dot-name pair has matched.
                flags &= ~1u;
                bool reachedEnd = false;
                while (true)
                {
                    // Each round opens a save. The loop commits it after a full pair, and the
                    // Rollback after the loop discards it for the unfinished last round.
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        // End of input: this round added nothing to either list, which is why the
                        // trim below is skipped in this case.
                        reachedEnd = true;
                        break;
                    }

                    lengths = new ax<int, int>(names0 == null ? 0 : names0.Count, dots0 == null ? 0 : dots0.Count);
                    bool isDot = cursor.c.Value != null &&
                                 cursor.c.Value.MλMatch(Tokens._DOT, this, default(RObjectType));
                    if (!isDot)
                    {
                        this.MλFailed(cursor.c.Value);
                        break;
                    }

                    this.MλMatched(cursor.c.Value);
                    // The dot is added before its name is known to parse. If NameExpr then fails,
                    // the trim after the loop removes it, so .a. keeps one dot rather than two.
                    RuntimeOps.AddBinding<Token, Token>(ref dots0, cursor.c.Value);
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    expr = this.NameExpr(in fragment);
                    if (FailOps.MλIsFail(expr))
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    cursor.c.Sync();
                    cursor.c.Commit();
                    RuntimeOps.AddBinding<SqlExpr, SqlExpr>(ref names0, expr);
                    flags |= 1u;
                    // This second Commit closes the round's own save, so the pair is kept before
                    // the next round begins.
                    cursor.c.Commit();
                }

                // Undoes the unfinished last round, giving back its dot if one was read, so the
                // cursor stays just after the last complete pair.
                cursor.c.Rollback();
                if (!reachedEnd)
                {
                    RuntimeOps.SetLength<SqlExpr>(names0, lengths.names);
                    RuntimeOps.SetLength<Token>(dots0, lengths.dots);
                }

                if ((flags & 1u) != 0u)
                {
                    cursor.c.SyncParent();
                    return CreateQualifiedExpression(left, dots0, names0);
                }
            }

            cursor.c.Reset(restoreIndex);
            return null;
        }

        /// <summary>
        /// Matches exactly a left paren, a plus and a right paren in a row after left, and keeps
        /// all three tokens for the node. Any mismatch or end of input returns null after the
        /// reset.
        /// </summary>
        protected virtual SqlExpr ExprOuterJoin(SqlExpr left, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restoreIndex = 0;
            Token D_9 = null;
            Token D_10 = null;
            Token D_11 = null;
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Each token check reports a hit through MλMatched or a miss through MλFailed
                    // before the method decides whether to continue.
                    bool isLeftParen = cursor.c.Value != null &&
                                       cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                    if (!isLeftParen)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        D_9 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isPlus = cursor.c.Value != null &&
                                          cursor.c.Value.MλMatch(Tokens._PLUS, this, default(RObjectType));
                            if (!isPlus)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                D_10 = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool isRightParen = cursor.c.Value != null &&
                                                        cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                                    if (!isRightParen)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        D_11 = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateExprOuterJoin(left,
                                            D_9, D_10, D_11);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(restoreIndex);
            return null;
        }

        /// <summary>
        /// Returns a host parameter name if one parses; otherwise it returns a single-name
        /// expression built from one identifier-like token.
        /// </summary>
        protected virtual SqlExpr NameExpr(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint flags = 0;
            int restoreIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlHostParameterName hostParameterName = this.HostParameterName(in fragment);
                if (!FailOps.MλIsFail(hostParameterName))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return hostParameterName;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            Token D_0 = null;
            bool matched = false;
            // Second alternative: a single token is tested against three identifier kinds in turn.
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                // No token is available, so the method resets and returns null without reaching
                // the checks below.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(restoreIndex);
                    return null;
                }

                cursor.c.Save();
                // Both bits are cleared for this attempt: bit 0 marks the quoted check as done and
                // bit 1 the multiline quoted check, so each is tried at most once.
                flags &= ~2u;
                flags &= ~1u;
                matched = cursor.c.Value != null &&
                          cursor.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            // Reached only if the token was not a plain identifier; the same token is tested again
            // as a quoted identifier.
            if (!matched && (flags & 1u) == 0u)
            {
                flags |= 1u;
                matched = cursor.c.Value != null &&
                          cursor.c.Value.MλMatch(Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if (!matched && (flags & 2u) == 0u)
            {
                flags |= 2u;
                matched = cursor.c.Value != null &&
                          cursor.c.Value.MλMatch(Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            // D_0 is whichever token matched, and CreateSingleNameExpr receives that raw token
            // regardless of which of the three kinds it was.
            if (matched)
            {
                D_0 = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateSingleNameExpr(D_0);
            }

            cursor.c.Rollback();
            cursor.c.Reset(restoreIndex);
            return null;
        }

        /// <summary>
        /// Matches a double colon followed by a Type after the left expression and passes the colon
        /// token to the node. A colon without a valid type returns null after the reset.
        /// </summary>
        protected virtual SqlExpr ExplicitCast(SqlExpr leftExpression, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restoreIndex = 0;
            Token D_14 = null;
            SqlDataType dataType = null;
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isDoubleColon = cursor.c.Value != null &&
                                         cursor.c.Value.MλMatch(Tokens._DOUBLECOLON, this, default(RObjectType));
                    if (!isDoubleColon)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        D_14 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        dataType = this.Type(in fragment);
                        if (FailOps.MλIsFail(dataType))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateExplicitCast(leftExpression, D_14, dataType);
                        }
                    }
                }
            }

            cursor.c.Reset(restoreIndex);
            return null;
        }

        /// <summary>
        /// Parses a run of one or more post functions after a function call and rebuilds the call
        /// with them; a call followed by two post functions gives a list of two. With none it
        /// returns null, and PostfixExpression moves on to the next alternative.
        /// </summary>
        protected virtual SqlCompositeFunction CompositeFunction(in Fragment<Token> s, SqlFunctionExpr expr)
        {
            var cursor = default(CursorForFragment<Token>);
            uint flags = 0;
            int restoreIndex = 0;
            ISqlPostFunction postFunction = null;
            IList<ISqlPostFunction> functions0 = null;
            // Holds the list count after the last successful round; the list is trimmed to this
            // count when the loop ends.
            int length0 = 0;
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                flags &= ~1u;
                length0 = functions0 == null ? 0 : functions0.Count;
                while (true)
                {
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // The loop stops at the first PostFunction failure; that round is rolled back
                    // and adds nothing to the list.
                    postFunction = this.PostFunction(in fragment);
                    if (FailOps.MλIsFail(postFunction))
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    cursor.c.Sync();
                    cursor.c.Commit();
                    RuntimeOps.AddBinding<ISqlPostFunction, ISqlPostFunction>(ref functions0, postFunction);
                    flags |= 1u;
                    length0 = functions0 == null ? 0 : functions0.Count;
                }

                // Bit 0 is set only after at least one post function was added, so an empty run
                // never produces a composite.
                if ((flags & 1u) != 0u)
                {
                    RuntimeOps.SetLength<ISqlPostFunction>(functions0, length0);
                    cursor.c.SyncParent();
                    return CreateCompositeFunction(expr.Name, expr.ArgumentList, functions0);
                }
            }

            cursor.c.Reset(restoreIndex);
            return null;
        }

        /// <summary>
        /// Tries OverExpression, NullTreatment, WithinGroup and WithOrdinality in that order and
        /// returns the first that parses as an ISqlPostFunction. If none matches, it returns null
        /// after resetting to the last recorded RootIndex.
        /// </summary>
        protected virtual ISqlPostFunction PostFunction(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restoreIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlOverExpression overExpression = this.OverExpression(in fragment);
                if (!FailOps.MλIsFail(overExpression))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return overExpression;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlNullTreatment nullTreatment = this.NullTreatment(in fragment);
                if (!FailOps.MλIsFail(nullTreatment))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return nullTreatment;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlWithinGroup withinGroup = this.WithinGroup(in fragment);
                if (!FailOps.MλIsFail(withinGroup))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return withinGroup;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);

            if (s.MλAlloc(ref cursor))
            {
                restoreIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlWithOrdinality withOrdinality = this.WithOrdinality(in fragment);
                if (!FailOps.MλIsFail(withOrdinality))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return withOrdinality;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(restoreIndex);
            return null;
        }
    }
}
