/*
 * Parses the target of a comment statement for the Pg dialect by trying alternatives in order over
 * a token fragment, and parses the ACCESS METHOD, AGGREGATE and CAST targets in detail. Every rule
 * follows one pattern. MλAlloc opens a cursor on the incoming fragment, and each sub-rule gets a
 * child fragment created after Save. A failed sub-result is followed by Rollback; a success by
 * Sync and Commit, with SyncParent just before a result is returned. Otherwise the rule calls
 * Reset(rootIndex) and returns null, which callers read as no match.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Tries sixteen alternatives in a fixed order and returns the first one that does not
        /// fail. An earlier alternative therefore wins over any later one that would accept the
        /// same tokens, so reordering these blocks can change which node type a statement produces.
        /// Null is returned only after every alternative has failed.
        /// </summary>
        protected override ISqlCommentType CommentObject(in Fragment<Token> s)
        {
            // rootIndex starts at 0, so if MλAlloc returns false for a block, the Reset after that
            // block receives 0 rather than a recorded root index.
            CursorForFragment<Token> cursor = new CursorForFragment<Token>();
            int rootIndex = 0;
            Fragment<Token> fragment;

            // Each block allocates afresh from the unchanged input s, so every alternative starts
            // from the same input as the first rather than from wherever a failed attempt stopped.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Save is always followed by exactly one outcome: Rollback when the sub-rule
                // fails, or Sync and Commit when it succeeds.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnObject commentOnObject = CommentOnObject(in fragment);
                // A failed alternative does not return. Control leaves the block, reaches the
                // Reset below, and goes on to the next alternative.
                if (MatcherOps.MλIsFail(commentOnObject))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // On success the order is Sync, Commit, then SyncParent, and the result is
                    // returned at once without trying any later alternative.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnObject;
                }
            }
            // Runs after a failed alternative or a failed allocation, using the root index
            // recorded for that block, before the next alternative is tried.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnAccess commentOnAccess = CommentOnAccess(in fragment);
                if (MatcherOps.MλIsFail(commentOnAccess))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnAccess;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnAggregate commentOnAggregate = CommentOnAggregate(in fragment);
                if (MatcherOps.MλIsFail(commentOnAggregate))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnAggregate;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnCast commentOnCast = CommentOnCast(in fragment);
                if (MatcherOps.MλIsFail(commentOnCast))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnCast;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnConstraint commentOnConstraint = CommentOnConstraint(in fragment);
                if (MatcherOps.MλIsFail(commentOnConstraint))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnConstraint;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnEvent commentOnEvent = CommentOnEvent(in fragment);
                if (MatcherOps.MλIsFail(commentOnEvent))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnEvent;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnForeign commentOnForeign = CommentOnForeign(in fragment);
                if (MatcherOps.MλIsFail(commentOnForeign))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnForeign;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // This alternative yields a SqlCommentOnRoutineArgType rather than a Pg-prefixed
                // node. Like every other result here, it is returned through the ISqlCommentType
                // return type.
                SqlCommentOnRoutineArgType commentOnObjectArgType = CommentOnObjectArgType(in fragment);
                if (MatcherOps.MλIsFail(commentOnObjectArgType))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnObjectArgType;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnLargeObject commentOnLargeObject = CommentOnLargeObject(in fragment);
                if (MatcherOps.MλIsFail(commentOnLargeObject))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnLargeObject;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Unlike the other alternatives, CommentOnMaterializedView takes the fragment by
                // ref, and its result is typed only as ISqlCommentType. The same success and
                // failure handling applies to it.
                ISqlCommentType commentOnMaterializedView = CommentOnMaterializedView(ref fragment);
                if (MatcherOps.MλIsFail(commentOnMaterializedView))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnMaterializedView;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnOperatorFunction commentOnOperatorFunction = CommentOnOperatorFunction(in fragment);
                if (MatcherOps.MλIsFail(commentOnOperatorFunction))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnOperatorFunction;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnOperatorUsing commentOnOperatorUsing = CommentOnOperatorUsing(in fragment);
                if (MatcherOps.MλIsFail(commentOnOperatorUsing))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnOperatorUsing;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnObjectOn commentOnObjectOn = CommentOnObjectOn(in fragment);
                if (MatcherOps.MλIsFail(commentOnObjectOn))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnObjectOn;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnLanguage commentOnLanguage = CommentOnLanguage(in fragment);
                if (MatcherOps.MλIsFail(commentOnLanguage))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnLanguage;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnText commentOnText = CommentOnText(in fragment);
                if (MatcherOps.MλIsFail(commentOnText))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnText;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgCommentOnTransform commentOnTransform = CommentOnTransform(in fragment);
                if (MatcherOps.MλIsFail(commentOnTransform))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return commentOnTransform;
                }
            }
            cursor.c.Reset(rootIndex);

            // Null is the only failure signal of this method. No alternative's partial result
            // survives past its Reset.
            return null;
        }

        /// <summary>
        /// Matches the token sequence ACCESS, METHOD, name. For example, the tokens ACCESS METHOD
        /// btree, with Name accepting btree, give CreateCommentOnAccess(accessToken, methodToken,
        /// name). A wrong keyword is passed to MλFailed and ends in Reset and null, as does running
        /// out of tokens or a failed Name.
        /// </summary>
        protected virtual PgCommentOnAccess CommentOnAccess(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new CursorForFragment<Token>();
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // When MoveNext returns false no token is tested at all, and control goes straight
                // to Reset and null.
                if (cursor.c.MoveNext())
                {
                    // A null Value counts as no match; MλMatch is only called on a non-null token,
                    // and the null is still passed to MλFailed.
                    bool accessMatched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ACCESS, this, default(RObjectType));
                    if (!accessMatched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        // The matched token is kept so the resulting node is built from the exact
                        // source token rather than a new one.
                        Token accessToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool methodMatched = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._METHOD, this, default(RObjectType));
                            if (!methodMatched)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                Token methodToken = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Token> nameFragment = cursor.c.CreateFragment();
                                // Name takes its fragment by ref, while the rules in this file
                                // take theirs with in.
                                SqlName name = Name(ref nameFragment);
                                if (MatcherOps.MλIsFail(name))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    // This return is reached only after ACCESS, METHOD and a name
                                    // have all matched, in that order.
                                    return CreateCommentOnAccess(accessToken, methodToken, name);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches AGGREGATE, a name, a left parenthesis, an aggregate signature and a right
        /// parenthesis. For example, with Name accepting myagg, the tokens AGGREGATE myagg ( * )
        /// pass each step, and the signature step returns a PgAggregateSignatureAll for *. Any step
        /// that fails ends in Reset and null, even after earlier sub-rules have committed.
        /// </summary>
        protected virtual PgCommentOnAggregate CommentOnAggregate(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new CursorForFragment<Token>();
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The AGGREGATE keyword is matched with the unqualified Tokens._AGGREGATE,
                    // while the parentheses use the AnsiTokens alias.
                    bool aggregateMatched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._AGGREGATE, this, default(RObjectType));
                    if (!aggregateMatched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token aggregateToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlName name = Name(ref fragment);
                        if (MatcherOps.MλIsFail(name))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            // The name is committed here, but SyncParent is deferred until the
                            // closing parenthesis has matched. The whole rule still ends in Reset
                            // and null if anything after the name fails.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (cursor.c.MoveNext())
                            {
                                bool leftParMatched = cursor.c.Value is not null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
                                if (!leftParMatched)
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    Token leftPar = cursor.c.Value;
                                    cursor.c.Save();
                                    // The fragment variable is reused for the signature and is
                                    // created only after the left parenthesis has been matched.
                                    fragment = cursor.c.CreateFragment();
                                    PgAggregateSignature signature = AggregateSignature(in fragment);
                                    if (MatcherOps.MλIsFail(signature))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        if (cursor.c.MoveNext())
                                        {
                                            // The right parenthesis must be the very next token
                                            // after the signature. A missing or different token
                                            // fails the whole rule, not just this step.
                                            bool rightParMatched = cursor.c.Value is not null
                                                && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
                                            if (!rightParMatched)
                                            {
                                                MλFailed(cursor.c.Value);
                                            }
                                            else
                                            {
                                                MλMatched(cursor.c.Value);
                                                Token rightPar = cursor.c.Value;
                                                cursor.c.SyncParent();
                                                // The node receives all five parts, including both
                                                // parenthesis tokens, so the source tokens of the
                                                // full target are kept.
                                                return CreateCommentOnAggregate(aggregateToken, name, leftPar, signature, rightPar);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Ordered choice between the star form and the argument-type form, with the star tried
        /// first. With the tokens *, AggregateSignatureAll matches and is returned. With a type
        /// name such as integer, the TIMES test fails, the first block rolls back and resets, and
        /// AggregateSignatureWithArgType is tried on the same input s.
        /// </summary>
        protected virtual PgAggregateSignature AggregateSignature(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new CursorForFragment<Token>();
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The PgAggregateSignatureAll result is returned directly as the method's
                // PgAggregateSignature, so both forms reach the caller through one type.
                PgAggregateSignatureAll signatureAll = AggregateSignatureAll(in fragment);
                if (MatcherOps.MλIsFail(signatureAll))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return signatureAll;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgAggregateSignature signatureWithArgType = AggregateSignatureWithArgType(in fragment);
                if (MatcherOps.MλIsFail(signatureWithArgType))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return signatureWithArgType;
                }
            }
            cursor.c.Reset(rootIndex);
            // Null here means neither form matched, which makes CommentOnAggregate fail too.
            return null;
        }
        /// <summary>
        /// Accepts exactly one token, which must match AnsiTokens._TIMES. Anything else, or an
        /// empty input, gives null.
        /// </summary>
        protected virtual PgAggregateSignatureAll AggregateSignatureAll(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new CursorForFragment<Token>();
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool timesMatched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType));
                    if (!timesMatched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token timesToken = cursor.c.Value;
                        // No sub-rule is called, so there is no Save, Sync or Commit; SyncParent
                        // alone follows the single matched token.
                        cursor.c.SyncParent();
                        return CreateAggregateSignatureAll(timesToken);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Delegates to CastSpecification, which takes the fragment by ref, and accepts only a
        /// result that is a SqlCastSpecification. That result is wrapped by CreateCommentOnCast.
        /// </summary>
        protected virtual PgCommentOnCast CommentOnCast(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new CursorForFragment<Token>();
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlExpr expr = CastSpecification(ref fragment);
                if (MatcherOps.MλIsFail(expr))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The as conversion gives null for any other SqlExpr type. In that case
                    // control skips the return and falls through to Reset and null, even though
                    // Sync and Commit have already run.
                    SqlCastSpecification castSpecification = expr as SqlCastSpecification;
                    if (castSpecification is not null)
                    {
                        cursor.c.SyncParent();
                        return CreateCommentOnCast(castSpecification);
                    }
                }
            }
            // Reached when allocation fails, when CastSpecification fails, or when its result is
            // not a SqlCastSpecification.
            cursor.c.Reset(rootIndex);
            return null;
        }

    }
}
