/*
 * Parses Scala lambda, throw, while and other Expr1-level expressions from a token fragment into
 * Scl AST nodes, as part of the partial ScalaParser. Each method allocates a cursor over its
 * fragment and tries its alternatives in a fixed order. Each sub-parse is bracketed by Save, then
 * Rollback on failure or Sync and Commit on success, and a successful method calls SyncParent
 * before building its node. When nothing matches, the cursor is reset to the start position and
 * null is returned. Expr1 dispatches to ThrowExpr1 and WhileExpr1 among others, while ExprLambdaId
 * handles its optional tokens through local functions that share its flags and captured results.
 */
namespace Snowflake.SnowConvert.Scala.Parser
{
    using Snowflake.SnowConvert.Scala.AST;

    using Zenletia.Parsers.Coco;

    using Zenletia.Common.AST;

    using Zenletia.Common.Tools.Parser;

    using Zenletia.Matchine.Runtime;

    using Zenletia.Matchine.Runtime.Collections;

    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

    using Zenletia.Matchine.Runtime.Matcher;

    using System.Collections.Generic;

    
    public partial class ScalaParser : BaseParser<SclSource>
    {
        
        /// <summary>
        /// Parses an identifier-parameter lambda in two forms tried in turn: first a body of one or
        /// more Expr after "=&gt;", then a single-expression body. Within each form, "implicit" and
        /// the ": Type" annotation are optional, handled by trying with the element and, on
        /// failure, restoring and trying without it. The local functions capture cursor, flags and
        /// the result variables, so a retry sees and overwrites whatever the previous attempt left
        /// behind.
        /// </summary>
        private SclExprLambdaId ExprLambdaId(in Fragment<Token> fragment)
        {
            // The cursor starts as default and is set up by MλAlloc; every alternative below
            // reallocates it from the same fragment.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            
            // Bit flags shared with the local functions: 1 means the multi-expression body got at
            // least one Expr, 2 and 8 mean the without-type retry has been used for the multi and
            // single forms, and 4 and 16 mean the without-implicit retry is used up, or there was
            // no token to try, for the multi and single forms.
            uint flags = 0;
            // Start index of the fragment in the root token stream; each failed alternative resets
            // the cursor here so the next one starts from the same token.
            int position = 0;
            
            // First alternative is a lone "_" token; if it does not match, the failure is recorded
            // and control falls through to the identifier-based forms below.
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(/* "_" */  Tokens._UNDERSCORE, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        cursor.c.SyncParent();
                        return null;
                    }
                }
            }
            
            // Rewind to the fragment start before the multi-expression form, since the "_" test
            // may have advanced the cursor.
            cursor.c.Reset(position);
            
            Token implicitToken = null;
            SclIdent identResult = null;
            SclIdent name = null;
            SclColonType colonTypeResult = null;
            SclColonType colonType = null;
            Token arrow = null;
            SclExpr exprResult = null;
            // body stays null until the first Expr is appended through AddBinding, which takes it
            // by ref.
            IList<SclExpr> body = null;
            int bodyLength = 0;
            // Snapshots taken before the optional parts are tried, so a retry can put colonType
            // and implicitToken back to their earlier values.
            SclColonType savedColonType = colonType;
            Token savedImplicitToken = implicitToken;
            bool matched = false;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                // This Save marks the point before the optional "implicit" keyword; the Restore in
                // the retry below returns here to parse the form without it.
                cursor.c.Save();
                bool implicitFailed = false;
                
                // With no token left, bit 4 is set so the without-implicit retry below is skipped;
                // MatchFromIdent is still called because implicitFailed stays false.
                if (!cursor.c.MoveNext())
                {
                    flags |= 4u;
                }
                else
                {
                    flags &= ~4u;
                    savedImplicitToken = implicitToken;
                    
                    // The keyword is optional: a mismatch only sets implicitFailed, which skips
                    // the first MatchFromIdent call and leaves the retry below to parse from the
                    // identifier.
                    if (cursor.c.Value?.MλMatch(/* "implicit" */  Tokens._IMPLICIT, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                        implicitFailed = true;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        implicitToken = cursor.c.Value;
                    }
                }
                
                // Short-circuit: MatchFromIdent runs here only when "implicit" was consumed or no
                // token was left, so this is the with-implicit attempt.
                matched = !implicitFailed && MatchFromIdent();
            }
            else
            {
                // When no cursor can be allocated, only the without-type retry is attempted.
                matched = RetryWithoutColonType();
            }
            
