/*
 * Parses PL collection method calls into OraPlCollectionMethodCall nodes: a collection reference,
 * a dot, and a method part such as COUNT, FIRST, LAST or LIMIT with optional empty parentheses.
 * PlCollectionMethodCall tries three ordered prefix shapes, and each ends in a dot token that is
 * handed to PlCollectionMethodBody. The body passes the same six prefix values unchanged to its
 * three ordered forms. The first of them, PlCollectionMethodNoParam, builds the node itself. Every
 * production allocates its own cursor from the incoming token fragment and gives sub-productions a
 * fragment created at the current position. It closes each Save with Sync and Commit on success or
 * Rollback on failure, and every production here returns null when it fails.
 */
#nullable disable
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using A = Zenletia.Matchine.Runtime;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {

        #region PL methodcall productions


        /// <summary>
        /// Returns the first node that PlCollectionMethodBody yields across three alternatives
        /// tried in order, or null. The first alternative reads an optional prefix (a Name plus a
        /// PlCollectionMethodIndex) and then an identifier and a dot, shaped like v ( k ) . coll .
        /// COUNT or just coll . COUNT. The second reads a Name with two parenthesised expression
        /// indexes, shaped like coll ( i ) ( j ) . FIRST. The third reads a Name with one index,
        /// shaped like coll ( i ) . LAST.
        /// </summary>
        protected virtual OraPlCollectionMethodCall PlCollectionMethodCall(in A.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Cursor for the first alternative only; the second and third allocate their own
            // cursors from the same fragment s.
            A.CursorForFragment<Zenletia.Parsers.Coco.Token> _Cursor679_;
            _Cursor679_ = new A.CursorForFragment<Zenletia.Parsers.Coco.Token>();
            {
                // Bit 1 of this memo records that the optional prefix has already been abandoned
                // once, which limits the no-prefix retry at _Failure685_ to a single attempt.
                uint _Memo680_ = 0U;
                // Root index of whichever alternative's cursor is active. Every alternative
                // overwrites it on entry so that its failure path resets to its own starting
                // point.
                int _Back681_ = 0;
                // Holds each Name result. In every alternative it is copied into collectionName
                // once the Name succeeds.
                SqlName collectionVariable = null;
                SqlName collectionName = null;
                // The raw PlCollectionMethodIndex result of the prefix, copied into outerIndex
                // only when it succeeds.
                OraPlCollectionMethodIndex index = null;
                OraPlCollectionMethodIndex outerIndex = null;
                // Identifier read after the optional prefix in the first alternative. It becomes
                // the collectionName argument of the body.
                Zenletia.Parsers.Coco.Token tkCollName = null;
                Zenletia.Parsers.Coco.Token tkdot = null;
                // Receives the PlCollectionMethodBody result in all three alternatives; x124_
                // takes it only when it is not a failure.
                OraPlCollectionMethodCall n1175_ = null;
                OraPlCollectionMethodCall x124_ = null;
                {
                    // If no cursor can be allocated, the whole first alternative is skipped and
                    // control falls straight into the second.
                    if (s.MλAlloc(ref _Cursor679_))
                    {
                        _Back681_ = _Cursor679_.c.RootIndex;
                        // This outer Save is the point the no-prefix retry restores to. The inner
                        // Saves below are each closed by a Commit or Rollback around one
                        // sub-production.
                        _Cursor679_.c.Save();
                        // 4294967294U has every bit set except the lowest, so this clears bit 1
                        // and the attempt with a prefix comes first.
                        _Memo680_ = _Memo680_ & 4294967294U;
                        (OraPlCollectionMethodIndex outerIndex, SqlName collectionVariable) _LetBind1164_ = (outerIndex, collectionName);
                        _Cursor679_.c.Save();
                        {
                            OraParser _Self682_ = this;
                            A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq683_684_ = _Cursor679_.c.CreateFragment();
                            // Name takes its fragment by ref, unlike the index productions, which
                            // take it by in.
                            collectionVariable = _Self682_.Name(ref _Seq683_684_);
                        }
                        // A missing Name means there is no prefix. The jump leads to the one-time
                        // retry without a prefix, not directly to the next alternative.
                        if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(collectionVariable))
                        {
                            _Cursor679_.c.Rollback();
                            goto _Failure685_;
                        }
                        _Cursor679_.c.Sync();
                        _Cursor679_.c.Commit();
                        collectionName = collectionVariable;
                        _Cursor679_.c.Save();
                        {
                            OraParser _Self686_ = this;
                            A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq687_688_ = _Cursor679_.c.CreateFragment();
                            // The prefix index must be a parenthesised Name plus its trailing dot,
                            // e.g. ( k ) .; the identifier is then read immediately after that
                            // dot.
                            index = _Self686_.PlCollectionMethodIndex(in _Seq687_688_);
                        }
                        // A Name without such an index also goes to the retry, which restores the
                        // cursor to before the Name so that the Name's tokens can be read again as
                        // the identifier.
                        if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(index))
                        {
                            _Cursor679_.c.Rollback();
                            goto _Failure685_;
                        }
                        _Cursor679_.c.Sync();
                        _Cursor679_.c.Commit();
                        outerIndex = index;
                    // Shared tail for both attempts: it is reached after a successful prefix and
                    // also by the jump from the retry, which skips the Name and the index.
                    _Cont1165_:
                        {
                            if (_Cursor679_.c.MoveNext())
                            {
                                // A null token always counts as a mismatch, because the left
                                // branch of the conditional is true whatever the token kind.
                                // Otherwise the token must match IDENT, and a mismatch drops out
                                // of the nested blocks into _Failure685_.
                                if ((null == _Cursor679_.c.Value ? (0 == Tokens._IDENT || true ? true : false) : (!_Cursor679_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._IDENT, this, default(A.Matcher.RObjectType)))))
                                {
                                    this.MλFailed(_Cursor679_.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(_Cursor679_.c.Value);
                                    tkCollName = _Cursor679_.c.Value;
                                    // The identifier alone is not enough: running out of tokens or
                                    // a non-dot token here also ends in _Failure685_.
                                    if (_Cursor679_.c.MoveNext())
                                    {
                                        if ((null == _Cursor679_.c.Value ? (0 == Tokens._DOT || true ? true : false) : (!_Cursor679_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._DOT, this, default(A.Matcher.RObjectType)))))
                                        {
                                            this.MλFailed(_Cursor679_.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(_Cursor679_.c.Value);
                                            tkdot = _Cursor679_.c.Value;
                                            _Cursor679_.c.Save();
                                            {
                                                OraParser _Self689_ = this;
                                                // Slot mapping for this shape: the prefix Name goes
                                                // into the collectionVariable parameter and
                                                // outerIndex into the index parameter (both null on
                                                // the no-prefix attempt). Both element-index slots
                                                // are null, and the identifier's simple name fills
                                                // collectionName.
                                                SqlName _Arg690_ = collectionName;
                                                OraPlCollectionMethodIndex _Arg691_ = outerIndex;
                                                SqlSimpleName _Arg692_ = CreateSimpleName(tkCollName);
                                                Zenletia.Parsers.Coco.Token _Arg693_ = tkdot;
                                                A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq694_695_ = _Cursor679_.c.CreateFragment();
                                                n1175_ = _Self689_.PlCollectionMethodBody(_Arg690_, _Arg691_, null, null, _Arg692_, _Arg693_, in _Seq694_695_);
                                            }
                                            // A failed body rolls back only its own Save. Falling
                                            // through to _Failure685_ means that a prefixed
                                            // attempt whose body fails is retried once without the
                                            // prefix.
                                            if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n1175_))
                                            {
                                                _Cursor679_.c.Rollback();
                                            }
                                            else
                                            {
                                                _Cursor679_.c.Sync();
                                                _Cursor679_.c.Commit();
                                                x124_ = n1175_;
                                                goto _Success696_;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    // Handles every failure of the first alternative. The first time, with bit 1
                    // clear, it sets the bit, restores the cursor and the snapshot, and retries
                    // the tail. For coll . COUNT, for example, the prefix fails at the index and
                    // the retry then reads coll as the identifier.
                    _Failure685_:
                        {
                            if (0U == (_Memo680_ & 1U))
                            {
                                _Memo680_ = _Memo680_ | 1U;
                                _Cursor679_.c.Restore();
                                (OraPlCollectionMethodIndex _LetBind1167_, SqlName _LetBind1168_) = _LetBind1164_;
                                outerIndex = _LetBind1167_;
                                collectionName = _LetBind1168_;
                                goto _Cont1165_;
                            }
                            else
                            {
                                // Second failure: closes the outer Save and resets to the
                                // alternative's root index, then falls through into the second
                                // alternative.
                                _Cursor679_.c.Rollback();
                                _Cursor679_.c.Reset(_Back681_);
                            }
                        }
                    }
                // Reached by falling through after the first alternative fails or cannot allocate
                // its cursor.
                _Failure697_:
                    {
                        A.CursorForFragment<Zenletia.Parsers.Coco.Token> _Cursor698_;
                        _Cursor698_ = new A.CursorForFragment<Zenletia.Parsers.Coco.Token>();
                        if (s.MλAlloc(ref _Cursor698_))
                        {
                            // _Back681_ now tracks this cursor, so _Failure702_ resets to where
                            // the second alternative began.
                            _Back681_ = _Cursor698_.c.RootIndex;
                            _Cursor698_.c.Save();
                            {
                                OraParser _Self699_ = this;
                                A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq700_701_ = _Cursor698_.c.CreateFragment();
                                collectionVariable = _Self699_.Name(ref _Seq700_701_);
                            }
                            // Here a missing Name fails the alternative outright; only the first
                            // alternative has a retry.
                            if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(collectionVariable))
                            {
                                _Cursor698_.c.Rollback();
                                goto _Failure702_;
                            }
                            _Cursor698_.c.Sync();
                            _Cursor698_.c.Commit();
                            collectionName = collectionVariable;
                            _Cursor698_.c.Save();
                            {
                                OraParser _Self703_ = this;
                                A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq704_705_ = _Cursor698_.c.CreateFragment();
                                // First of two required parenthesised expressions, e.g. ( i ) in
                                // coll ( i ) ( j ) . COUNT. If either is missing, the two-index
                                // shape is abandoned and the one-index shape is tried next.
                                SqlParenthesizedExpr outerElementIndex = _Self703_.PlCollectionElementIndex(in _Seq704_705_);
                                if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(outerElementIndex))
                                {
                                    _Cursor698_.c.Rollback();
                                    goto _Failure702_;
                                }
                                _Cursor698_.c.Sync();
                                _Cursor698_.c.Commit();
                                _Cursor698_.c.Save();
                                {
                                    OraParser _Self706_ = this;
                                    A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq707_708_ = _Cursor698_.c.CreateFragment();
                                    // Second index, read immediately after the first with nothing
                                    // in between.
                                    SqlParenthesizedExpr elementIndex = _Self706_.PlCollectionElementIndex(in _Seq707_708_);
                                    if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(elementIndex))
                                    {
                                        _Cursor698_.c.Rollback();
                                        goto _Failure702_;
                                    }
                                    _Cursor698_.c.Sync();
                                    _Cursor698_.c.Commit();
                                    {
                                        // The dot must follow the second index directly; a missing
                                        // or different token falls out to _Failure702_.
                                        if (_Cursor698_.c.MoveNext())
                                        {
                                            if ((null == _Cursor698_.c.Value ? (0 == Tokens._DOT || true ? true : false) : (!_Cursor698_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._DOT, this, default(A.Matcher.RObjectType)))))
                                            {
                                                this.MλFailed(_Cursor698_.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(_Cursor698_.c.Value);
                                                tkdot = _Cursor698_.c.Value;
                                                _Cursor698_.c.Save();
                                                {
                                                    OraParser _Self709_ = this;
                                                    // Slot mapping for the two-index shape: both
                                                    // element-index slots are filled, the Name goes into
                                                    // collectionName, and the collectionVariable and
                                                    // index slots get null.
                                                    SqlParenthesizedExpr _Arg710_ = outerElementIndex;
                                                    SqlParenthesizedExpr _Arg711_ = elementIndex;
                                                    SqlName _Arg712_ = collectionName;
                                                    Zenletia.Parsers.Coco.Token _Arg713_ = tkdot;
                                                    A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq714_715_ = _Cursor698_.c.CreateFragment();
                                                    n1175_ = _Self709_.PlCollectionMethodBody(null, null, _Arg710_, _Arg711_, _Arg712_, _Arg713_, in _Seq714_715_);
                                                }
                                                // A failed body rolls back and falls out to
                                                // _Failure702_, after which the single-index
                                                // alternative is tried.
                                                if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n1175_))
                                                {
                                                    _Cursor698_.c.Rollback();
                                                }
                                                else
                                                {
                                                    _Cursor698_.c.Sync();
                                                    _Cursor698_.c.Commit();
                                                    x124_ = n1175_;
                                                    // This alternative returns directly after
                                                    // SyncParent; only the first alternative exits
                                                    // through _Success696_.
                                                    _Cursor698_.c.SyncParent();
                                                    return x124_;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        // Resets to this alternative's root index before control falls into the
                        // third alternative.
                        _Failure702_:
                            _Cursor698_.c.Reset(_Back681_);
                        }
                    }
                _Failure716_:
                    {
                        // Third alternative, again on a freshly allocated cursor from s.
                        A.CursorForFragment<Zenletia.Parsers.Coco.Token> _Cursor717_;
                        _Cursor717_ = new A.CursorForFragment<Zenletia.Parsers.Coco.Token>();
                        if (s.MλAlloc(ref _Cursor717_))
                        {
                            _Back681_ = _Cursor717_.c.RootIndex;
                            _Cursor717_.c.Save();
                            {
                                OraParser _Self718_ = this;
                                A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq719_720_ = _Cursor717_.c.CreateFragment();
                                collectionVariable = _Self718_.Name(ref _Seq719_720_);
                            }
                            if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(collectionVariable))
                            {
                                _Cursor717_.c.Rollback();
                                goto _Failure721_;
                            }
                            _Cursor717_.c.Sync();
                            _Cursor717_.c.Commit();
                            collectionName = collectionVariable;
                            _Cursor717_.c.Save();
                            {
                                OraParser _Self722_ = this;
                                A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq723_724_ = _Cursor717_.c.CreateFragment();
                                // Exactly one parenthesised expression precedes the dot in this
                                // shape, e.g. coll ( i ) . LAST.
                                SqlParenthesizedExpr elementIndex = _Self722_.PlCollectionElementIndex(in _Seq723_724_);
                                if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(elementIndex))
                                {
                                    _Cursor717_.c.Rollback();
                                    goto _Failure721_;
                                }
                                _Cursor717_.c.Sync();
                                _Cursor717_.c.Commit();
                                {
                                    if (_Cursor717_.c.MoveNext())
                                    {
                                        if ((null == _Cursor717_.c.Value ? (0 == Tokens._DOT || true ? true : false) : (!_Cursor717_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._DOT, this, default(A.Matcher.RObjectType)))))
                                        {
                                            this.MλFailed(_Cursor717_.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(_Cursor717_.c.Value);
                                            tkdot = _Cursor717_.c.Value;
                                            _Cursor717_.c.Save();
                                            {
                                                OraParser _Self725_ = this;
                                                // Only elementIndex is passed; outerElementIndex,
                                                // collectionVariable and index are all null for this
                                                // shape.
                                                SqlParenthesizedExpr _Arg726_ = elementIndex;
                                                SqlName _Arg727_ = collectionName;
                                                Zenletia.Parsers.Coco.Token _Arg728_ = tkdot;
                                                A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq729_730_ = _Cursor717_.c.CreateFragment();
                                                n1175_ = _Self725_.PlCollectionMethodBody(null, null, null, _Arg726_, _Arg727_, _Arg728_, in _Seq729_730_);
                                            }
                                            if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n1175_))
                                            {
                                                _Cursor717_.c.Rollback();
                                            }
                                            else
                                            {
                                                _Cursor717_.c.Sync();
                                                _Cursor717_.c.Commit();
                                                x124_ = n1175_;
                                                _Cursor717_.c.SyncParent();
                                                return x124_;
                                            }
                                        }
                                    }
                                }
                            }
                        // Resets to the third alternative's root index; control then reaches the
                        // final return null.
                        _Failure721_:
                            _Cursor717_.c.Reset(_Back681_);
                        }
                    }
                    // Reached when no alternative yields a node, including when a cursor cannot be
                    // allocated.
                    return null;
                }
            // Success exit used only by the first alternative, whether or not its prefix was
            // present.
            _Success696_:
                _Cursor679_.c.SyncParent();
                return x124_;
            }
        }


        /// <summary>
        /// Matches LPAR, a Name, RPAR and DOT in strict sequence, e.g. ( k ) ., and builds the node
        /// from the four pieces through CreatePlCollectionMethodIndex. Any missing or mismatched
        /// piece resets the cursor and returns null. The dot belongs to this production.
        /// </summary>
        protected virtual OraPlCollectionMethodIndex PlCollectionMethodIndex(in A.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            A.CursorForFragment<Zenletia.Parsers.Coco.Token> _Cursor731_;
            _Cursor731_ = new A.CursorForFragment<Zenletia.Parsers.Coco.Token>();
            {
                int _Back732_ = 0;
                Zenletia.Parsers.Coco.Token tklp = null;
                SqlName name = null;
                // Holds the right-parenthesis token; it is passed in the third position of
                // CreatePlCollectionMethodIndex.
                Zenletia.Parsers.Coco.Token tkas = null;
                Zenletia.Parsers.Coco.Token tkdot = null;
                {
                    if (s.MλAlloc(ref _Cursor731_))
                    {
                        _Back732_ = _Cursor731_.c.RootIndex;
                        {
                            if (_Cursor731_.c.MoveNext())
                            {
                                // A null token is treated as a mismatch, as in every token test
                                // here. Without a left parenthesis, control falls out to
                                // _Failure737_.
                                if ((null == _Cursor731_.c.Value ? (0 == Tokens._LPAR || true ? true : false) : (!_Cursor731_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._LPAR, this, default(A.Matcher.RObjectType)))))
                                {
                                    this.MλFailed(_Cursor731_.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(_Cursor731_.c.Value);
                                    tklp = _Cursor731_.c.Value;
                                    _Cursor731_.c.Save();
                                    {
                                        OraParser _Self733_ = this;
                                        A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq734_735_ = _Cursor731_.c.CreateFragment();
                                        name = _Self733_.Name(ref _Seq734_735_);
                                    }
                                    // A failed Name rolls back its Save and, with no else path,
                                    // drops out to _Failure737_.
                                    if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                                    {
                                        _Cursor731_.c.Rollback();
                                    }
                                    else
                                    {
                                        _Cursor731_.c.Sync();
                                        _Cursor731_.c.Commit();
                                        {
                                            // RPAR and DOT each need one more token. Running out
                                            // of tokens at either point fails the production just
                                            // like a wrong token.
                                            if (_Cursor731_.c.MoveNext())
                                            {
                                                if ((null == _Cursor731_.c.Value ? (0 == Tokens._RPAR || true ? true : false) : (!_Cursor731_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._RPAR, this, default(A.Matcher.RObjectType)))))
                                                {
                                                    this.MλFailed(_Cursor731_.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(_Cursor731_.c.Value);
                                                    tkas = _Cursor731_.c.Value;
                                                    if (_Cursor731_.c.MoveNext())
                                                    {
                                                        if ((null == _Cursor731_.c.Value ? (0 == Tokens._DOT || true ? true : false) : (!_Cursor731_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._DOT, this, default(A.Matcher.RObjectType)))))
                                                        {
                                                            this.MλFailed(_Cursor731_.c.Value);
                                                        }
                                                        else
                                                        {
                                                            this.MλMatched(_Cursor731_.c.Value);
                                                            tkdot = _Cursor731_.c.Value;
                                                            // The success jump is taken only once all four
                                                            // pieces have matched, so every argument passed to
                                                            // the factory is non-null.
                                                            goto _Success736_;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        // Reached by falling through from any failed step; resets to the root
                        // index recorded after allocation.
                        _Failure737_:
                            _Cursor731_.c.Reset(_Back732_);
                        }
                    }
                    return null;
                }
            _Success736_:
                _Cursor731_.c.SyncParent();
                return CreatePlCollectionMethodIndex(tklp, name, tkas, tkdot);
            }
        }


        /// <summary>
        /// Matches LPAR, one Expression and RPAR, e.g. ( i + 1 ), and returns the parenthesised
        /// node from CreatePlCollectionElementIndex, or null after a reset. Exactly one Expression
        /// call sits between the parentheses.
        /// </summary>
        protected virtual SqlParenthesizedExpr PlCollectionElementIndex(in A.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            A.CursorForFragment<Zenletia.Parsers.Coco.Token> _Cursor738_;
            _Cursor738_ = new A.CursorForFragment<Zenletia.Parsers.Coco.Token>();
            {
                int _Back739_ = 0;
                Zenletia.Parsers.Coco.Token tklp = null;
                SqlExpr expression = null;
                Zenletia.Parsers.Coco.Token tkrp = null;
                {
                    if (s.MλAlloc(ref _Cursor738_))
                    {
                        _Back739_ = _Cursor738_.c.RootIndex;
                        {
                            if (_Cursor738_.c.MoveNext())
                            {
                                if ((null == _Cursor738_.c.Value ? (0 == Tokens._LPAR || true ? true : false) : (!_Cursor738_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._LPAR, this, default(A.Matcher.RObjectType)))))
                                {
                                    this.MλFailed(_Cursor738_.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(_Cursor738_.c.Value);
                                    tklp = _Cursor738_.c.Value;
                                    _Cursor738_.c.Save();
                                    {
                                        OraParser _Self740_ = this;
                                        A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq741_742_ = _Cursor738_.c.CreateFragment();
                                        // Expression takes the fragment by ref, like Name.
                                        expression = _Self740_.Expression(ref _Seq741_742_);
                                    }
                                    if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
                                    {
                                        _Cursor738_.c.Rollback();
                                    }
                                    else
                                    {
                                    _Cont743_:
                                        {
                                            // Closes the Expression's Save before the closing
                                            // parenthesis is read.
                                            _Cursor738_.c.Sync();
                                            _Cursor738_.c.Commit();
                                            if (_Cursor738_.c.MoveNext())
                                            {
                                                // A missing token or any token other than RPAR after
                                                // the expression drops out to _Failure745_.
                                                if ((null == _Cursor738_.c.Value ? (0 == Tokens._RPAR || true ? true : false) : (!_Cursor738_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._RPAR, this, default(A.Matcher.RObjectType)))))
                                                {
                                                    this.MλFailed(_Cursor738_.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(_Cursor738_.c.Value);
                                                    tkrp = _Cursor738_.c.Value;
                                                    goto _Success744_;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        _Failure745_:
                            _Cursor738_.c.Reset(_Back739_);
                        }
                    }
                    return null;
                }
            _Success744_:
                _Cursor738_.c.SyncParent();
                // Built only after all three parts have matched, so tklp, expression and tkrp are
                // all set.
                return CreatePlCollectionElementIndex(tklp, expression, tkrp);
            }
        }


        /// <summary>
        /// Ordered choice among PlCollectionMethodNoParam, PlCollectionMethodParam and
        /// PlCollectionMethodOptionalParam. Each receives the six context arguments unchanged, and
        /// the first non-failing result is returned. If all three fail, the result is null.
        /// </summary>
        protected virtual OraPlCollectionMethodCall PlCollectionMethodBody(SqlName collectionVariable, OraPlCollectionMethodIndex index, SqlParenthesizedExpr outerElementIndex, SqlParenthesizedExpr elementIndex, SqlName collectionName, Zenletia.Parsers.Coco.Token tkdot, in A.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // One cursor variable serves all three alternatives. Each alternative re-allocates it
            // from s and records a new _Back747_ before trying its form.
            A.CursorForFragment<Zenletia.Parsers.Coco.Token> _Cursor746_;
            _Cursor746_ = new A.CursorForFragment<Zenletia.Parsers.Coco.Token>();
            int _Back747_ = 0;
            {
                OraPlCollectionMethodNoParam n1176_ = null;
                OraPlCollectionMethodNoParam x125_ = null;
                {
                    if (s.MλAlloc(ref _Cursor746_))
                    {
                        _Back747_ = _Cursor746_.c.RootIndex;
                        _Cursor746_.c.Save();
                        {
                            OraParser _Self748_ = this;
                            SqlName _Arg749_ = collectionVariable;
                            OraPlCollectionMethodIndex _Arg750_ = index;
                            SqlParenthesizedExpr _Arg751_ = outerElementIndex;
                            SqlParenthesizedExpr _Arg752_ = elementIndex;
                            SqlName _Arg753_ = collectionName;
                            Zenletia.Parsers.Coco.Token _Arg754_ = tkdot;
                            A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq755_756_ = _Cursor746_.c.CreateFragment();
                            n1176_ = _Self748_.PlCollectionMethodNoParam(_Arg749_, _Arg750_, _Arg751_, _Arg752_, _Arg753_, _Arg754_, in _Seq755_756_);
                        }
                        // On failure the Save is rolled back, and control falls to _Failure758_,
                        // which resets and moves on to the parameter form.
                        if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n1176_))
                        {
                            _Cursor746_.c.Rollback();
                        }
                        else
                        {
                            _Cursor746_.c.Sync();
                            _Cursor746_.c.Commit();
                            x125_ = n1176_;
                            goto _Success757_;
                        }
                    }
                _Failure758_:
                    _Cursor746_.c.Reset(_Back747_);
                    goto _Failure759_;
                }
            _Success757_:
                _Cursor746_.c.SyncParent();
                return x125_;
            }
        // Parameter form, tried only after the no-parameter form has failed or its cursor could
        // not be allocated.
        _Failure759_:
            {
                OraPlCollectionMethodParam n1177_ = null;
                OraPlCollectionMethodParam x126_ = null;
                {
                    if (s.MλAlloc(ref _Cursor746_))
                    {
                        _Back747_ = _Cursor746_.c.RootIndex;
                        _Cursor746_.c.Save();
                        {
                            OraParser _Self761_ = this;
                            SqlName _Arg762_ = collectionVariable;
                            OraPlCollectionMethodIndex _Arg763_ = index;
                            SqlParenthesizedExpr _Arg764_ = outerElementIndex;
                            SqlParenthesizedExpr _Arg765_ = elementIndex;
                            SqlName _Arg766_ = collectionName;
                            Zenletia.Parsers.Coco.Token _Arg767_ = tkdot;
                            A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq768_769_ = _Cursor746_.c.CreateFragment();
                            n1177_ = _Self761_.PlCollectionMethodParam(_Arg762_, _Arg763_, _Arg764_, _Arg765_, _Arg766_, _Arg767_, in _Seq768_769_);
                        }
                        if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n1177_))
                        {
                            _Cursor746_.c.Rollback();
                        }
                        else
                        {
                            _Cursor746_.c.Sync();
                            _Cursor746_.c.Commit();
                            x126_ = n1177_;
                            goto _Success760_;
                        }
                    }
                // Resets and jumps to the optional-parameter form, the last one tried.
                _Failure770_:
                    _Cursor746_.c.Reset(_Back747_);
                    goto _Failure771_;
                }
            _Success760_:
                _Cursor746_.c.SyncParent();
                return x126_;
            }
        // Final form; its failure makes the whole body fail.
        _Failure771_:
            {
                OraPlCollectionMethodOptionalParam n1178_ = null;
                OraPlCollectionMethodOptionalParam x127_ = null;
                {
                    if (s.MλAlloc(ref _Cursor746_))
                    {
                        _Back747_ = _Cursor746_.c.RootIndex;
                        _Cursor746_.c.Save();
                        {
                            OraParser _Self773_ = this;
                            SqlName _Arg774_ = collectionVariable;
                            OraPlCollectionMethodIndex _Arg775_ = index;
                            SqlParenthesizedExpr _Arg776_ = outerElementIndex;
                            SqlParenthesizedExpr _Arg777_ = elementIndex;
                            SqlName _Arg778_ = collectionName;
                            Zenletia.Parsers.Coco.Token _Arg779_ = tkdot;
                            A.Collections.Fragment<Zenletia.Parsers.Coco.Token> _Seq780_781_ = _Cursor746_.c.CreateFragment();
                            n1178_ = _Self773_.PlCollectionMethodOptionalParam(_Arg774_, _Arg775_, _Arg776_, _Arg777_, _Arg778_, _Arg779_, in _Seq780_781_);
                        }
                        if (A.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n1178_))
                        {
                            _Cursor746_.c.Rollback();
                        }
                        else
                        {
                            _Cursor746_.c.Sync();
                            _Cursor746_.c.Commit();
                            x127_ = n1178_;
                            goto _Success772_;
                        }
                    }
                // After resetting, returns null, which sends the caller's alternative to its own
                // failure handling.
                _Failure782_:
                    _Cursor746_.c.Reset(_Back747_);
                    return null;
                }
            _Success772_:
                _Cursor746_.c.SyncParent();
                return x127_;
            }
        }


        /// <summary>
        /// Matches one of COUNT, FIRST, LAST or LIMIT, each tested against the same first token in
        /// that order, followed by optional empty parentheses. The node is built from the six
        /// context values, the keyword token and the two parenthesis tokens. For FIRST ( ), FIRST
        /// matches after COUNT fails and both parentheses are recorded. For FIRST alone, or FIRST
        /// followed by anything but ( ), tklp and tkrp stay null.
        /// </summary>
        protected virtual OraPlCollectionMethodNoParam PlCollectionMethodNoParam(SqlName collectionVariable, OraPlCollectionMethodIndex index, SqlParenthesizedExpr outerElementIndex, SqlParenthesizedExpr elementIndex, SqlName collectionName, Zenletia.Parsers.Coco.Token tkdot, in A.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            A.CursorForFragment<Zenletia.Parsers.Coco.Token> _Cursor784_;
            _Cursor784_ = new A.CursorForFragment<Zenletia.Parsers.Coco.Token>();
            {
                // Bit 1 governs the one-time fallback when the optional parentheses fail; bits 2,
                // 4 and 8 mark FIRST, LAST and LIMIT as already tried.
                uint _Memo785_ = 0U;
                int _Back786_ = 0;
                Zenletia.Parsers.Coco.Token tkMethodName = null;
                Zenletia.Parsers.Coco.Token tklp = null;
                Zenletia.Parsers.Coco.Token tkrp = null;
                (Zenletia.Parsers.Coco.Token rp, Zenletia.Parsers.Coco.Token lp) _LetBind1169_ = default((Zenletia.Parsers.Coco.Token rp, Zenletia.Parsers.Coco.Token lp));
                {
                    if (s.MλAlloc(ref _Cursor784_))
                    {
                        _Back786_ = _Cursor784_.c.RootIndex;
                        // An empty fragment fails at once, because there is no token to test as a
                        // keyword.
                        if (_Cursor784_.c.MoveNext())
                        {
                            // This Save brackets all keyword attempts and is undone by the
                            // Rollback after the last keyword fails.
                            _Cursor784_.c.Save();
                            // 4294967287U, 4294967291U and 4294967293U are all-ones masks missing
                            // bits 8, 4 and 2. Together these three lines mark LIMIT, LAST and
                            // FIRST as not yet tried.
                            _Memo785_ = _Memo785_ & 4294967287U;
                            _Memo785_ = _Memo785_ & 4294967291U;
                            _Memo785_ = _Memo785_ & 4294967293U;
                            // COUNT is tested first; a mismatch jumps to _Cont787_ to test the
                            // remaining keywords against the same token.
                            if ((null == _Cursor784_.c.Value ? (0 == Tokens._COUNT || true ? true : false) : (!_Cursor784_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._COUNT, this, default(A.Matcher.RObjectType)))))
                            {
                                this.MλFailed(_Cursor784_.c.Value);
                                goto _Cont787_;
                            }
                            else
                            {
                                this.MλMatched(_Cursor784_.c.Value);
                            }
                        // Shared continuation for whichever keyword matched. The cursor still sits
                        // on that keyword, so its token becomes the method name.
                        _Cont788_:
                            {
                                tkMethodName = _Cursor784_.c.Value;
                                // Saves the position just after the keyword, so that a failed
                                // attempt at the parentheses can be abandoned by Restore.
                                _Cursor784_.c.Save();
                                // A keyword at the end of the fragment succeeds with no
                                // parentheses; bit 1 is set on this path.
                                if (!_Cursor784_.c.MoveNext())
                                {
                                    _Memo785_ = _Memo785_ | 1U;
                                    goto _Success790_;
                                }
                                // Clears bit 1 so that a failure inside the parentheses gets the
                                // one fallback at _Failure789_.
                                _Memo785_ = _Memo785_ & 4294967294U;
                                // Snapshot of tkrp and tklp, still null on this first pass, which
                                // the fallback puts back. The tuple order is rp then lp.
                                _LetBind1169_ = (tkrp, tklp);
                                if ((null == _Cursor784_.c.Value ? (0 == Tokens._LPAR || true ? true : false) : (!_Cursor784_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._LPAR, this, default(A.Matcher.RObjectType)))))
                                {
                                    this.MλFailed(_Cursor784_.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(_Cursor784_.c.Value);
                                    tklp = _Cursor784_.c.Value;
                                    // After the left parenthesis, the next token must be RPAR;
                                    // anything else, or no token, abandons the parentheses.
                                    if (_Cursor784_.c.MoveNext())
                                    {
                                        if ((null == _Cursor784_.c.Value ? (0 == Tokens._RPAR || true ? true : false) : (!_Cursor784_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._RPAR, this, default(A.Matcher.RObjectType)))))
                                        {
                                            this.MλFailed(_Cursor784_.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(_Cursor784_.c.Value);
                                            tkrp = _Cursor784_.c.Value;
                                            goto _Success790_;
                                        }
                                    }
                                }
                            }
                        _Failure789_:
                            {
                                // On the first failure in the parentheses, the cursor is restored
                                // to just after the keyword, the snapshot tokens are put back, and
                                // the bare keyword succeeds. LAST ( 2 ), for example, yields a
                                // LAST node with tklp and tkrp null.
                                if (0U == (_Memo785_ & 1U))
                                {
                                    _Cursor784_.c.Restore();
                                    _Memo785_ = _Memo785_ | 1U;
                                    (Zenletia.Parsers.Coco.Token _LetBind1171_, Zenletia.Parsers.Coco.Token _LetBind1172_) = _LetBind1169_;
                                    tkrp = _LetBind1171_;
                                    tklp = _LetBind1172_;
                                    goto _Success790_;
                                }
                                else
                                {
                                    _Cursor784_.c.Rollback();
                                    _Cursor784_.c.Restore();
                                }
                            }
                        _Cont787_:
                            {
                                // Each keyword's memo bit is set before its test, so no keyword is
                                // tried twice. A match jumps back to the shared continuation; no
                                // MoveNext happens between the tests.
                                if (0U == (_Memo785_ & 2U))
                                {
                                    _Memo785_ = _Memo785_ | 2U;
                                    if ((null == _Cursor784_.c.Value ? (0 == Tokens._FIRST || true ? true : false) : (!_Cursor784_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._FIRST, this, default(A.Matcher.RObjectType)))))
                                    {
                                        this.MλFailed(_Cursor784_.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(_Cursor784_.c.Value);
                                        goto _Cont788_;
                                    }
                                }
                                // LAST is tested only if FIRST did not match the current token.
                                if (0U == (_Memo785_ & 4U))
                                {
                                    _Memo785_ = _Memo785_ | 4U;
                                    if ((null == _Cursor784_.c.Value ? (0 == Tokens._LAST || true ? true : false) : (!_Cursor784_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._LAST, this, default(A.Matcher.RObjectType)))))
                                    {
                                        this.MλFailed(_Cursor784_.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(_Cursor784_.c.Value);
                                        goto _Cont788_;
                                    }
                                }
                                // LIMIT is the last keyword candidate.
                                if (0U == (_Memo785_ & 8U))
                                {
                                    _Memo785_ = _Memo785_ | 8U;
                                    if ((null == _Cursor784_.c.Value ? (0 == Tokens._LIMIT || true ? true : false) : (!_Cursor784_.c.Value.MλMatch<A.Matcher.RObjectType>(Tokens._LIMIT, this, default(A.Matcher.RObjectType)))))
                                    {
                                        this.MλFailed(_Cursor784_.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(_Cursor784_.c.Value);
                                        goto _Cont788_;
                                    }
                                }
                                // No keyword matched: this Rollback closes the Save made before
                                // COUNT, and control falls to _Failure791_.
                                _Cursor784_.c.Rollback();
                            }
                        }
                    }
                // Reached when the fragment is empty or no keyword matches; resets to the root
                // index and returns null.
                _Failure791_:
                    _Cursor784_.c.Reset(_Back786_);
                    return null;
                // Every success path arrives here. tklp and tkrp are non-null only when both
                // parentheses matched.
                _Success790_:
                    _Cursor784_.c.SyncParent();
                    return CreatePlCollectionMethodNoParam(collectionVariable, index, outerElementIndex, elementIndex, collectionName, tkdot, tkMethodName, tklp, tkrp);
                }
            }
        }


        #endregion

    }


}
