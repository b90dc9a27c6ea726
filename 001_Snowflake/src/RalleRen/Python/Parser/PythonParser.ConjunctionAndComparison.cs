/*
 * Parses Python `not` prefixes, `and` chains and comparison chains into PyFExpr nodes by
 * hand-written backtracking over a fragment of tokens. Each method claims a cursor over its
 * fragment, matches tokens or calls a sub-rule on a child fragment, and on success syncs the
 * parent and returns a node. On failure it resets to the root index it recorded and returns null.
 * Conjunction and Comparison parse one operand and then hand it to a Refactored* helper, which
 * either wraps it with an operator and a recursively parsed right side or returns it unchanged. A
 * token of kind 54 may sit before or after each operator; the parser first tries with it and then
 * retries without it.
 */
#nullable disable
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser;

public partial class PythonParser 
{
    /// <summary>
    /// Matches an optional kind-54 token, a NOT token and an operand parsed by Inversion, and
    /// builds the node with CreateInversionNot; returns null on failure.
    /// </summary>
    private PyFExpr InversionNot(in Fragment<Token> s)
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        // Bit 0 set means the "without the optional token" path has already been taken, so a later
        // failure must not retry again.
        uint __fmask = 0;
        int __localRootIndex = 0;
        Token lBackSlash0 = null;
        Token op = null;
        PyFExpr inversion = null;
        PyFExpr __alt = null;
        // Holds lBackSlash0's value from before the optional token was tried, so a retry can drop
        // a token that was matched on the failed attempt.
        Token __block = lBackSlash0;
        #endregion INIT
        #region ALLOC
        // If no cursor can be claimed, control goes straight to the retry logic at __L1.
        if (!s.MλAlloc(ref __c)) goto __L1;
        #endregion ALLOC
        // Recorded so every failure exit can call Reset back to this position.
        __localRootIndex = __c.RootIndex;
        #region OPT {0}
        __c.Save();
        // At end of input there is nothing to try, so bit 0 is set and no retry will follow.
        if (!__c.MoveNext())
            __fmask |= 1;
        else
        {
            #region TRY MATCH !lBackSlash
            // 4294967294 is 0xFFFFFFFE and clears only bit 0, which allows one retry without the
            // optional token.
            __fmask &= 4294967294;
            __block = lBackSlash0;
            // Any token other than kind 54 counts as a failure here, which leads to the retry path
            // rather than to giving up.
            if (__c.Value?.MλMatch(54, this)??false)
                this.MλMatched(__c.Value);
            else
            {
                this.MλFailed(__c.Value);
                goto __L1;
            }
            #endregion TRY MATCH !lBackSlash
            lBackSlash0 = __c.Value;
        }
        __L0:
        #endregion OPT {0}
        if (__c.MoveNext())
        {
            #region MATCH op
            // NOT is required; if it is missing, this attempt fails and goes to the retry logic.
            if (__c.Value?.MλMatch(Tokens._NOT, this)??false)
                this.MλMatched(__c.Value);
            else
            {
                this.MλFailed(__c.Value);
                goto __L1;
            }
            #endregion MATCH op
            op = __c.Value;
            #region PUSH inversion
            __c.Save();
            Fragment<Token> __fprim = __c.CreateFragment();
            // The operand is parsed by Inversion on a child fragment, so an input such as `not not
            // x` nests through that call.
            __alt = Inversion(__fprim);
            if (__alt.MλIsFail())
            {
                // Undoes the Save made just before the operand, and then falls into the retry
                // logic like any other failure.
                __c.Rollback();
                goto __L1;
            }
            else
            {
                __c.Sync();
                __c.Commit();
                inversion = __alt;
                goto __L2;
            }
            #endregion PUSH inversion
        }
        // Example: given kind-54, NOT, x, the first attempt succeeds. Given NOT, x, the first
        // token fails the kind-54 match, so this restores the cursor, sets bit 0 and reruns from
        // __L0 with lBackSlash0 cleared, where NOT now matches.
        __L1:
        if ((__fmask & 1) == 0)
        {
            __c.Restore();
            __fmask |= 1;
            lBackSlash0 = __block;
            goto __L0;
        }
        // Both attempts have failed, so the cursor is rolled back and reset to the recorded root,
        // and the method returns null.
        __c.Rollback();
        __c.Reset(__localRootIndex);
        goto __L3;
        __L2:
        __c.SyncParent();
        // lBackSlash0 is null when the optional token was not used.
        return CreateInversionNot(lBackSlash0, op, inversion);
        __L3:
        return null;
    }
    
    /// <summary>
    /// Parses a conjunction with openedGroup false; the right-hand operands of an `and` are parsed
    /// through this overload.
    /// </summary>
    private PyFExpr Conjunction(in Fragment<Token> s) 
    {
        return Conjunction(s, false);
    }

    /// <summary>
    /// Parses one operand with Inversion, which receives openedGroup, and then lets
    /// RefactoredConjunction attach any following `and` parts. For a bare operand, it returns the
    /// operand itself.
    /// </summary>
    private PyFExpr Conjunction(in Fragment<Token> s, bool openedGroup) 
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        int __localRootIndex = 0;
        PyFExpr inversion = null;
        PyFExpr @__seq1__conjunction = null;
        PyFExpr conjunction = null;
        PyFExpr conjunction_op_inversion = null;
        #endregion INIT
        #region ALLOC
        if (s.MλAlloc(ref __c)) 
        #endregion ALLOC
        {
            __localRootIndex = __c.RootIndex;
            #region PUSH inversion
            __c.Save();
            Fragment<Token> __fprim = __c.CreateFragment();
            // openedGroup reaches only this first operand; everything to the right of an AND is
            // parsed with false.
            inversion = Inversion(__fprim, openedGroup);   
             if (inversion.MλIsFail())
            {
                __c.Rollback();
            }
            else
            {
                __c.Sync();
                __c.Commit();
                // `conjunction` is the left operand handed to RefactoredConjunction.
                conjunction = inversion;
                
                #region OPT {0}
                __c.Save();
                __fprim = __c.CreateFragment();
                // RefactoredConjunction returns its fexpr argument when no AND follows, so a lone
                // operand such as `x` comes back here as the parsed inversion itself.
                @__seq1__conjunction = RefactoredConjunction(__fprim, conjunction);
                if (@__seq1__conjunction.MλIsFail())
                {
                    // If RefactoredConjunction reports failure, control drops to the reset below
                    // and the whole conjunction returns null, even though the operand parsed.
                    __c.Rollback();
                }
                else
                {
                    __c.Sync();
                    __c.Commit();
                    conjunction_op_inversion = @__seq1__conjunction;
                    
                    goto __L0;
                }
                #endregion OPT {0}
                
            }
            #endregion PUSH inversion
        }
        // Reached when no cursor was claimed, the operand failed or the tail failed.
        __c.Reset(__localRootIndex);
        goto __L1;
        __L0:
        __c.SyncParent();
        return conjunction_op_inversion;
        __L1:
        return null;
    }
    
    /// <summary>
    /// Tries an optional kind-54 token followed by ConjunctionOpInversion on fexpr; if no `and`
    /// part matches either way, fexpr is returned unchanged.
    /// </summary>
    private PyFExpr RefactoredConjunction(in Fragment<Token> s, PyFExpr fexpr) 
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        uint __fmask = 0;
        int __localRootIndex = 0;
        Token lBackSlash0 = null;
        PyFExpr conjunction_op_inversion = null;
        PyFExpr alt = null;
        Token __block = lBackSlash0;
        #endregion INIT
        #region ALLOC
        if (!s.MλAlloc(ref __c)) goto __L1;
        #endregion ALLOC
        __localRootIndex = __c.RootIndex;
        #region OPT {0}
        __c.Save();
        if (!__c.MoveNext())
            __fmask |= 1;
        else
        {
            #region TRY MATCH !lBackSlash
            __fmask &= 4294967294;
            __block = lBackSlash0;
            if (__c.Value?.MλMatch(54, this)??false)
                this.MλMatched(__c.Value);
            else
            {
                this.MλFailed(__c.Value);
                goto __L1;
            }
            #endregion TRY MATCH !lBackSlash
            lBackSlash0 = __c.Value;
        }
        __L0:
        #endregion OPT {0}
        #region PUSH conjunction_op_inversion
        __c.Save();
        Fragment<Token> __fprim = __c.CreateFragment();
        // The optional token is passed on so the node can keep it as the token before the AND.
        alt = ConjunctionOpInversion(__fprim, fexpr, lBackSlash0);
        if (alt.MλIsFail())
        {
            __c.Rollback();
        }
        else
        {
            __c.Sync();
            __c.Commit();
            conjunction_op_inversion = alt;
            goto __L2;
        }
        #endregion PUSH conjunction_op_inversion
        // Same retry scheme as in InversionNot: after a failure with the optional token consumed,
        // the cursor is restored and ConjunctionOpInversion is tried again with lBackSlash0
        // cleared.
        __L1:
        if ((__fmask & 1) == 0)
        {
            __c.Restore();
            __fmask |= 1;
            lBackSlash0 = __block;
            goto __L0;
        }
        // Both attempts have failed; this is the normal outcome when the operand is not followed
        // by `and`.
        __c.Rollback();
        __c.Reset(__localRootIndex);
        goto __L3;
        __L2:
        __c.SyncParent();
        return conjunction_op_inversion;
        // Returning the left operand instead of null lets callers treat "no `and` follows" as
        // success.
        __L3:
        return fexpr;
    }
    
    /// <summary>
    /// Matches an AND token, an optional kind-54 token and a right operand, and builds the node
    /// from lexpr, both optional tokens, the operator and the right side.
    /// </summary>
    private PyFExpr ConjunctionOpInversion(in Fragment<Token> s, PyFExpr lexpr, Token lBackSlash) 
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        uint __fmask = 0;
        int __localRootIndex = 0;
        Token op = null;
        Token lBackSlash1 = null;
        PyFExpr inversion = null;
        Token __block = lBackSlash1;
        #endregion INIT
        #region ALLOC
        if (!s.MλAlloc(ref __c)) goto __L1;
        #endregion ALLOC
        __localRootIndex = __c.RootIndex;
        // With no token at all, control goes to __L2, which skips the Rollback because nothing has
        // been saved yet.
        if (!__c.MoveNext()) goto __L2;
        #region MATCH op
        // The AND must be the first token; no optional token is tried before it here, because the
        // caller does that.
        if (__c.Value?.MλMatch(Tokens._AND, this)??false)
            this.MλMatched(__c.Value);
        else
        {
            this.MλFailed(__c.Value);
            goto __L2;
        }
        #endregion MATCH op
        op = __c.Value;
        #region OPT {0}
        __c.Save();
        if (!__c.MoveNext())
            __fmask |= 1;
        else
        {
            #region TRY MATCH !lBackSlash
            __fmask &= 4294967294;
            __block = lBackSlash1;
            if (__c.Value?.MλMatch(54, this)??false)
                this.MλMatched(__c.Value);
            else
            {
                this.MλFailed(__c.Value);
                goto __L1;
            }
            #endregion TRY MATCH !lBackSlash
            lBackSlash1 = __c.Value;
        }
        __L0:
        #endregion OPT {0}
        #region PUSH inversion
        __c.Save();
        Fragment<Token> __fprim = __c.CreateFragment();
        // The right side is parsed by Conjunction, not by Inversion, so chains nest to the right.
        // For `a and b and c`, this call returns the node for `b and c`, and the result is (a,
        // and, (b and c)).
        inversion = Conjunction(__fprim);
        if (inversion.MλIsFail())
        {
            __c.Rollback();
        }
        else
        {
            __c.Sync();
            __c.Commit();
            goto __L3;
        }
        #endregion PUSH inversion
        // The retry without the optional token is taken only once, when bit 0 is still clear.
        __L1:
        if ((__fmask & 1) == 0)
        {
            __c.Restore();
            __fmask |= 1;
            lBackSlash1 = __block;
            goto __L0;
        }
        __c.Rollback();
        // Also reached directly when the AND is missing; in that case no Save is pending, so only
        // Reset runs.
        __L2:
        __c.Reset(__localRootIndex);
        goto __L4;
        __L3:
        __c.SyncParent();
        // lBackSlash came from the caller before the AND, and lBackSlash1 was matched after it;
        // either may be null.
        return CreateConjunctionOpInversion(lexpr, lBackSlash, op, lBackSlash1, inversion);
        __L4:
        return null;
    }


    /// <summary>
    /// Recognises a comparison operator by trying three alternatives in order: `is not`, then a
    /// single operator token, then `not in`. The first one that matches builds the
    /// PyBinaryOperator.
    /// </summary>
    private PyBinaryOperator CompareOp(in Fragment<Token> s) 
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        uint __fmask = 0;
        int __localRootIndex = 0;
        Token op = null;
        Token not = null;
        Token lop = null;
        Token not0 = null;
        #endregion INIT
        #region ALLOC
        if (s.MλAlloc(ref __c)) 
        #endregion ALLOC
        {
            __localRootIndex = __c.RootIndex;
            // `is not` is tried first. If bare IS were tried first, it would match alone and leave
            // NOT unconsumed.
            if (__c.MoveNext())
            {
                #region MATCH op
                if (__c.Value?.MλMatch(Tokens._IS, this)??false)
                    this.MλMatched(__c.Value);
                else
                {
                    this.MλFailed(__c.Value);
                    goto __L0;
                }
                #endregion MATCH op
                op = __c.Value;
                if (__c.MoveNext())
                {
                    #region MATCH not
                    if (__c.Value?.MλMatch(Tokens._NOT, this)??false)
                        this.MλMatched(__c.Value);
                    else
                    {
                        this.MλFailed(__c.Value);
                        goto __L0;
                    }
                    #endregion MATCH not
                    not = __c.Value;
                    goto __L1;
                }
            }
        }
        // The first alternative failed; reset to the root and try again from a fresh claim at
        // __L2.
        __L0:
        __c.Reset(__localRootIndex);
        goto __L2;
        __L1:
        __c.SyncParent();
        return CreateBinaryOperator(op, not);
        __L2:
        #region ALLOC
        if (!s.MλAlloc(ref __c)) goto __L6;
        #endregion ALLOC
        // Second alternative: one token is tested against each operator in turn without advancing
        // the cursor.
        __localRootIndex = __c.RootIndex;
        if (!__c.MoveNext()) goto __L5;
        __c.Save();
        // Clears bits 0 to 7, one for each fallback operator; each bit is set when its operator is
        // tried, so no operator is tested twice for the same token.
        __fmask &= 0xffffff7f;
        __fmask &= 0xffffffbf;
        __fmask &= 0xffffffdf;
        __fmask &= 0xffffffef;
        __fmask &= 0xfffffff7;
        __fmask &= 0xfffffffb;
        __fmask &= 0xfffffffd;
        __fmask &= 0xfffffffe;
        #region MATCH lop
        // The double-equals test has no bit; the fallback tests under __L4 are reached only after
        // it fails.
        if (__c.Value?.MλMatch(Tokens._DOUBLE_EQUAL, this)??false)
            this.MλMatched(__c.Value);
        else
        {
            this.MλFailed(__c.Value);
            goto __L4;
        }
        __L3:
        #endregion MATCH lop
        lop = __c.Value;
        goto __L7;
        // The tests below run in the order DISTINCT, DISTINCT_LG, <, <=, >, >=, IS and IN, and the
        // first match jumps back to __L3 to record lop.
        __L4:
        if ((__fmask & 1) == 0)
        {
            __fmask |= 1;
            #region MATCH lop
            if (__c.Value?.MλMatch(Tokens._DISTINCT, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        if ((__fmask & 2) == 0)
        {
            __fmask |= 2;
            #region MATCH lop
            if (__c.Value?.MλMatch(Tokens._DISTINCT_LG, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        if ((__fmask & 4) == 0)
        {
            __fmask |= 4;
            #region MATCH lop
            if (__c.Value?.MλMatch(Tokens._LT, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        if ((__fmask & 8) == 0)
        {
            __fmask |= 8;
            #region MATCH lop
            if (__c.Value?.MλMatch(Tokens._LT_EQUAL, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        if ((__fmask & 16) == 0)
        {
            __fmask |= 16;
            #region MATCH lop
            if (__c.Value?.MλMatch(Tokens._GT, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        if ((__fmask & 32) == 0)
        {
            __fmask |= 32;
            #region MATCH lop
            if (__c.Value?.MλMatch(Tokens._GT_EQUAL, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        if ((__fmask & 64) == 0)
        {
            __fmask |= 64;
            #region MATCH lop
            // A bare IS is reached only when `is not` did not match above.
            if (__c.Value?.MλMatch(Tokens._IS, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        if ((__fmask & 128) == 0)
        {
            __fmask |= 128;
            #region MATCH lop
            if (__c.Value?.MλMatch(Tokens._IN, this)??false)
            {
                this.MλMatched(__c.Value);
                goto __L3;
            }
            this.MλFailed(__c.Value);
            #endregion MATCH lop
        }
        // No single-token operator matched, so the third alternative is tried from __L8.
        __c.Rollback();
        __L5:
        __c.Reset(__localRootIndex);
        goto __L8;
        __L6:
        __c.Restore();
        goto __L4;
        __L7:
        __c.SyncParent();
        return CreateBinaryOperator(lop);
        __L8:
        #region ALLOC
        if (s.MλAlloc(ref __c)) 
        #endregion ALLOC
        {
            // Third alternative: NOT followed by IN. It comes last, and IN alone above cannot
            // begin with NOT.
            __localRootIndex = __c.RootIndex;
            if (__c.MoveNext())
            {
                #region MATCH not0
                if (__c.Value?.MλMatch(Tokens._NOT, this)??false)
                    this.MλMatched(__c.Value);
                else
                {
                    this.MλFailed(__c.Value);
                    goto __L9;
                }
                #endregion MATCH not0
                not0 = __c.Value;
                if (__c.MoveNext())
                {
                    #region MATCH lop
                    if (__c.Value?.MλMatch(Tokens._IN, this)??false)
                        this.MλMatched(__c.Value);
                    else
                    {
                        this.MλFailed(__c.Value);
                        goto __L9;
                    }
                    #endregion MATCH lop
                    lop = __c.Value;
                    goto __L10;
                }
            }
        }
        __L9:
        __c.Reset(__localRootIndex);
        goto __L11;
        __L10:
        __c.SyncParent();
        // not0 and lop are passed in source order, matching the two-token form of the first
        // alternative.
        return CreateBinaryOperator(not0, lop);
        // Null means that none of the three alternatives matched.
        __L11:
        return null;
    }
    
    /// <summary>
    /// Parses a comparison with openedGroup false; this overload is used for the right side of a
    /// comparison.
    /// </summary>
    private PyFExpr Comparison(in Fragment<Token> s) 
    {
        return Comparison(s, false);
    }

    /// <summary>
    /// Parses one operand with BitwiseOr, which receives openedGroup, and then lets
    /// RefactoredComparison attach an operator and the rest of the chain. It has the same shape and
    /// failure rules as Conjunction.
    /// </summary>
    private PyFExpr Comparison(in Fragment<Token> s, bool openedGroup) 
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        int __localRootIndex = 0;
        PyFExpr bitwiseOr = null;
        PyFExpr @__seq1__comparison = null;
        PyFExpr comparison_bitwiseor = null;
        PyFExpr compare_op_bitwiseor_pair = null;
        #endregion INIT
        #region ALLOC
        if (s.MλAlloc(ref __c)) 
        #endregion ALLOC
        {
            __localRootIndex = __c.RootIndex;
            #region PUSH bitwiseOr
            __c.Save();
            Fragment<Token> __fprim = __c.CreateFragment();
            bitwiseOr = BitwiseOr(__fprim, openedGroup);   
             if (bitwiseOr.MλIsFail())
            {
                __c.Rollback();
            }
            else
            {
                __c.Sync();
                __c.Commit();
                comparison_bitwiseor = bitwiseOr;
                
                #region OPT {0}
                __c.Save();
                __fprim = __c.CreateFragment();
                // RefactoredComparison returns comparison_bitwiseor itself when no comparison
                // operator follows, so a plain operand still succeeds.
                @__seq1__comparison = RefactoredComparison(__fprim, comparison_bitwiseor);
                if (@__seq1__comparison.MλIsFail())
                {
                    __c.Rollback();
                }
                else
                {
                    __c.Sync();
                    __c.Commit();
                    compare_op_bitwiseor_pair = @__seq1__comparison;
                    
                    goto __L0;
                }
                #endregion OPT {0}
                
            }
            #endregion PUSH bitwiseOr
        }
        // Also reached when RefactoredComparison reports failure, which discards an operand that
        // had parsed.
        __c.Reset(__localRootIndex);
        goto __L1;
        __L0:
        __c.SyncParent();
        return compare_op_bitwiseor_pair;
        __L1:
        return null;
    }
    
    /// <summary>
    /// Tries an optional kind-54 token followed by CompareOpBitwiseOrPair on lexpr; returns lexpr
    /// unchanged when neither attempt matches.
    /// </summary>
    private PyFExpr RefactoredComparison(in Fragment<Token> s, PyFExpr lexpr) 
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        uint __fmask = 0;
        int __localRootIndex = 0;
        Token lBackSlash0 = null;
        PyFExpr compare_op_bitwiseor_pair = null;
        PyFExpr alt = null;
        Token __block = lBackSlash0;
        #endregion INIT
        #region ALLOC
        if (!s.MλAlloc(ref __c)) goto __L1;
        #endregion ALLOC
        __localRootIndex = __c.RootIndex;
        #region OPT {0}
        __c.Save();
        if (!__c.MoveNext())
            __fmask |= 1;
        else
        {
            #region TRY MATCH !lBackSlash
            __fmask &= 4294967294;
            __block = lBackSlash0;
            if (__c.Value?.MλMatch(54, this)??false)
                this.MλMatched(__c.Value);
            else
            {
                this.MλFailed(__c.Value);
                goto __L1;
            }
            #endregion TRY MATCH !lBackSlash
            lBackSlash0 = __c.Value;
        }
        __L0:
        #endregion OPT {0}
        #region PUSH compare_op_bitwiseor_pair
        __c.Save();
        Fragment<Token> __fprim = __c.CreateFragment();
        // lBackSlash0 is stored in the pair node as the token before the operator, or null when
        // the retry dropped it.
        alt = CompareOpBitwiseOrPair(__fprim, lexpr, lBackSlash0);
        if (alt.MλIsFail())
        {
            __c.Rollback();
        }
        else
        {
            __c.Sync();
            __c.Commit();
            compare_op_bitwiseor_pair = alt;
            goto __L2;
        }
        #endregion PUSH compare_op_bitwiseor_pair
        // Retries once without the optional token after any failure along the first path.
        __L1:
        if ((__fmask & 1) == 0)
        {
            __c.Restore();
            __fmask |= 1;
            lBackSlash0 = __block;
            goto __L0;
        }
        __c.Rollback();
        __c.Reset(__localRootIndex);
        goto __L3;
        __L2:
        __c.SyncParent();
        return compare_op_bitwiseor_pair;
        // Returning lexpr rather than null makes "no operator follows" a successful result.
        __L3:
        return lexpr;
    }
    
    /// <summary>
    /// Parses a comparison operator, an optional kind-54 token and a right operand, and builds the
    /// node with CreateCompareOpBitwiseOrPair.
    /// </summary>
    private PyFExpr CompareOpBitwiseOrPair(in Fragment<Token> s, PyFExpr lexpr, Token lBackSlash) 
    {
        #region INIT
        CursorForFragment<Token> __c;
        __c = default(CursorForFragment<Token>);
        uint __fmask = 0;
        int __localRootIndex = 0;
        PyBinaryOperator compareOp = null;
        PyBinaryOperator op = null;
        Token lBackSlash1 = null;
        PyFExpr bitwiseOr = null;
        PyFExpr comparison = null;
        Token __block = lBackSlash1;
        #endregion INIT
        #region ALLOC
        if (!s.MλAlloc(ref __c)) goto __L1;
        #endregion ALLOC
        __localRootIndex = __c.RootIndex;
        #region PUSH compareOp
        __c.Save();
        Fragment<Token> __fprim = __c.CreateFragment();
        // CompareOp runs on its own child fragment, so its alternatives backtrack without
        // disturbing this cursor.
        compareOp = CompareOp(__fprim);   
        if (compareOp.MλIsFail())
        {
            __c.Rollback();
            // The Rollback for this Save has already run, so control jumps past the one at __L1
            // and only resets. A missing operator is never retried without the optional token,
            // because that token comes after it.
            goto __L2;
        }
        __c.Sync();
        __c.Commit();
        op = compareOp;
        #endregion PUSH compareOp
        #region OPT {0}
        __c.Save();
        if (!__c.MoveNext())
            __fmask |= 1;
        else
        {
            #region TRY MATCH !lBackSlash
            __fmask &= 4294967294;
            __block = lBackSlash1;
            if (__c.Value?.MλMatch(54, this)??false)
                this.MλMatched(__c.Value);
            else
            {
                this.MλFailed(__c.Value);
                goto __L1;
            }
            #endregion TRY MATCH !lBackSlash
            lBackSlash1 = __c.Value;
        }
        __L0:
        #endregion OPT {0}
        #region PUSH bitwiseOr
        __c.Save();
        __fprim = __c.CreateFragment();
        // The right side is a full Comparison, so chains nest to the right. For `a < b < c`, this
        // call returns the node for `b < c`, and the result pairs a, `<` and that node.
        bitwiseOr = Comparison(__fprim);
        if (bitwiseOr.MλIsFail())
        {
            __c.Rollback();
        }
        else
        {
            __c.Sync();
            __c.Commit();
            comparison = bitwiseOr;
            goto __L3;
        }
        #endregion PUSH bitwiseOr
        // Only a failure after the operator, either in the optional token or in the right side,
        // leads to a retry here.
        __L1:
        if ((__fmask & 1) == 0)
        {
            __c.Restore();
            __fmask |= 1;
            lBackSlash1 = __block;
            goto __L0;
        }
        __c.Rollback();
        // Reached directly when CompareOp fails, and also after the final Rollback.
        __L2:
        __c.Reset(__localRootIndex);
        goto __L4;
        __L3:
        __c.SyncParent();
        // comparison already includes any further operators parsed by the recursive call.
        return CreateCompareOpBitwiseOrPair(lexpr, lBackSlash, op, lBackSlash1, comparison);
        __L4:
        return null;
    }

    /// <summary>
    /// Delegates to the two-argument overload with openedGroup false.
    /// </summary>
    private PyFExpr BitwiseOr(in Fragment<Token> s) {
        return BitwiseOr(s, false);
    }
}