            // Second attempt without "implicit". For "x => f(x)", the first attempt fails because
            // "x" is not "implicit" and bit 4 is still clear. The cursor is restored to before "x"
            // and implicitToken is reset to its null snapshot. MatchFromIdent then parses x, and
            // if no type follows, the colon-type retry matches "=>" and parses f(x) as the body.
            if (!matched && (flags & 4u) == 0u)
            {
                cursor.c.Restore();
                flags |= 4u;
                implicitToken = savedImplicitToken;
                matched = MatchFromIdent();
            }
            
            // SyncParent is called before the node is built, as on every success path in this
            // file.
            if (matched)
            {
                cursor.c.SyncParent();
                return CreateExprLambdaId(implicitToken, name, colonType, arrow, body);
            }
            
            // Both multi-expression attempts failed: discard the saved state and rewind to the
            // fragment start for the single-expression form.
            cursor.c.Rollback();
            cursor.c.Reset(position);
            
            // Separate variables for the single-expression form, so values captured by the failed
            // multi-expression attempt are not used in its result.
            Token singleImplicitToken = null;
            SclIdent singleIdentResult = null;
            SclIdent singleName = null;
            SclColonType singleColonTypeResult = null;
            SclColonType singleColonType = null;
            Token singleArrow = null;
            SclExpr singleBodyResult = null;
            SclExpr singleBody = null;
            SclColonType savedSingleColonType = singleColonType;
            Token savedSingleImplicitToken = singleImplicitToken;
            matched = false;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                bool implicitFailed = false;
                
                // Same optional-"implicit" handling as the multi-expression form, tracked by bit
                // 16 instead of bit 4.
                if (!cursor.c.MoveNext())
                {
                    flags |= 16u;
                }
                else
                {
                    flags &= ~16u;
                    savedSingleImplicitToken = singleImplicitToken;
                    
                    if (cursor.c.Value?.MλMatch(/* "implicit" */  Tokens._IMPLICIT, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                        implicitFailed = true;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        singleImplicitToken = cursor.c.Value;
                    }
                }
                
                matched = !implicitFailed && MatchSingleFromIdent();
            }
            else
            {
                matched = RetrySingleWithoutColonType();
            }
            
            // Retry without "implicit", restoring to the Save taken before the keyword, as in the
            // multi-expression form.
            if (!matched && (flags & 16u) == 0u)
            {
                cursor.c.Restore();
                flags |= 16u;
                singleImplicitToken = savedSingleImplicitToken;
                matched = MatchSingleFromIdent();
            }
            
            if (matched)
            {
                cursor.c.SyncParent();
                // The single form passes one SclExpr as the body where the multi form passes a
                // list.
                return CreateExprLambdaId(singleImplicitToken, singleName, singleColonType, singleArrow, singleBody);
            }
            
            // Neither form matched: rewind so the caller can try another rule from the same token.
            cursor.c.Rollback();
            cursor.c.Reset(position);
            return null;
            
            // Parses the parameter name, then the optional ": Type". It first tries ColonType
            // followed by the arrow and body; if either fails, it falls to RetryWithoutColonType,
            // which restores to just after the name. Returns false without any retry when the
            // identifier itself does not parse.
            bool MatchFromIdent()
            {
                cursor.c.Save();
                Fragment<Token> identFragment = cursor.c.CreateFragment();
                identResult = Ident(in identFragment);
                
                if (identResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    return false;
                }
                
                cursor.c.Sync();
                cursor.c.Commit();
                name = identResult;
                // Two Saves: the outer one is the restore point for the without-type retry, and
                // the inner one pairs with the Rollback or Commit of the ColonType sub-parse.
                cursor.c.Save();
                // Clearing bit 2 re-arms the without-type retry for this name, which matters when
                // MatchFromIdent runs a second time for the without-implicit attempt.
                flags &= ~2u;
                savedColonType = colonType;
                cursor.c.Save();
                Fragment<Token> colonTypeFragment = cursor.c.CreateFragment();
                colonTypeResult = ColonType(in colonTypeFragment);
                
                if (colonTypeResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    colonType = colonTypeResult;
                    
                    if (MatchArrowAndBody())
                    {
                        return true;
                    }
                }
                
                // Reached when ColonType failed, or when the type parsed but no arrow and body
                // followed; both cases retry the same name without a type.
                return RetryWithoutColonType();
            }
            
            // Guarded by bit 2, so it tries once per arming: it restores to the point saved after
            // the name, resets colonType to its snapshot, and tries the arrow and body directly.
            // On failure, or when bit 2 is already set, it only rolls back and returns false.
            bool RetryWithoutColonType()
            {
                if ((flags & 2u) == 0u)
                {
                    flags |= 2u;
                    cursor.c.Restore();
                    colonType = savedColonType;
                    
                    if (MatchArrowAndBody())
                    {
                        return true;
                    }
                }
                
                // Rolls back to the restore point saved after the name before reporting failure.
                cursor.c.Rollback();
                return false;
            }
            
            // Matches "=>", then parses Expr repeatedly, appending each to body until one fails;
            // the failed attempt is rolled back so it consumes no tokens. Succeeds only when at
            // least one Expr was parsed, tracked by bit 1. For example, if three Expr parses
            // succeed before a fourth fails, body holds three items and bodyLength is 3.
            bool MatchArrowAndBody()
            {
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(/* "=>" */  Tokens._RIGHTARROW, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        arrow = cursor.c.Value;
                        flags &= ~1u;
                        // bodyLength starts at the current count; if no Expr is added, bit 1 stays
                        // clear and SetLength is not called.
                        bodyLength = body == null ? 0 : body.Count;
                        
                        while (true)
                        {
                            cursor.c.Save();
                            Fragment<Token> exprFragment = cursor.c.CreateFragment();
                            // Each body expression is parsed with Expr(fragment, false, true,
                            // true), the same arguments used by the single form and by
                            // ExprLambdaUnderscore.
                            exprResult = Expr(in exprFragment, false, true, true);
                            
                            if (exprResult.MλIsFail())
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            
                            cursor.c.Sync();
                            cursor.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SclExpr, SclExpr>(ref body, exprResult);
                            flags |= 1u;
                            bodyLength = body == null ? 0 : body.Count;
                        }
                        
                        if ((flags & 1u) != 0u)
                        {
                            // SetLength is given the count recorded after the last successful
                            // append.
                            Zenletia.Matchine.Runtime.MatcherOps.SetLength<SclExpr>(body, bodyLength);
                            return true;
                        }
                    }
                }
                
                return false;
            }
            
            // Same shape as MatchFromIdent for the single-expression form, using bit 8 for the
            // without-type retry and passing Tokens._RIGHTARROW to ColonType as an extra argument.
            bool MatchSingleFromIdent()
            {
                cursor.c.Save();
                Fragment<Token> identFragment = cursor.c.CreateFragment();
                singleIdentResult = Ident(in identFragment);
                
                if (singleIdentResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    return false;
                }
                
                cursor.c.Sync();
                cursor.c.Commit();
                singleName = singleIdentResult;
                cursor.c.Save();
                flags &= ~8u;
                savedSingleColonType = singleColonType;
                cursor.c.Save();
                Fragment<Token> colonTypeFragment = cursor.c.CreateFragment();
                singleColonTypeResult = ColonType(in colonTypeFragment, Tokens._RIGHTARROW);
                
                if (singleColonTypeResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    singleColonType = singleColonTypeResult;
                    
                    if (MatchArrowAndSingleBody())
                    {
                        return true;
                    }
                }
                
                return RetrySingleWithoutColonType();
            }
            
            // Single-form counterpart of RetryWithoutColonType, guarded by bit 8 and restoring
            // singleColonType from its snapshot.
            bool RetrySingleWithoutColonType()
            {
                if ((flags & 8u) == 0u)
                {
                    flags |= 8u;
                    cursor.c.Restore();
                    singleColonType = savedSingleColonType;
                    
                    if (MatchArrowAndSingleBody())
                    {
                        return true;
                    }
                }
                
                cursor.c.Rollback();
                return false;
            }
            
            // Matches "=>" followed by exactly one Expr. Unlike the multi form there is no loop
            // and no bit tracking, and a failed Expr makes the whole step return false.
            bool MatchArrowAndSingleBody()
            {
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(/* "=>" */  Tokens._RIGHTARROW, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        singleArrow = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> exprFragment = cursor.c.CreateFragment();
                        singleBodyResult = Expr(in exprFragment, false, true, true);
                        
                        if (singleBodyResult.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            singleBody = singleBodyResult;
                            return true;
                        }
                    }
                }
                
                return false;
            }
        }
        
        /// <summary>
        /// Parses "_" "=&gt;" followed by one or more Expr, collected with the same loop and bit-1
        /// rule as MatchArrowAndBody. There are no optional parts and so no retries; any mismatch
        /// in the sequence leads to a reset and a null result.
        /// </summary>
        private SclExprLambdaUnderscore ExprLambdaUnderscore(
            in Fragment<Token> fragment)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            
            uint flags = 0;
            int position = 0;
            Token underscore = null;
            Token arrow = null;
            SclExpr exprResult = null;
            IList<SclExpr> body = null;
            int bodyLength = 0;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(/* "_" */  Tokens._UNDERSCORE, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        underscore = cursor.c.Value;
                        
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(/* "=>" */  Tokens._RIGHTARROW, this, default(RObjectType)) != true)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                arrow = cursor.c.Value;
                                // Bit 1 is cleared before the loop and set by each successful
                                // Expr, so after the loop it records whether the body is
                                // non-empty.
                                flags &= ~1u;
                                bodyLength = body == null ? 0 : body.Count;
                                
                                while (true)
                                {
                                    cursor.c.Save();
                                    Fragment<Token> exprFragment = cursor.c.CreateFragment();
                                    exprResult = Expr(in exprFragment, false, true, true);
                                    
                                    if (exprResult.MλIsFail())
                                    {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // AddBinding receives body by ref, so the list is created on
                                    // the first successful expression.
                                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SclExpr, SclExpr>(ref body, exprResult);
                                    flags |= 1u;
                                    bodyLength = body == null ? 0 : body.Count;
                                }
                                
                                if ((flags & 1u) != 0u)
                                {
                                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<SclExpr>(body, bodyLength);
                                    cursor.c.SyncParent();
                                    return CreateExprLambdaUnderscore(underscore, arrow, body);
                                }
                            }
                        }
                    }
                }
            }
            
            // Reached on any failure: reset to the fragment start so the caller can try another
            // alternative from the same token.
            cursor.c.Reset(position);
            return null;
        }
        
        /// <summary>
        /// Entry point that parses Expr1 with allowParamNewLine and forLambda set to false and
        /// hasTail set to true, returning the parsed node or null.
        /// </summary>
        private SclExpr1 Expr1(in Fragment<Token> fragment)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            
            int position = 0;
            
            SclExpr1 result = null;
            
            SclExpr1 expr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> exprFragment = cursor.c.CreateFragment();
                result = Expr1(in exprFragment, false, false, true);
                
                if (result.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    expr = result;
                    cursor.c.SyncParent();
                    return expr;
                }
            }
            
            cursor.c.Reset(position);
            return null;
        }
        
        /// <summary>
        /// Ordered choice over the Expr1 forms: if, while, try, do, for, throw, return, a postfix
        /// expression with a tail, then assignment. The first alternative that parses wins, so the
        /// keyword-led forms are tried before the general postfix and assign forms. Only the
        /// postfix alternative receives all three flags, and AssignExpr1 receives forLambda alone.
        /// </summary>
        private SclExpr1 Expr1(in Fragment<Token> fragment, bool allowParamNewLine, bool forLambda, bool hasTail)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            
            int position = 0;
            
            Fragment<Token> exprFragment;
            
            SclIfExpr1 ifResult = null;
            
            SclIfExpr1 ifExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                ifResult = IfExpr1(in exprFragment);
                
                if (ifResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ifExpr = ifResult;
                    cursor.c.SyncParent();
                    return ifExpr;
                }
            }
            
            // Each alternative reallocates the cursor from the same fragment after a Reset, so a
            // partial match of an earlier form leaves no tokens consumed.
            cursor.c.Reset(position);
            
            SclWhileExpr1 whileResult = null;
            
            SclWhileExpr1 whileExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                whileResult = WhileExpr1(in exprFragment);
                
                if (whileResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    whileExpr = whileResult;
                    cursor.c.SyncParent();
                    return whileExpr;
                }
            }
            
            cursor.c.Reset(position);
            
            SclTryExpr1 tryResult = null;
            
            SclTryExpr1 tryExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                tryResult = TryExpr1(in exprFragment);
                
                if (tryResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    tryExpr = tryResult;
                    cursor.c.SyncParent();
                    return tryExpr;
                }
            }
            
            cursor.c.Reset(position);
            
            SclDoExpr1 doResult = null;
            
            SclDoExpr1 doExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                doResult = DoExpr1(in exprFragment);
                
                if (doResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    doExpr = doResult;
                    cursor.c.SyncParent();
                    return doExpr;
                }
            }
            
            cursor.c.Reset(position);
            
            SclForExpr1 forResult = null;
            
            SclForExpr1 forExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                forResult = ForExpr1(in exprFragment);
                
                if (forResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    forExpr = forResult;
                    cursor.c.SyncParent();
                    return forExpr;
                }
            }
            
            cursor.c.Reset(position);
            
            SclThrowExpr1 throwResult = null;
            
            SclThrowExpr1 throwExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                throwResult = ThrowExpr1(in exprFragment);
                
                if (throwResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    throwExpr = throwResult;
                    cursor.c.SyncParent();
                    return throwExpr;
                }
            }
            
            cursor.c.Reset(position);
            
            SclReturnExpr1 returnResult = null;
            
            SclReturnExpr1 returnExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                returnResult = ReturnExpr1(in exprFragment);
                
                if (returnResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    returnExpr = returnResult;
                    cursor.c.SyncParent();
                    return returnExpr;
                }
            }
            
            cursor.c.Reset(position);
            
            // The postfix form takes two steps: a PostfixExpr, then PostfixExpr(prefix, fragment),
            // which parses what follows using the first result as its prefix.
            SclPostfixExpr postfixResult = null;
            
            SclPostfixExpr postfixExpr = null;
            
            SclExpr1 postfixTailResult = null;
            
            SclExpr1 postfixTail = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                postfixResult = PostfixExpr(in exprFragment, allowParamNewLine, forLambda, hasTail);
                
                if (postfixResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    postfixExpr = postfixResult;
                    cursor.c.Save();
                    SclPostfixExpr prefix = postfixExpr;
                    exprFragment = cursor.c.CreateFragment();
                    // The tail parse must succeed for this alternative to match; if it fails, the
                    // whole postfix attempt is abandoned and the assignment form is tried from the
                    // fragment start. The returned node is the tail result, not the bare prefix.
                    postfixTailResult = PostfixExpr(prefix, in exprFragment);
                    
                    if (postfixTailResult.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        postfixTail = postfixTailResult;
                        cursor.c.SyncParent();
                        return postfixTail;
                    }
                }
            }
            
            cursor.c.Reset(position);
            
            SclExpr1 assignResult = null;
            
            SclExpr1 assignExpr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                cursor.c.Save();
                exprFragment = cursor.c.CreateFragment();
                assignResult = AssignExpr1(in exprFragment, forLambda);
                
                if (assignResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    assignExpr = assignResult;
                    cursor.c.SyncParent();
                    return assignExpr;
                }
            }
            
            // No form matched: null tells the caller that Expr1 failed at this position.
            cursor.c.Reset(position);
            return null;
        }
        
        /// <summary>
        /// Parses "throw" followed by one Expr with Expr's default arguments; a missing keyword or
        /// a failed expression resets to the start and returns null.
        /// </summary>
        private SclThrowExpr1 ThrowExpr1(in Fragment<Token> fragment)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            
            int position = 0;
            Token throwToken = null;
            SclExpr exprResult = null;
            SclExpr expr = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(/* "throw" */  Tokens._THROW, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        throwToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> exprFragment = cursor.c.CreateFragment();
                        exprResult = Expr(in exprFragment);
                        
                        if (exprResult.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            expr = exprResult;
                            cursor.c.SyncParent();
                            return CreateThrowExpr1(throwToken, expr);
                        }
                    }
                }
            }
            
            cursor.c.Reset(position);
            return null;
        }
        
        /// <summary>
        /// Parses "while" "(" condition ")" body. Each step is nested inside the previous one's
        /// success, so the node is built only when all five parts match. The condition is parsed
        /// with Expr(fragment, true), while the body uses Expr's defaults. Any failure resets to
        /// the fragment start and returns null.
        /// </summary>
        private SclWhileExpr1 WhileExpr1(in Fragment<Token> fragment)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            
            int position = 0;
            Token whileToken = null;
            Token leftParen = null;
            SclExpr conditionResult = null;
            SclExpr condition = null;
            Token rightParen = null;
            SclExpr bodyResult = null;
            SclExpr body = null;
            
            if (fragment.MλAlloc(ref cursor))
            {
                position = cursor.c.RootIndex;
                
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(/* "while" */  Tokens._WHILE, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        whileToken = cursor.c.Value;
                        
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(/* "(" */  Tokens._LPAR, this, default(RObjectType)) != true)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                leftParen = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Token> exprFragment = cursor.c.CreateFragment();
                                conditionResult = Expr(in exprFragment, true);
                                
                                if (conditionResult.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    condition = conditionResult;
                                    
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value?.MλMatch(/* ")" */  Tokens._RPAR, this, default(RObjectType)) != true)
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            rightParen = cursor.c.Value;
                                            cursor.c.Save();
                                            // The same fragment variable is reused for the body,
                                            // created fresh after the closing parenthesis so the
                                            // body parse starts at the next token.
                                            exprFragment = cursor.c.CreateFragment();
                                            bodyResult = Expr(in exprFragment);
                                            
                                            if (bodyResult.MλIsFail())
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                body = bodyResult;
                                                cursor.c.SyncParent();
                                                return CreateWhileExpr1(whileToken, leftParen, condition, rightParen, body);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            cursor.c.Reset(position);
            return null;
        }
    }

}
